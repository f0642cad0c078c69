// Stand-in for the module Ssl, client side: document types (SSLSTYP).
using System.Xml;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Ssl.Client
{
	/// <summary>Typy dokumentů (SSLSTYP).</summary>
	public class GSslstyp : GAppLogicClient
	{
		private IGSslstyp m_oAppLogic;

		public GSslstyp(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGSslstyp)UserProcess.CreateObject(typeof(IGSslstyp));
		}

		/// <summary>XML seznam typů dokumentů vybraných filtry pro import do DESA.</summary>
		public XmlDocument GenerovatSeznamTypuProDesa(GFilter<ColSslstyp>[] filtry)
		{
			return m_oAppLogic.GenerovatSeznamTypuProDesa(filtry);
		}
	}
}
