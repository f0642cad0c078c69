/*
 * Typed data set for a loan slip; each row is keyed by ixs_obj and holds nazev, funkce, subjekt, a
 * deadline date, a GInt16 stav and spisovna.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Výpůjční lístek.</summary>
	public class GVypujcniListekDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_obj { get => Get<GString>(); set => Set(value); }
			public GString nazev { get => Get<GString>(); set => Set(value); }
			public GString funkce { get => Get<GString>(); set => Set(value); }
			public GString subjekt { get => Get<GString>(); set => Set(value); }
			public GDateTime datum_termin { get => Get<GDateTime>(); set => Set(value); }
			public GInt16 stav { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// spisovna is a GString rather than an ixs_spi column, as used on the other sets.
			/// </summary>
			public GString spisovna { get => Get<GString>(); set => Set(value); }
		}
	}
}
