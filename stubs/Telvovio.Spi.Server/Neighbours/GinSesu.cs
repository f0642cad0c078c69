// Stand-in for the application server of the neighbouring module Gin: organisation units (ginsesu) and functions (ginsfun).
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Detail spisového uzlu: nadřízený uzel a IČO.</summary>
	public class GDetGinsesu : GServerObject, IGDetGinsesu
	{
		public GDetGinsesu(GUserProcess userProcess) : base(userProcess) { }

		public void ReadGinsesuDetail(GString ixs, out GString ixsNad, out GString ico)
		{
			DataRow su = Find("ginsesu", "ixs_su", ixs) ?? throw new GNonFatalException(21100001, 22120001, "Spisový uzel " + ixs + " neexistuje.");
			ixsNad = Get<GString>(su, "ixs_su_nad");
			ico = Get<GString>(su, "ico");
		}
	}

	/// <summary>Funkce: referent (jméno), název funkce, adresa a název uzlu funkce.</summary>
	public class GGinsfun : GServerObject, IGGinsfun
	{
		static readonly string[] SchemaGinsfun = { "ginsfun: adresa:s" };

		public GGinsfun(GUserProcess userProcess) : base(userProcess) { }

		public void NazvyReferentaFunkceUzluOrj(GString ixsFun, ref GString nazevReferenta, ref GString nazevFunkce, ref GString adresaFunkce, ref GString nazevUzlu)
		{
			DataRow fun = Find("ginsfun", "ixs_fun", ixsFun);
			nazevReferenta = Get<GString>(fun, "jmeno");
			nazevFunkce = Get<GString>(fun, "nazev");
			adresaFunkce = Get<GString>(fun, "adresa");
			nazevUzlu = Get<GString>(fun == null ? null : Find("ginsesu", "ixs_su", fun["ixs_su"]), "nazev");
		}
	}

	/// <summary>Podřízenost uzlů: uzly, jejichž nadřízeným je daný uzel.</summary>
	public class GGinspod : GServerObject, IGGinspod
	{
		public GGinspod(GUserProcess userProcess) : base(userProcess) { }

		public GIxsAndName[] PodrizeneUzlyUzluSeJmeny(GString ixs)
		{
			return Rows("ginsesu", "ixs_su_nad", ixs).Select(r => new GIxsAndName { Ixs = (string)r["ixs_su"], Nazev = Get<GString>(r, "nazev").ToString() }).ToArray();
		}
	}
}
