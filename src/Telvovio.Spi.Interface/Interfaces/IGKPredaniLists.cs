/*
 * Declares two filtered list queries, one also narrowed by an ixsUlozMist array, a current-data
 * getter, and a transfer of selected pids to ixsSpi under ixsFun.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Předání balíků do spisovny a do správního archivu.</summary>
	public interface IGKPredaniLists
	{
		GSpitpreDataSet.SeznamDataTable SeznamDoSpisovny(params GFilter<FilSpitpre>[] filters);
		GSpiszupDataSet.SeznamDataTable SeznamPripravenychProSpravniArch(GString[] ixsUlozMist, params GFilter<FilSpiszup>[] filters);
		/// <summary>
		/// The same parameter list appears on IGKPrevzetiLists.PrevzitBalikyZeSpisovnyDoSpisovny.
		/// </summary>
		void PredatBalikyZeSpisovnyDoSpisovny(GString[] pids, GString ixsSpi, GString ixsFun, bool kontrolovatUlozMisto);
		GSpitpreDataSet.SeznamDataTable GetAktualSpitpreData();
	}
}
