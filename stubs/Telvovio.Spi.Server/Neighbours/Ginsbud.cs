// Stand-in for the Gin module's server: buildings (GINSBUD), as the Gin module would have entered them.
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Budovy: kód, název, aktivita, útvar správce (jeho IČO).</summary>
	public class GGinsbud : GServerObject, IGGinsbud
	{
		static readonly string[] SchemaGinsbud = { "ginsbud: budova_kod:s budova_naz:s aktivita:i2 ixs_su:s" };

		public GGinsbud(GUserProcess userProcess) : base(userProcess) { }

		public GString NazevBudovy(GString budovaKod)
		{
			return Get<GString>(Find("ginsbud", "budova_kod", budovaKod), "budova_naz");
		}
	}
}
