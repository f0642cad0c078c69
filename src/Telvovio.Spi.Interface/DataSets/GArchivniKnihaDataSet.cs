/*
 * Typed data set for the archive book; its only table holds one ixs_zup key per row.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Archivní kniha.</summary>
	public class GArchivniKnihaDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
		}
	}
}
