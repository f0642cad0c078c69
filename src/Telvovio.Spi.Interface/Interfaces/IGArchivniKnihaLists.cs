/*
 * Lists one spisovna's archive book as a data table, filtered by creation-date range and vlastni.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Archivní kniha spisovny.</summary>
	public interface IGArchivniKnihaLists
	{
		GArchivniKnihaDataSet.SeznamDataTable Seznam(GString ixsSpi, GDateTime datVznikuOd, GDateTime datVznikuDo, bool vlastni);
	}
}
