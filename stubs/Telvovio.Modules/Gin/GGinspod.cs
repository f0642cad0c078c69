// Stand-in for the module Gin, client side: subordination of organisation nodes (GINSPOD).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Gin.Client
{
	/// <summary>Podřízenost uzlů organizační struktury (GINSPOD).</summary>
	public class GGinspod : GAppLogicClient
	{
		private IGGinspod m_oAppLogic;

		public GGinspod(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGGinspod)UserProcess.CreateObject(typeof(IGGinspod));
		}

		/// <summary>Přímo podřízené uzly uzlu ixs s jejich názvy (prázdné pole, když žádné nejsou).</summary>
		public GIxsAndName[] PodrizeneUzlyUzluSeJmeny(GString ixs)
		{
			return m_oAppLogic.PodrizeneUzlyUzluSeJmeny(ixs) ?? new GIxsAndName[0];
		}
	}
}
