/*
 * Typed data set for storage places in four tables. Buildings, segments and rooms are each a list
 * of code, name and aktivita, and the placement table ties an ixs_ulm to those three codes.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Budovy, segmenty, místnosti a umístění uložných míst.</summary>
	public class GUloznaMistaDataSet : DataSet
	{
		/// <summary>
		/// Building list; budova_kod is the code that the placement table repeats in its own
		/// budova_kod column.
		/// </summary>
		public class SeznamBudovDataTable : GDataTable<SeznamBudovRow> { }

		public class SeznamBudovRow : GDataRow
		{
			internal SeznamBudovRow(DataRowBuilder builder) : base(builder) { }
			public GString budova_kod { get => Get<GString>(); set => Set(value); }
			public GString budova_naz { get => Get<GString>(); set => Set(value); }
			public GInt16 aktivita { get => Get<GInt16>(); set => Set(value); }
		}

		/// <summary>
		/// Segment list, linked the same way through segment_kod.
		/// </summary>
		public class SeznamSegmentuDataTable : GDataTable<SeznamSegmentuRow> { }

		public class SeznamSegmentuRow : GDataRow
		{
			internal SeznamSegmentuRow(DataRowBuilder builder) : base(builder) { }
			public GString segment_kod { get => Get<GString>(); set => Set(value); }
			public GString segment_naz { get => Get<GString>(); set => Set(value); }
			public GInt16 aktivita { get => Get<GInt16>(); set => Set(value); }
		}

		/// <summary>
		/// Room list, linked through mistnost_kod.
		/// </summary>
		public class SeznamMistnostiDataTable : GDataTable<SeznamMistnostiRow> { }

		public class SeznamMistnostiRow : GDataRow
		{
			internal SeznamMistnostiRow(DataRowBuilder builder) : base(builder) { }
			public GString mistnost_kod { get => Get<GString>(); set => Set(value); }
			public GString mistnost_naz { get => Get<GString>(); set => Set(value); }
			public GInt16 aktivita { get => Get<GInt16>(); set => Set(value); }
		}

		public class SeznamUmisteniDataTable : GDataTable<SeznamUmisteniRow> { }

		public class SeznamUmisteniRow : GDataRow
		{
			internal SeznamUmisteniRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_ulm { get => Get<GString>(); set => Set(value); }
			public GString popis { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// uroven is a GInt16 level. The ixs_ulm_nad columns are numbered 2 to 5, and there is
			/// no _1 column.
			/// </summary>
			public GInt16 uroven { get => Get<GInt16>(); set => Set(value); }
			public GInt16 aktivita { get => Get<GInt16>(); set => Set(value); }
			public GString ixs_ulm_nad_2 { get => Get<GString>(); set => Set(value); }
			public GString ixs_ulm_nad_3 { get => Get<GString>(); set => Set(value); }
			public GString ixs_ulm_nad_4 { get => Get<GString>(); set => Set(value); }
			public GString ixs_ulm_nad_5 { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// The three codes repeat the code columns of the other tables in this set and of
			/// GSpisulmDataSet rows.
			/// </summary>
			public GString budova_kod { get => Get<GString>(); set => Set(value); }
			public GString segment_kod { get => Get<GString>(); set => Set(value); }
			public GString mistnost_kod { get => Get<GString>(); set => Set(value); }
		}
	}
}
