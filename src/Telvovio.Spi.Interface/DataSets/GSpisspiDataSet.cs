/*
 * Typed data set of spisovny holding only ixs_spi and zkratka, fewer columns than GSpisspiDto
 * carries.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Spisovny (SPISSPI).</summary>
	public class GSpisspiDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_spi { get => Get<GString>(); set => Set(value); }
			public GString zkratka { get => Get<GString>(); set => Set(value); }
		}
	}
}
