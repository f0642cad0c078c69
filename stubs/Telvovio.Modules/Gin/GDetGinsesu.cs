// Stand-in for the module Gin, client side: detail of an organisation node (GINSESU).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Gin.Client
{
	/// <summary>Detail spisového uzlu (nadřízený uzel, IČO).</summary>
	public class GDetGinsesu : GAppLogicClient
	{
		private IGDetGinsesu m_oAppLogic;
		private GString m_oIxsNad = GString.Null;
		private GString m_oIco = GString.Null;

		public GDetGinsesu(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGDetGinsesu)UserProcess.CreateObject(typeof(IGDetGinsesu));
		}

		/// <summary>Nadřízený uzel načteného uzlu.</summary>
		public GString IxsNad { get { return m_oIxsNad; } }

		/// <summary>IČO načteného uzlu.</summary>
		public GString Ico { get { return m_oIco; } }

		/// <summary>Načte detail uzlu ixs.</summary>
		public void ReadGinsesuDetail(GString ixs)
		{
			m_oAppLogic.ReadGinsesuDetail(ixs, out m_oIxsNad, out m_oIco);
			m_oIxsNad = m_oIxsNad ?? GString.Null;
			m_oIco = m_oIco ?? GString.Null;
		}

		/// <summary>IČO uzlu ixs.</summary>
		public GString GetIco(GString ixs)
		{
			ReadGinsesuDetail(ixs);
			return Ico;
		}
	}
}
