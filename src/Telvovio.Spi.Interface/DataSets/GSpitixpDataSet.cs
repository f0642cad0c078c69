/*
 * Typed data set for a working list of documents and spis; each row holds only the ixp key.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Pracovní seznam dokumentů a spisů (SPITIXP).</summary>
	public class GSpitixpDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixp { get => Get<GString>(); set => Set(value); }
		}
	}
}
