// Stand-in for the neighbouring module Wfl (interface side): typed data set of the package search.
using System.Data;
using Telvovio.General;

namespace Telvovio.Wfl.Interface
{
	/// <summary>Seznam balíků (výsledek hledání balíků).</summary>
	public class GSeznamBalikuDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			public GInt16 kod_tyz { get => Get<GInt16>(); set => Set(value); }
			public GInt16 stav_sul { get => Get<GInt16>(); set => Set(value); }
			public GInt16 typ_bal_add { get => Get<GInt16>(); set => Set(value); }
		}
	}
}
