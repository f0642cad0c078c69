using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Uložná místa spisovny (SPISULM); zdroj dat čtečky GReaderSpiSpisulm.</summary>
	public interface IGSpiSpisulm
	{
		GSpisulmDataSet.SeznamDataTable GetData(params GFilter<FilterSpisulm>[] filters);
	}
}
