// Stand-in for the module Gin, client side: rooms (GINSMIS).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Gin.Client
{
	/// <summary>Místnosti (GINSMIS).</summary>
	public class GGinsmis : GAppLogicClient
	{
		private IGGinsmis m_oAppLogic;

		public GGinsmis(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGGinsmis)UserProcess.CreateObject(typeof(IGGinsmis));
		}

		/// <summary>Název místnosti mistnostKod v budově budovaKod a segmentu segmentKod.</summary>
		public GString NazevMistnosti(GString mistnostKod, GString budovaKod, GString segmentKod)
		{
			return m_oAppLogic.NazevMistnosti(mistnostKod, budovaKod, segmentKod);
		}
	}
}
