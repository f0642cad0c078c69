// Stand-in for the application server: package record (IGDetSpiszup, read through IGDetailBaliku.Detail) and package item detail (IGDetSpivzup).
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Zápis balíku; rozhraní nemá členy.</summary>
	public class GDetSpiszupServer : GServerObject, IGDetSpiszup
	{
		public GDetSpiszupServer(GUserProcess userProcess) : base(userProcess) { }
	}

	/// <summary>Položka balíku: dokument nebo spis (wflspid) s balíkem, ve kterém je (spivzup).</summary>
	public class GDetSpivzupServer : GServerObject, IGDetSpivzup
	{
		public GDetSpivzupServer(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Údaje dokumentu nebo spisu ixp; balík (ixsZup, prizZup 1, název, značka ve spisovně), předávající útvar a funkce.</summary>
		public void ReadSpivzupDetail(GString ixp, ref GString ixsZup, ref GInt16 prizZup, ref GInt16 prizSpis, ref GString ixpSpis, ref GInt16 stavSul,
			ref GInt16 prizVyp, ref GInt16 prizSkn, ref GString spisPl, ref GString spisZnak, ref GString skarZnak, ref GInt16 skarLhuta,
			ref GString nazev, ref GString aktZnacka, ref GString ixsSuOd, ref GString ixsZmpOd, ref GString nazevSuOd, ref GString nazevFunOd,
			ref GString nazevRefOd, ref GString ixsSpi, ref GString ixsFun, ref GDateTime datVyriz, ref GDateTime datPod, ref GDateTime datSkartace,
			ref GDateTime datPrijSpi, ref GDateTime datZmena, ref GString zmenuProv, ref GString pozSkar, ref GDateTime datUzav, ref GInt16 statusPis)
		{
			DataRow d = Find("wflspid", "ixp", ixp) ?? throw new GNonFatalException(23190601, 23190601, ixp);
			DataRow zup = Find("spizup", "ixs_zup", d["ixs_zup"]);
			DataRow fun = Find("ginsfun", "ixs_fun", d["ixs_fun"]);
			ixsZup = Get<GString>(zup, "ixs_zup");
			prizZup = new GInt16(zup != null ? 1 : 0);
			nazev = Get<GString>(zup, "nazev");
			aktZnacka = zup == null ? GString.Null : new GDetailBalikuServer(UserProcess).NactiZnackuZup(ixsZup, Get<GString>(zup, "ixs_spi_akt"));
			prizSpis = Get<GInt16>(d, "priz_spis");
			ixpSpis = Get<GString>(d, "ixp_spis");
			stavSul = Get<GInt16>(d, "stav_sul");
			prizVyp = Get<GInt16>(d, "priz_vyp");
			prizSkn = Get<GInt16>(d, "priz_skn");
			spisPl = Get<GString>(d, "spis_pl");
			spisZnak = Get<GString>(d, "spis_znak");
			skarZnak = Get<GString>(d, "skar_znak");
			skarLhuta = Get<GInt16>(d, "skar_lhuta");
			ixsSuOd = Get<GString>(d, "ixs_su");
			ixsZmpOd = Get<GString>(d, "ixs_fun");
			nazevSuOd = Get<GString>(Find("ginsesu", "ixs_su", d["ixs_su"]), "nazev");
			nazevFunOd = Get<GString>(fun, "nazev");
			nazevRefOd = Get<GString>(fun, "jmeno");
			ixsSpi = Get<GString>(d, "ixs_spi");
			ixsFun = Get<GString>(d, "ixs_fun");
			datVyriz = Get<GDateTime>(d, "dat_vyriz");
			datPod = Get<GDateTime>(d, "dat_pod");
			datSkartace = Get<GDateTime>(d, "dat_skartace");
			datPrijSpi = Get<GDateTime>(d, "dat_prij_spi");
			datZmena = Get<GDateTime>(d, "dat_zmena");
			zmenuProv = Get<GString>(d, "zmenu_prov");
			pozSkar = Get<GString>(d, "poz_skar");
			datUzav = Get<GDateTime>(d, "dat_uzav");
			statusPis = Get<GInt16>(d, "status_pis");
		}

		/// <summary>Řádky spivzup dokumentu nebo spisu ixp s názvem, stavem a spisovnou balíku.</summary>
		public GSpivzupDataSet.SeznamDataTable GetDetailSpivzup(GString ixp)
		{
			GSpivzupDataSet.SeznamDataTable table = Fill<GSpivzupDataSet.SeznamDataTable>(Rows("spivzup", "ixp", ixp));
			foreach (GSpivzupDataSet.SeznamRow row in table.ToList())
			{
				DataRow zup = Find("spizup", "ixs_zup", row.ixs_zup);
				row.nazev = Get<GString>(zup, "nazev");
				row.stav_sul = Get<GInt16>(zup, "stav_sul");
				row.ixs_spi_akt = Get<GString>(zup, "ixs_spi_akt");
			}
			return table;
		}
	}
}
