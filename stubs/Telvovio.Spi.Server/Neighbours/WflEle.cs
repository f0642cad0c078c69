// Stand-in for the Wfl module's server: the store of electronic documents (table wflele, one row per revision, bytes in base64), the GDU link and work table SSLTPRD.
using System;
using System.Linq;
using System.Data;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Úložiště elektronických dokumentů: každá revize souboru ixb je řádek tabulky wflele.</summary>
	public class GWflEle : GServerObject, IGWflEle
	{
		static readonly string[] SchemaWflEle = { "wflele: ixb:s id_seznamu:s popis:s nazev:s revize:i4 obsah:s dat_zmena:dt" };

		public GWflEle(GUserProcess userProcess) : base(userProcess) { }

		public byte[] OtevriEDokument(GString ixb, GInt32 revize, out GString nazevSouboru)
		{
			DataRow row = Rows("wflele", "ixb", ixb).Where(r => revize == null || revize.IsNull || Compare(r["revize"], revize.Value) == 0)
				.OrderByDescending(r => (int)r["revize"]).FirstOrDefault() ?? throw new GNonFatalException("Soubor " + ixb + " v úložišti není.");
			nazevSouboru = Get<GString>(row, "nazev");
			return Convert.FromBase64String((string)row["obsah"]);
		}

		public GString VlozEDokument(GString idSeznamu, string popis, string nazevSouboru, byte[] obsah)
		{
			return Vloz(new GString(Db.NewId("ELE")), 1, idSeznamu, popis, nazevSouboru, obsah);
		}

		public GString VlozNovouVerziEDokumentu(GString ixb, GString typVazby, GString idSeznamu, string popis, string nazevSouboru, byte[] obsah, GString vyraditAG, out GInt32 revize)
		{
			int last = Rows("wflele", "ixb", ixb).Select(r => (int)r["revize"]).DefaultIfEmpty(0).Max();
			if (last == 0)
				throw new GNonFatalException("Soubor " + ixb + " v úložišti není.");
			revize = new GInt32(last + 1);
			return Vloz(ixb, last + 1, idSeznamu, popis, nazevSouboru, obsah);
		}

		GString Vloz(GString ixb, int revize, GString idSeznamu, string popis, string nazev, byte[] obsah)
		{
			Db.Insert("wflele", "ixb", ixb, "revize", revize, "id_seznamu", idSeznamu, "popis", popis, "nazev", nazev, "obsah", Convert.ToBase64String(obsah ?? new byte[0]), "dat_zmena", DateTime.Now);
			return ixb;
		}
	}

	/// <summary>Napojení na GDU: dokument nebo spis podle externího identifikátoru (wflspid.id_ext).</summary>
	public class GGduCommon : GServerObject, IGGduCommon
	{
		static readonly string[] SchemaGdu = { "wflspid: id_ext:s" };

		public GGduCommon(GUserProcess userProcess) : base(userProcess) { }

		public GString GetIxpByIdExt(string idExt) { return Get<GString>(Find("wflspid", "id_ext", idExt), "ixp"); }
	}

	/// <summary>Pracovní tabulka SSLTPRD (záznamy funkce přihlášeného uživatele).</summary>
	public class GSsltprd : GServerObject, IGSsltprd
	{
		static readonly string[] SchemaSsltprd = { "ssltprd: ixs_fun:s ixp:s" };

		public GSsltprd(GUserProcess userProcess) : base(userProcess) { }

		public void SmazVsechnyZaznamy()
		{
			Smaz(Rows("ssltprd", "ixs_fun", UserProcess.SessionInfo.IxsFun));
		}
	}
}
