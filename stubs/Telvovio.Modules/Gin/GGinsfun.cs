// Stand-in for the module Gin, client side: functions (GINSFUN).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Gin.Client
{
	/// <summary>Funkce organizační struktury.</summary>
	public class GGinsfun : GAppLogicClient
	{
		private IGGinsfun m_oAppLogic;

		public GGinsfun(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGGinsfun)UserProcess.CreateObject(typeof(IGGinsfun));
		}

		/// <summary>Načte název referenta, funkce, adresy funkce a uzlu organizační struktury funkce ixsFun.</summary>
		public void NazvyReferentaFunkceUzluOrj(GString ixsFun, ref GString nazevReferenta, ref GString nazevFunkce, ref GString adresaFunkce, ref GString nazevUzlu)
		{
			m_oAppLogic.NazvyReferentaFunkceUzluOrj(ixsFun, ref nazevReferenta, ref nazevFunkce, ref adresaFunkce, ref nazevUzlu);
		}

		/// <summary>"Jméno referenta, název funkce" funkce ixsFun (prázdné části vynechá).</summary>
		public GString JmenoReferentaVeFunkciANazevFunkce(GString ixsFun)
		{
			GString referent = GString.Null, funkce = GString.Null, adresa = GString.Null, uzel = GString.Null;
			NazvyReferentaFunkceUzluOrj(ixsFun, ref referent, ref funkce, ref adresa, ref uzel);
			string r = referent == null ? string.Empty : referent.ToString().Trim();
			string f = funkce == null ? string.Empty : funkce.ToString().Trim();
			return new GString(r.Length == 0 || f.Length == 0 ? r + f : r + ", " + f);
		}
	}
}
