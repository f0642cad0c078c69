// Stand-in for the application server of the neighbouring module Wfl: documents and files (wflspid) and their packages.
using System;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Detail evidovaného dokumentu nebo spisu (řádek wflspid bez příznaku neevidovaného).</summary>
	public class GDetWflspid : GServerObject, IGDetWflspid
	{
		static readonly string[] SchemaWflspid = { "wflspid: typ_spis:i2 s_fyz:i2 s_ele:i2 stav_pis:i2 priz_cj:i2 ixp_vyriz:s typ_ag:i2 s_vyriz:i2 s_uzav:i2 s_ssl:i2" };

		public GDetWflspid(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Evidovaný dokument nebo spis ixp, null když není.</summary>
		static DataRow Evidovany(GString ixp)
		{
			return (object)ixp == null || ixp.IsNullOrEmpty ? null : Rows("wflspid", "ixp", ixp).FirstOrDefault(r => Compare(r["priz_neevid"], (short)1) != 0);
		}

		public bool ExistIxp(GString ixp) { return Evidovany(ixp) != null; }

		/// <summary>Detail; s kontrolou oprávnění jen dokument útvaru organizace uživatele nebo dokument jeho spisovny.</summary>
		public GWflspidDto ReadDbData(GString ixp, bool kontrolaOpravneni)
		{
			DataRow row = Evidovany(ixp) ?? throw new GNonFatalException(22100011, 22120001, "Dokument nebo spis " + ixp + " neexistuje.");
			if (kontrolaOpravneni && Compare(Get<GString>(Find("ginsesu", "ixs_su", row["ixs_su"]), "ixs_isu").DbValue, UserProcess.SessionInfo.IxsIsu.DbValue) != 0
				&& !GSpisovna.AktualniSpisovny(UserProcess, true).Any(s => Compare(s["ixs_spi"], row["ixs_spi"]) == 0))
				throw new GException(22100012, 22120001, "Uživatel nemá oprávnění k dokumentu nebo spisu " + ixp + ".");
			GWflspidDto dto = ToDtos<GWflspidDto>(new[] { row })[0];
			dto.ixs_su_akt = Get<GString>(row, "ixs_su");
			dto.ixs_fun_akt = Get<GString>(row, "ixs_fun");
			return dto;
		}

		/// <summary>Spojený spis musí obsahovat sběrný arch (dokument vložený do spisu).</summary>
		public void CheckExistenceSpojenehoSbernehoArchu(GString ixp)
		{
			if (!Rows("wflspid", "ixp_spis", ixp).Any())
				throw new GException(22100013, 22120001, "Ke spojenému spisu " + ixp + " neexistuje sběrný arch.");
		}

		/// <summary>Dokument, který byl dokumentem ixp vyřízen přes číslo jednací (G null, když žádný).</summary>
		public GString NactiIxpDokumentuVazanehoPrezCj(GString ixp)
		{
			return Get<GString>(Rows("wflspid", "ixp_vyriz", ixp).FirstOrDefault(), "ixp");
		}
	}

	/// <summary>Společné dotazy Wfl pro spisovnu: balík a balík dokumentu.</summary>
	public class GWflSpiCommon : GServerObject, IGWflSpiCommon
	{
		public GWflSpiCommon(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Balík existuje; je ve spisovně, má-li spisovnu a je v ní uložen nebo jí přidělen.</summary>
		public bool JeBalik(GString ixsZup, out bool jeVeSpisovne)
		{
			DataRow zup = Find("spizup", "ixs_zup", ixsZup);
			short stav = Short(zup);
			jeVeSpisovne = zup != null && !(zup["ixs_spi_akt"] is DBNull) && (stav == (short)SpicsulEnum.UlozenoVeSpisovne || stav == (short)SpicsulEnum.Pridelen);
			return zup != null;
		}

		public GString GetIxsZup(GString ixp)
		{
			return Get<GString>(Find("spivzup", "ixp", ixp), "ixs_zup");
		}
	}
}
