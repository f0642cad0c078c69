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
		}
	}
}
