/*
 * Declares bulk operations over pid arrays: storing with a GUlozeniDto placement, handing over,
 * inserting into a package, removal and reclassifying. It also declares single-package removal and
 * a filtered package list with its current-data getter.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Uložení dokumentů, spisů a balíků ve spisovně, vložení do balíku a vyjmutí ze spisovny.</summary>
	public interface IGKUlozeniLists
	{
		void UlozitDokumentyASpisy(GString[] pids, GUlozeniDto umisteni);
		void PredatDokumentyASpisyDoSpisovny(GString[] pids, GString ixsSu, GString ixsFun);
		void VlozitDoBaliku(GString[] pids, GString ixsBaliku);
		void VyjmoutZeSpisovny(GString[] pids, GString ixsSuDo, GString ixsFunDo, bool pridelit);
		/// <summary>
		/// Unlike VyjmoutZeSpisovny, which takes pids and ends with pridelit, this takes one ixsZup
		/// and ends with predat.
		/// </summary>
		void VyjmoutBalikZeSpisovny(GString ixsZup, GString ixsSuDo, GString ixsFunDo, bool predat);
		void ZmenitSpisovyZnak(GString[] pids, ZmenaSpisZnakuStru value);
		GSpitzupDataSet.SeznamDataTable SeznamBaliku(params GFilter<FilSpitzup>[] filters);
		GSpitzupDataSet.SeznamDataTable GetAktualSpitzupData();
		/// <summary>
		/// Shares the GUlozeniDto placement argument with UlozitDokumentyASpisy.
		/// </summary>
		void UlozitBaliky(GString[] pids, GUlozeniDto umisteni);
	}
}
