// Stand-in for the module Gin, client side: GINSTRE records of organisation nodes.
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Gin.Client
{
	/// <summary>Záznamy GINSTRE spisových uzlů.</summary>
	public class GGinstre : GAppLogicClient
	{
		private IGGinstre m_oAppLogic;

		public GGinstre(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGGinstre)UserProcess.CreateObject(typeof(IGGinstre));
		}

		/// <summary>Ixs záznamu GINSTRE spisového uzlu ixsIsu.</summary>
		public GString GetIxsTreDleISU(GString ixsIsu)
		{
			return m_oAppLogic.GetIxsTreDleISU(ixsIsu);
		}
	}
}
