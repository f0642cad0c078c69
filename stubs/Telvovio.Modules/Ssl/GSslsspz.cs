// Stand-in for the module Ssl, client side: file-plan marks (SSLSSPZ).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Ssl.Client
{
	/// <summary>Spisové znaky (SSLSSPZ).</summary>
	public class GSslsspz : GAppLogicClient
	{
		private IGSslsspz m_oAppLogic;

		public GSslsspz(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGSslsspz)UserProcess.CreateObject(typeof(IGSslsspz));
		}

		/// <summary>Spisové znaky vybrané filtry.</summary>
		public SeznamSpisovychZnakuDataSet SeznamSpisovychZnaku(GFilter<ColSslsspz>[] filtry)
		{
			return m_oAppLogic.SeznamSpisovychZnaku(filtry);
		}
	}
}
