/*
 * Typed data set listing documents and spis in one table; each row carries the ixp key and three
 * GInt16 flags.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Dokumenty a spisy k převzetí do spisovny.</summary>
	public class DokSpisListDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			/// <summary>
			/// DataRowBuilder comes only from DataTable row creation, so a SeznamRow is made
			/// through its table and not with new.
			/// </summary>
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixp { get => Get<GString>(); set => Set(value); }
			public GInt16 priz_spis { get => Get<GInt16>(); set => Set(value); }
			public GInt16 s_vyriz { get => Get<GInt16>(); set => Set(value); }
			public GInt16 s_uzav { get => Get<GInt16>(); set => Set(value); }
		}
	}
}
