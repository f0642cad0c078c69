using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Přehled výpůjček: nahlížení na uložené a změna termínu vrácení.</summary>
	public interface IGVypujckyLists
	{
		GNahlizeniNaUlozeneDataSet.SeznamDataTable SeznamVypujcekPohledUSU(GFilter<FilWflhpis>[] filters);
		void ZmenaTerminu(GString ixsVyp, GDateTime datVracNew);
	}
}
