// Stand-in for the Ssl module's server: file-plan profile of a document or file (IGDetSslspid), read from its wflspid row.
using System;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Spisový profil: spisový plán, znak, skartační znak a lhůta dokumentu nebo spisu; bez spisového znaku a skartačního znaku profil není.</summary>
	public class GDetSslspidServer : GServerObject, IGDetSslspid
	{
		static readonly string[] SchemaSslspid = { "wflspid: skar_znak2:s skar_lhuta2:i2 rok_skartace:i2" };

		public GDetSslspidServer(GUserProcess userProcess) : base(userProcess) { }

		public GSslspidDataSet ReadDbData(GString ixp)
		{
			GSslspidDataSet ds = new GSslspidDataSet();
			foreach (DataRow r in Fill<GSslspidDataSet.DetailDataTable>(Rows("wflspid", "ixp", ixp).Where(r => !(r["spis_znak"] is DBNull && r["skar_znak"] is DBNull))).Rows.Cast<DataRow>())
				ds.Detail.ImportRow(r);
			return ds;
		}
	}
}
