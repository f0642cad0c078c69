// Stand-in for the application server: the archives table (SPISSPI) read by GReaderSpisspi.
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Spisovny (SPISSPI) vybrané filtry.</summary>
	public class GSpisspi : GServerObject, IGSpisspi
	{
		public GSpisspi(GUserProcess userProcess) : base(userProcess) { }

		public GSpisspiDataSet.SeznamDataTable GetData(params GFilter<FilterSpisspi>[] filters)
		{
			return Fill<GSpisspiDataSet.SeznamDataTable>(Where(Rows("spisspi"), filters));
		}
	}
}
