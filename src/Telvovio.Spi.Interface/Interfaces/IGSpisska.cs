using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Skartační návrhy spisovny (SPISSKA); zdroj dat čtečky GReaderSpisska.</summary>
	public interface IGSpisska
	{
		GSpisskaDataSet.SeznamDataTable SkartacniNavrhy(params GFilter<FilterSpisska>[] filters);
		GSpisskaDataSet.SeznamDataTable GetData(params GFilter<FilterSpisska>[] filters);
	}
}
