/*
 * Typed data set collecting balik, spis and document keys. Unlike the other sets, its table adds
 * helpers to create and add rows.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Identifikátory dokumentů, spisů a balíků pro sběrný arch.</summary>
	public class GSbernyArchBalikDokSpisDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow>
		{
			/// <summary>
			/// The cast relies on the table creating SeznamRow instances; any other row type throws
			/// InvalidCastException.
			/// </summary>
			public SeznamRow NewSeznamRow() => (SeznamRow)NewRow();
			/// <summary>
			/// Adds through DataTable's own Rows collection. Adding the same row twice, or a row
			/// made by another table, throws.
			/// </summary>
			public void AddSeznamRow(SeznamRow row) => ((DataTable)this).Rows.Add(row);
		}

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			public GString ixp_spis { get => Get<GString>(); set => Set(value); }
			public GString ixp { get => Get<GString>(); set => Set(value); }
		}
	}
}
