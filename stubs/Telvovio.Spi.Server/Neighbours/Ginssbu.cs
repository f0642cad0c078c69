// Stand-in for the Gin module's server: segments of buildings (GINSSBU), as the Gin module would have entered them.
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Segmenty budov: budova, kód segmentu, název, aktivita.</summary>
	public class GGinssbu : GServerObject, IGGinssbu
	{
		static readonly string[] SchemaGinssbu = { "ginssbu: budova_kod:s segment_kod:s segment_naz:s aktivita:i2" };

		public GGinssbu(GUserProcess userProcess) : base(userProcess) { }

		public GString NazevSegmentuBudovy(GString budovaKod, GString segmentKod)
		{
			return Get<GString>(Segment(budovaKod, segmentKod), "segment_naz");
		}

		/// <summary>Segment segmentKod budovy budovaKod, nebo null.</summary>
		public static DataRow Segment(object budovaKod, object segmentKod)
		{
			return Rows("ginssbu", "budova_kod", budovaKod).FirstOrDefault(r => Compare(r["segment_kod"], GSpiDatabase.ToDb(segmentKod, typeof(string))) == 0);
		}
	}
}
