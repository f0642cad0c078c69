using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Konflikty kontroly AIP balíčků.</summary>
	public class GKontrolaAIPBalickuDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			public GString ixb_aip { get => Get<GString>(); set => Set(value); }
			public GDateTime dat_kontroly { get => Get<GDateTime>(); set => Set(value); }
			public GInt16 vysledek { get => Get<GInt16>(); set => Set(value); }
			public GString popis { get => Get<GString>(); set => Set(value); }
		}
	}
}
