using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Archivní kniha.</summary>
	public class GArchivniKnihaDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			public GString nazev { get => Get<GString>(); set => Set(value); }
			public GDateTime dat_vzniku { get => Get<GDateTime>(); set => Set(value); }
			public GString skar_znak { get => Get<GString>(); set => Set(value); }
			public GInt16 rok_skartace { get => Get<GInt16>(); set => Set(value); }
		}
	}
}
