/*
 * Typed data set for the takeover working list; each row holds only an ixp key.
 */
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
		}
	}
}
