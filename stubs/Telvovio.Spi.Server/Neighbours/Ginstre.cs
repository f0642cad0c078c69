// Stand-in for the Gin module's server: GINSTRE records (certificate store) of organisation nodes.
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Záznamy GINSTRE spisových uzlů (ginstre: ixs_tre, ixs_isu).</summary>
	public class GGinstreServer : GServerObject, IGGinstre
	{
		static readonly string[] SchemaGinstre = { "ginstre: ixs_tre:s ixs_isu:s" };

		public GGinstreServer(GUserProcess userProcess) : base(userProcess) { }

		public GString GetIxsTreDleISU(GString ixsIsu) { return IxsTre(ixsIsu); }

		internal static GString IxsTre(GString ixsIsu) { return Get<GString>(Find("ginstre", "ixs_isu", ixsIsu), "ixs_tre"); }
	}
}
