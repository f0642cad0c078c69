// Stand-in for the Gin module's server: rooms in segments of buildings (GINSMIS), as the Gin module would have entered them.
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Místnosti: budova, segment, kód místnosti, název, aktivita.</summary>
	public class GGinsmis : GServerObject, IGGinsmis
	{
		static readonly string[] SchemaGinsmis = { "ginsmis: budova_kod:s segment_kod:s mistnost_kod:s mistnost_naz:s aktivita:i2" };

		public GGinsmis(GUserProcess userProcess) : base(userProcess) { }

		public GString NazevMistnosti(GString mistnostKod, GString budovaKod, GString segmentKod)
		{
			return Get<GString>(Mistnost(budovaKod, segmentKod, mistnostKod), "mistnost_naz");
		}

		/// <summary>Místnost mistnostKod v segmentu segmentKod budovy budovaKod, nebo null.</summary>
		public static DataRow Mistnost(object budovaKod, object segmentKod, object mistnostKod)
		{
			return Rows("ginsmis", "budova_kod", budovaKod).FirstOrDefault(r => Compare(r["segment_kod"], GSpiDatabase.ToDb(segmentKod, typeof(string))) == 0
				&& Compare(r["mistnost_kod"], GSpiDatabase.ToDb(mistnostKod, typeof(string))) == 0);
		}
	}
}
