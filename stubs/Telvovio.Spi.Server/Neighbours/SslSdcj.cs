// Stand-in for the application server of the neighbouring module Ssl: content of a file (SSLSDCJ = wflspid rows with ixp_spis).
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Dokumenty a spisy vložené do spisu.</summary>
	public class GDetSslsdcj : GServerObject, IGDetSslsdcj
	{
		public GDetSslsdcj(GUserProcess userProcess) : base(userProcess) { }

		public GObsahSpisuDataSet ObsahSpisu(GString ixpSpis, bool vcetneVnorenych)
		{
			GObsahSpisuDataSet ds = new GObsahSpisuDataSet();
			ds.Seznam.Merge(Fill<GObsahSpisuDataSet.SeznamDataTable>(Obsah(ixpSpis, vcetneVnorenych)));
			return ds;
		}

		/// <summary>Řádky wflspid s ixp_spis = spis; s vnořenými i obsah vložených spisů.</summary>
		internal static List<DataRow> Obsah(object ixpSpis, bool vcetneVnorenych)
		{
			List<DataRow> obsah = new List<DataRow>();
			Queue<object> spisy = new Queue<object>(new object[] { ixpSpis });
			while (spisy.Count > 0)
				foreach (DataRow row in Rows("wflspid", "ixp_spis", spisy.Dequeue()).Where(r => !obsah.Contains(r)))
				{
					obsah.Add(row);
					if (vcetneVnorenych && Compare(row["priz_spis"], (short)1) == 0)
						spisy.Enqueue(row["ixp"]);
				}
			return obsah;
		}
	}
}
