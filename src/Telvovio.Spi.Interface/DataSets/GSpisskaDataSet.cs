/*
 * Typed data set for shredding proposals in one table; each row is keyed by ixs_ska and tied to a
 * spisovna through ixs_spi.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Skartační návrhy (SPISSKA).</summary>
	public class GSpisskaDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_ska { get => Get<GString>(); set => Set(value); }
			public GString ixs_spi { get => Get<GString>(); set => Set(value); }
			public GString nazev { get => Get<GString>(); set => Set(value); }
			public GString nazev_add { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// dat_zmena and zmenu_prov sit together here, as they do on GSpiszupDataSet rows.
			/// </summary>
			public GDateTime dat_zmena { get => Get<GDateTime>(); set => Set(value); }
			public GString skar_znak { get => Get<GString>(); set => Set(value); }
			public GInt16 priz_skar { get => Get<GInt16>(); set => Set(value); }
			public GInt16 priz_ske { get => Get<GInt16>(); set => Set(value); }
			public GString nazev_rf { get => Get<GString>(); set => Set(value); }
			public GInt16 priz_mimskr { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// The year is stored as a GInt16, which holds values up to 32767.
			/// </summary>
			public GInt16 rok_skartace { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// Seed marks its active spisovny and functions with aktivita 1.
			/// </summary>
			public GInt16 aktivita { get => Get<GInt16>(); set => Set(value); }
			public GString ixs_esu { get => Get<GString>(); set => Set(value); }
			public GString zmenu_prov { get => Get<GString>(); set => Set(value); }
		}
	}
}
