using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Spisovny (SPISSPI); zdroj dat čtečky GReaderSpisspi.</summary>
	public interface IGSpisspi
	{
		GSpisspiDataSet.SeznamDataTable GetData(params GFilter<FilterSpisspi>[] filters);
	}
}
