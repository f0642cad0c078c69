/*
 * Typed data set for the shredding working list; each row holds an ixs_zup key, an ixp key and a
 * dat_zmena.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Pracovní seznam skartačního řízení (SPITSKA).</summary>
	public class GSpitskaDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			public GString ixp { get => Get<GString>(); set => Set(value); }
			public GDateTime dat_zmena { get => Get<GDateTime>(); set => Set(value); }
		}
	}
}
