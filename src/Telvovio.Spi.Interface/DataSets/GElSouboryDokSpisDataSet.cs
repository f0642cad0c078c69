/*
 * Typed data set with one table whose rows hold only the ixs_ulo key of each electronic file.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Elektronické soubory dokumentů a spisů.</summary>
	public class GElSouboryDokSpisDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_ulo { get => Get<GString>(); set => Set(value); }
		}
	}
}
