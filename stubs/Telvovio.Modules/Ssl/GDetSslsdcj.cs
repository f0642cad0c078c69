// Stand-in for the module Ssl, client side: content of a file (SSLSDCJ).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Ssl.Client
{
	/// <summary>Dokumenty a spisy vložené do spisu (SSLSDCJ).</summary>
	public class GDetSslsdcj : GAppLogicClient
	{
		private IGDetSslsdcj m_oAppLogic;

		public GDetSslsdcj(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGDetSslsdcj)UserProcess.CreateObject(typeof(IGDetSslsdcj));
		}

		/// <summary>Dokumenty a spisy vložené do spisu ixpSpis (s vnořenými spisy, je-li vcetneVnorenych).</summary>
		public GObsahSpisuDataSet.SeznamDataTable ObsahSpisu(GString ixpSpis, bool vcetneVnorenych)
		{
			return m_oAppLogic.ObsahSpisu(ixpSpis, vcetneVnorenych).Seznam;
		}
	}
}
