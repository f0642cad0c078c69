// Stand-in for the neighbouring module Wfl (client side): detail of a document or file (wflspid) and its reference-number links (wflsdcj).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Wfl.Client
{
	/// <summary>Detail dokumentu nebo spisu.</summary>
	public class GDetWflspid : GAppLogicClient
	{
		readonly IGDetWflspid m_oAppLogic;
		GWflspidDto m_oData = new GWflspidDto();
		GDetWflsdcj m_oWflsdcj;

		public GDetWflspid(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGDetWflspid)UserProcess.CreateObject(typeof(IGDetWflspid));
		}

		public bool ExistIxp(GString ixp)
		{
			return (object)ixp != null && !ixp.IsNullOrEmpty && m_oAppLogic.ExistIxp(ixp);
		}

		/// <summary>Načte data s kontrolou oprávnění uživatele.</summary>
		public void ReadDbData(GString ixp)
		{
			Read(ixp, true);
		}

		public void ReadDbDataBezKontrolyOpravneni(GString ixp)
		{
			Read(ixp, false);
		}

		void Read(GString ixp, bool kontrolaOpravneni)
		{
			if ((object)ixp == null || ixp.IsNullOrEmpty)
				throw new GArgumentNullException(22100010, "ixp");
			m_oData = m_oAppLogic.ReadDbData(ixp, kontrolaOpravneni);
			m_oWflsdcj = null;
		}

		/// <summary>Zkontroluje, že ke spojenému spisu existuje sběrný arch.</summary>
		public static void CheckExistenceSpojenehoSbernehoArchu(GUserProcess userProcess, GString ixp)
		{
			((IGDetWflspid)userProcess.CreateObject(typeof(IGDetWflspid))).CheckExistenceSpojenehoSbernehoArchu(ixp);
		}

		public GString Ixp { get { return m_oData.ixp; } }
		public GInt16 PrizSpis { get { return m_oData.priz_spis; } }
		public GInt16 TypSpis { get { return m_oData.typ_spis; } }
		public GInt16 SFyz { get { return m_oData.s_fyz; } }
		public GInt16 SEle { get { return m_oData.s_ele; } }
		public GInt16 StavPis { get { return m_oData.stav_pis; } }
		public GInt16 PrizCj { get { return m_oData.priz_cj; } }
		public GString IxpSpis { get { return m_oData.ixp_spis; } }
		public GString IxsZup { get { return m_oData.ixs_zup; } }
		public GString IxsSuAkt { get { return m_oData.ixs_su_akt; } }
		public GString IxsFunAkt { get { return m_oData.ixs_fun_akt; } }

		/// <summary>Vazba dokumentu přes číslo jednací.</summary>
		public GDetWflsdcj Wflsdcj
		{
			get { return m_oWflsdcj ?? (m_oWflsdcj = new GDetWflsdcj(UserProcess, m_oData.ixp_vyriz)); }
		}
	}

	/// <summary>Vazba dokumentů přes číslo jednací (vyřizující dokument, vázaný dokument).</summary>
	public class GDetWflsdcj : GAppLogicClient
	{
		public GDetWflsdcj(GUserProcess userProcess, GString ixpVyriz) : base(userProcess)
		{
			IxpVyriz = ixpVyriz ?? GString.Null;
		}

		/// <summary>Dokument, kterým byl dokument vyřízen.</summary>
		public GString IxpVyriz { get; }

		public GString NactiIxpDokumentuVazanehoPrezCj(GString ixp)
		{
			return ((IGDetWflspid)UserProcess.CreateObject(typeof(IGDetWflspid))).NactiIxpDokumentuVazanehoPrezCj(ixp);
		}
	}
}
