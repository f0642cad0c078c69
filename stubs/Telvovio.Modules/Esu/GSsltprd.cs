// Stand-in for the module Esu, client side: work table SSLTPRD (GSkartNavrhyLists finds it through its Telvovio.Esu.Client using).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Esu.Client
{
	/// <summary>Pracovní tabulka SSLTPRD.</summary>
	public class GSsltprd : GAppLogicClient
	{
		private IGSsltprd m_oAppLogic;

		public GSsltprd(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGSsltprd)UserProcess.CreateObject(typeof(IGSsltprd));
		}

		/// <summary>Smaže všechny záznamy uživatele v pracovní tabulce.</summary>
		public void SmazVsechnyZaznamy()
		{
			m_oAppLogic.SmazVsechnyZaznamy();
		}
	}
}
