using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Pracovní seznam převzetí do spisovny (SPITSPI).</summary>
	public class GSpitspiDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixp { get => Get<GString>(); set => Set(value); }
			public GInt16 priz_spis { get => Get<GInt16>(); set => Set(value); }
			public GInt16 oznar_typ { get => Get<GInt16>(); set => Set(value); }
			public GString ixs_umisteni { get => Get<GString>(); set => Set(value); }
		}
	}
}
