/*
 * Typed data set for inactive documents and spis in one table. Its rows hold the same seven
 * columns, with the same types, as GNeaktivDokSpisDto.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Neaktivní (smazané) dokumenty a spisy.</summary>
	public class GNeaktivniDokSpisDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			/// <summary>
			/// The ixp and dat_zmena pair also makes up GMazaniMetadatReguestDto.
			/// </summary>
			public GString ixp { get => Get<GString>(); set => Set(value); }
			public GDateTime dat_zmena { get => Get<GDateTime>(); set => Set(value); }
			public GInt16 typ_duv_del { get => Get<GInt16>(); set => Set(value); }
			public GInt16 status_pis { get => Get<GInt16>(); set => Set(value); }
			public GInt16 priz_neevid { get => Get<GInt16>(); set => Set(value); }
			public GInt16 priz_spis { get => Get<GInt16>(); set => Set(value); }
			public GString ixs_spi { get => Get<GString>(); set => Set(value); }
		}
	}
}
