// Stand-in for the Ssl module's server: the file plan and its file marks with shredding mark and period (IGSslsspz).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Spisové plány (sslsspl) a jejich spisové znaky (sslsspz) se skartačním znakem a lhůtou.</summary>
	public class GSslsspzServer : GServerObject, IGSslsspz
	{
		static readonly string[] SchemaSsl = { "sslsspl: spis_pl:s nazev:s", "sslsspz: spis_pl:s spis_znak:s nazev:s skar_znak:s skar_lhuta:i2" };

		public GSslsspzServer(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Spisové znaky vybrané filtry (sl_spl = spisový plán, spisznak = spisový znak).</summary>
		public SeznamSpisovychZnakuDataSet SeznamSpisovychZnaku(GFilter<ColSslsspz>[] filtry)
		{
			SeznamSpisovychZnakuDataSet ds = new SeznamSpisovychZnakuDataSet();
			foreach (System.Data.DataRow r in Fill<SeznamSpisovychZnakuDataSet.SeznamSpisovychZnakuDataTable>(
				Where(Rows("sslsspz"), filtry, f => f == ColSslsspz.sl_spl ? "spis_pl" : "spis_znak")).Rows)
				ds.SeznamSpisovychZnaku.ImportRow(r);
			return ds;
		}
	}
}
