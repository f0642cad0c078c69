// Stand-in for the module Ssl, client side: file-plan profile of a document or file (SSLSPID).
using System.Data;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Ssl.Client
{
	/// <summary>Spisový profil dokumentu nebo spisu (SSLSPID).</summary>
	public class GDetSslspid : GAppLogicClient
	{
		private IGDetSslspid m_oAppLogic;
		private GSslspidDataSet.DetailRow m_oRow = (GSslspidDataSet.DetailRow)new GSslspidDataSet().Detail.NewRow();

		public GDetSslspid(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGDetSslspid)UserProcess.CreateObject(typeof(IGDetSslspid));
		}

		/// <summary>Načte spisový profil entity ixp (bez profilu jsou všechny hodnoty null).</summary>
		public void ReadDbData(GString ixp)
		{
			GSslspidDataSet.DetailDataTable detail = m_oAppLogic.ReadDbData(ixp).Detail;
			m_oRow = detail.Rows.Count > 0 ? detail[0] : (GSslspidDataSet.DetailRow)detail.NewRow();
		}

		public GString Ixp { get { return m_oRow.ixp; } }
		public GString SpisPl { get { return m_oRow.spis_pl; } }
		public GString SpisZnak { get { return m_oRow.spis_znak; } }
		public GString SkarZnak { get { return m_oRow.skar_znak; } }
		public GInt16 SkarLhuta { get { return m_oRow.skar_lhuta; } }
		public GString SkarZnak2 { get { return m_oRow.skar_znak2; } }
		public GInt16 SkarLhuta2 { get { return m_oRow.skar_lhuta2; } }
		public GInt16 RokSkartace { get { return m_oRow.rok_skartace; } }
		public GInt16 RokSpoUda { get { return m_oRow.rok_spo_uda; } }

		/// <summary>Entita má spisový profil s platným skartačním znakem a lhůtou (platí druhý znak/lhůta, jsou-li vyplněny).</summary>
		public bool LzeVlozitDoBaliku
		{
			get
			{
				return m_oRow.RowState != DataRowState.Detached
					&& !(SkarZnak2.IsNullOrEmpty ? SkarZnak : SkarZnak2).IsNullOrEmpty
					&& !(SkarLhuta2.IsNull ? SkarLhuta : SkarLhuta2).IsNull;
			}
		}
	}
}
