/*
 * Typed data set with one table; each row holds only the ixb_aip key of an AIP package found in
 * conflict.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Konflikty kontroly AIP balíčků.</summary>
	public class GKontrolaAIPBalickuDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixb_aip { get => Get<GString>(); set => Set(value); }
		}
	}
}
