/*
 * Typed data set for a handover working list; each row holds a balik's ixs_zup with its stav_sul,
 * the ixs_spi_akt and ixs_spi_do spisovna keys, and an ixs_ulm.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Pracovní seznam předání a převzetí (SPITPRE).</summary>
	public class GSpitpreDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			public GInt16 stav_sul { get => Get<GInt16>(); set => Set(value); }
			public GString ixs_spi_akt { get => Get<GString>(); set => Set(value); }
			public GString ixs_spi_do { get => Get<GString>(); set => Set(value); }
			public GString ixs_ulm { get => Get<GString>(); set => Set(value); }
		}
	}
}
