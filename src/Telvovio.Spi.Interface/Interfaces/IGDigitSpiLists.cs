using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Seznamy digitální spisovny: konflikty kontroly AIP balíčků.</summary>
	public interface IGDigitSpiLists
	{
		GKontrolaAIPBalickuDataSet.SeznamDataTable SeznamKonfliktu(bool historicky, params GFilter<FilKontrolaAIPBalicku>[] filters);
	}
}
