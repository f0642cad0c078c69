/*
 * Typed data set for shredding proposal conflicts. Its table is named GSpiskabDataTable rather
 * than SeznamDataTable, and each row pairs an ixp with a popis.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Konflikty skartačních návrhů (SPISKAB).</summary>
	public class GSpiskabDataSet : DataSet
	{
		public class GSpiskabDataTable : GDataTable<GSpiskabRow> { }

		public class GSpiskabRow : GDataRow
		{
			internal GSpiskabRow(DataRowBuilder builder) : base(builder) { }
			public GString ixp { get => Get<GString>(); set => Set(value); }
			public GString popis { get => Get<GString>(); set => Set(value); }
		}
	}
}
