// Stand-in for the application server: the data of the reader GReaderSpiSpisulm, storage places with the names of building, segment and room (IGSpiSpisulm).
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Uložná místa podle filtrů čtečky; aktivita 100 (výchozí filtr čtečky) znamená všechna místa.</summary>
	public class GSpiSpisulm : GServerObject, IGSpiSpisulm
	{
		public GSpiSpisulm(GUserProcess userProcess) : base(userProcess) { }

		public GSpisulmDataSet.SeznamDataTable GetData(params GFilter<FilterSpisulm>[] filters)
		{
			GFilter<FilterSpisulm>[] f = (filters ?? new GFilter<FilterSpisulm>[0]).Where(x => x != null).Select(x => x.Field != FilterSpisulm.Aktivita ? x
				: new GFilter<FilterSpisulm>(x.Field, x.Values.Where(v => Compare(v.Value == null ? null : ((GDbType)v.Value).DbValue, 100) != 0).ToArray())).ToArray();
			return GUloznaMista.SeznamSNazvy(Where(Rows("spisulm"), f).OrderBy(r => r["ixs_ulm"] as string, System.StringComparer.Ordinal));
		}
	}
}
