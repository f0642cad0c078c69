/*
 * Typed data set of storage places; each row is keyed by ixs_ulm and names its spisovna in
 * ixs_spi.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Uložná místa (SPISULM).</summary>
	public class GSpisulmDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_ulm { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// aktivita is a GInt16, as on the spisovna rows that Seed marks with 1.
			/// </summary>
			public GInt16 aktivita { get => Get<GInt16>(); set => Set(value); }
			public GString popis { get => Get<GString>(); set => Set(value); }
			public GInt16 kod_tyu { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// Building, segment and room each come as a code column and a name column. The codes
			/// match those in GUloznaMistaDataSet's tables.
			/// </summary>
			public GString budova_kod { get => Get<GString>(); set => Set(value); }
			public GString segment_kod { get => Get<GString>(); set => Set(value); }
			public GString mistnost_kod { get => Get<GString>(); set => Set(value); }
			public GString budova_naz { get => Get<GString>(); set => Set(value); }
			public GString segment_naz { get => Get<GString>(); set => Set(value); }
			public GString mistnost_naz { get => Get<GString>(); set => Set(value); }
			public GString ixs_spi { get => Get<GString>(); set => Set(value); }
		}
	}
}
