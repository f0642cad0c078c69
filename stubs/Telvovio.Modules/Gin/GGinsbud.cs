// Stand-in for the module Gin, client side: buildings (GINSBUD).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Gin.Client
{
	/// <summary>Budovy (GINSBUD).</summary>
	public class GGinsbud : GAppLogicClient
	{
		private IGGinsbud m_oAppLogic;

		public GGinsbud(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGGinsbud)UserProcess.CreateObject(typeof(IGGinsbud));
		}

		/// <summary>Název budovy s kódem budovaKod.</summary>
		public GString NazevBudovy(GString budovaKod)
		{
			return m_oAppLogic.NazevBudovy(budovaKod);
		}
	}
}
