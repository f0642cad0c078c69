/*
 * Typed data set of links between a balik and its documents or spis. Each row holds the ixs_zup
 * key and a GInt32 poradi, plus nazev, stav_sul and ixs_spi_akt.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Vazby dokumentů a spisů na balík (SPIVZUP).</summary>
	public class GSpivzupDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// Seed numbers its two spivzup rows 1 and 2.
			/// </summary>
			public GInt32 poradi { get => Get<GInt32>(); set => Set(value); }
			public GString nazev { get => Get<GString>(); set => Set(value); }
			public GInt16 stav_sul { get => Get<GInt16>(); set => Set(value); }
			public GString ixs_spi_akt { get => Get<GString>(); set => Set(value); }
		}
	}
}
