// Stand-in for the application server: lists of the digital archive (conflicts found by the AIP checks).
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Konflikty kontroly AIP balíčků: neúspěšné kontroly (spikaip), historicky všechny, jinak jen poslední kontrola balíku.</summary>
	public class GDigitSpiListsServer : GServerObject, IGDigitSpiLists
	{
		public GDigitSpiListsServer(GUserProcess userProcess) : base(userProcess) { }

		public GKontrolaAIPBalickuDataSet.SeznamDataTable SeznamKonfliktu(bool historicky, params GFilter<FilKontrolaAIPBalicku>[] filters)
		{
			IEnumerable<DataRow> rows = Where(Rows("spikaip"), filters);
			if (!historicky)
				rows = rows.GroupBy(r => r["ixs_zup"].ToString()).Select(g => g.Last());
			return Fill<GKontrolaAIPBalickuDataSet.SeznamDataTable>(rows.Where(r => (short)r["vysledek"] == 0));
		}
	}
}
