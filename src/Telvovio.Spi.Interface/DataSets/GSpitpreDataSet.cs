using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Pracovní seznam předání a převzetí (SPITPRE).</summary>
	public class GSpitpreDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
		}
	}
}
