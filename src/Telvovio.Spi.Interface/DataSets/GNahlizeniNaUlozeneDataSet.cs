/*
 * Typed data set for viewing stored documents and spis; each row pairs the ixs_vyl and ixs_obj
 * keys with a nazev.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Nahlížení na uložené dokumenty a spisy.</summary>
	public class GNahlizeniNaUlozeneDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_vyl { get => Get<GString>(); set => Set(value); }
			public GString ixs_obj { get => Get<GString>(); set => Set(value); }
			public GString nazev { get => Get<GString>(); set => Set(value); }
		}
	}
}
