/*
 * Declares list queries narrowed by params filter arrays and intake operations for documents and
 * files, whole packages and package moves. It also declares a pre-intake check returning
 * GResultInfo, location removal and classification change.
 */
using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Převzetí dokumentů, spisů a balíků do spisovny.</summary>
	public interface IGKPrevzetiLists
	{
		/// <summary>
		/// plnitTempTable and out nadLimitem travel with the filters. C# guarantees nadLimitem is
		/// assigned on every normal return.
		/// </summary>
		DokSpisListDataSet.SeznamDataTable SeznamDokumentuASpisu(bool plnitTempTable, out bool nadLimitem, params GFilter<FilSpitspi>[] filters);
		GSpitspiDataSet.SeznamDataTable GetAktualSpitspiData();
		DokSpisListDataSet.SeznamDataTable GetAktualDokSpisSpitspiData();
		void AddDoSeznamuDokumentCiSpis(params GFilter<FilSpitspi>[] filters);
		GBalikListDataSet.SeznamDataTable SeznamPripravenychBaliku(params GFilter<FilSpiszup>[] filters);
		GSpitpreDataSet.SeznamDataTable SeznamZeSpisovny(params GFilter<FilSpitpre>[] filters);
		/// <summary>
		/// ixsBaliku is ref, so the caller's variable may hold a different package key afterwards.
		/// </summary>
		void PrevzitDokumentyASpisyDoSpisovny(GString[] pids, GString ixsSu, GString ixsFun, ref GString ixsBaliku, GString ixsUmisteni, TypPrevzetiDoSpisovny typPrevzeti, bool uzavrit);
		void PrevzitBalikDoSpisovny(GString ixsSu, GString ixsFun, GString ixsBaliku, bool uzavrit);
		void PrevzitBalikyZeSpisovnyDoSpisovny(GString[] pids, GString ixsSpi, GString ixsFun, bool kontrolovatUlozMisto);
		GResultInfo KontrolaPredPrevzetimEntitDoSpisovny(GKontrolaPredPrevzetimFilterDto filter);
		/// <summary>
		/// Same name and return type as IGKPredaniLists.GetAktualSpitpreData.
		/// </summary>
		GSpitpreDataSet.SeznamDataTable GetAktualSpitpreData();
		void SmazatUmisteni(GString ixsUmisteni);
		/// <summary>
		/// Same signature as IGKUlozeniLists.ZmenitSpisovyZnak.
		/// </summary>
		void ZmenitSpisovyZnak(GString[] pids, ZmenaSpisZnakuStru value);
	}
}
