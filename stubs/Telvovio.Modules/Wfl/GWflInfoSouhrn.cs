// Stand-in for the neighbouring module Wfl (client side): base of the module summaries (information about the signed-in user).
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Wfl.Client
{
	/// <summary>Základ informačního souhrnu modulu.</summary>
	public class GWflInfoSouhrn : GAppLogicClient
	{
		public GWflInfoSouhrn(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Přihlášený uživatel podle údajů přihlášení uživatelského procesu.</summary>
		public GLoginInfoDto GetLoginInfoDto()
		{
			GSessionInfo session = UserProcess.SessionInfo;
			return new GLoginInfoDto { ixs_su = session.IxsSu, ixs_fun = session.IxsFun, ixs_isu = session.IxsIsu };
		}
	}
}
