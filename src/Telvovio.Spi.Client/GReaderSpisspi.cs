/*
 * Reads the archives (SPISSPI) through an IGSpisspi service obtained from the user process,
 * passing the caller's filters to its GetData; results are not cached.
 */
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Client
{
	/// <summary>Čtečka spisoven (SPISSPI) přes aplikační server <see cref="IGSpisspi"/>.</summary>
	public class GReaderSpisspi : GAppLogicClient
	{
		public GReaderSpisspi(GUserProcess userProcess)
			: base(userProcess)
		{
		}

		public GSpisspiDataSet.SeznamDataTable ReadData(params GFilter<FilterSpisspi>[] filters)
		{
			// CreateObject runs on every ReadData call, so no service reference is kept between
			// calls.
			return ((IGSpisspi)UserProcess.CreateObject(typeof(IGSpisspi))).GetData(filters.Shrink());
		}
	}
}
