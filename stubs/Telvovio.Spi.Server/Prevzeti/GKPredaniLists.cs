// Stand-in for the application server: handing packages over from the active archive to another archive or the administrative archive (IGKPredaniLists).
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Předání balíků aktivní spisovny do jiné spisovny a do správního archivu.</summary>
	public class GKPredaniLists : GPrevzetiBase, IGKPredaniLists
	{
		public GKPredaniLists(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Nevypůjčené balíky uložené v aktivní spisovně, které lze předat (pracovní seznam spitpre).</summary>
		public GSpitpreDataSet.SeznamDataTable SeznamDoSpisovny(params GFilter<FilSpitpre>[] filters)
		{
			string spi = Spi;
			return SeznamBaliku<GSpitpreDataSet.SeznamDataTable>("spitpre", Where(Rows("spizup").Where(z => VeSpisovne(z, spi, "ixs_spi_akt") && Short(z, "priz_vyp") == 0), filters));
		}

		/// <summary>Balíky aktivní spisovny s rokem předání do správního archivu, na daných uložných místech (žádné = všechny).</summary>
		public GSpiszupDataSet.SeznamDataTable SeznamPripravenychProSpravniArch(GString[] ixsUlozMist, params GFilter<FilSpiszup>[] filters)
		{
			string spi = Spi;
			return Fill<GSpiszupDataSet.SeznamDataTable>(Where(Rows("spizup").Where(z => VeSpisovne(z, spi, "ixs_spi_akt") && !Prazdne(z["rok_predani_spra"])
				&& (ixsUlozMist == null || ixsUlozMist.Length == 0 || ixsUlozMist.Any(u => Eq(z, "ixs_ulm", u)))), filters, GPrepocetRokuSkartaceLists.Sloupec));
		}

		public void PredatBalikyZeSpisovnyDoSpisovny(GString[] pids, GString ixsSpi, GString ixsFun, bool kontrolovatUlozMisto)
		{
			BalikyMeziSpisovnami(pids, ixsSpi, ixsFun, kontrolovatUlozMisto, false);
		}

		public GSpitpreDataSet.SeznamDataTable GetAktualSpitpreData() { return AktualBaliky<GSpitpreDataSet.SeznamDataTable>("spitpre"); }
	}
}
