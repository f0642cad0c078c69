// Stand-in for the module Gin, client side: segments of buildings (GINSSBU).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Gin.Client
{
	/// <summary>Segmenty budov (GINSSBU).</summary>
	public class GGinssbu : GAppLogicClient
	{
		private IGGinssbu m_oAppLogic;

		public GGinssbu(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGGinssbu)UserProcess.CreateObject(typeof(IGGinssbu));
		}

		/// <summary>Název segmentu segmentKod budovy budovaKod.</summary>
		public GString NazevSegmentuBudovy(GString budovaKod, GString segmentKod)
		{
			return m_oAppLogic.NazevSegmentuBudovy(budovaKod, segmentKod);
		}
	}
}
