/*
 * Typed data set for baliky waiting to be stored; each row pairs a balik's ixs_zup with the
 * ixs_ulm of a storage place.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Pracovní seznam balíků k uložení (SPITZUP).</summary>
	public class GSpitzupDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			public GString ixs_ulm { get => Get<GString>(); set => Set(value); }
		}
	}
}
