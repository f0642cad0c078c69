// Stand-in for the application server: the loans overview, the loan list service and the loan slip (table spisvyl).
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Seznam výpůjček podle filtrů FilSpisvyl (sloupce spisvyl).</summary>
	public class GVypujckyListServer : GServerObject, IGVypujckyList
	{
		public GVypujckyListServer(GUserProcess userProcess) : base(userProcess) { }

		public GServiceListResponse<GVypujckyDto> List(GServiceListRequest<FilSpisvyl> request)
		{
			return new GServiceListResponse<GVypujckyDto> { Data = ToDtos<GVypujckyDto>(Where(Rows("spisvyl"), request?.Filters)) };
		}

		/// <summary>Název vypůjčeného objektu (balík: nazev, dokument či spis: vec).</summary>
		internal static GString Nazev(object ixsObj)
		{
			DataRow zup = Find("spizup", "ixs_zup", ixsObj);
			return zup != null ? Get<GString>(zup, "nazev") : Get<GString>(Find("wflspid", "ixp", ixsObj), "vec");
		}
	}

	/// <summary>Přehled výpůjček: výpůjčky uložených dokumentů, spisů a balíků útvaru uživatele; změna termínu vrácení.</summary>
	public class GVypujckyListsServer : GServerObject, IGVypujckyLists
	{
		public GVypujckyListsServer(GUserProcess userProcess) : base(userProcess) { }

		public GNahlizeniNaUlozeneDataSet.SeznamDataTable SeznamVypujcekPohledUSU(GFilter<FilWflhpis>[] filters)
		{
			string su = UserProcess.SessionInfo.IxsSu.BaseValueTrimmed;
			GNahlizeniNaUlozeneDataSet.SeznamDataTable table = Fill<GNahlizeniNaUlozeneDataSet.SeznamDataTable>(Where(Rows("spisvyl"), filters).Where(v =>
			{
				DataRow zup = Find("spizup", "ixs_zup", v["ixs_obj"]);
				DataRow obj = zup != null ? Find("ginsfun", "ixs_fun", zup["ixs_fun_akt"]) : Find("wflspid", "ixp", v["ixs_obj"]);
				return Get<GString>(obj, "ixs_su").BaseValueTrimmed == su;
			}));
			foreach (GNahlizeniNaUlozeneDataSet.SeznamRow row in table)
				row.nazev = GVypujckyListServer.Nazev(row.ixs_obj.Value);
			return table;
		}

		public void ZmenaTerminu(GString ixsVyp, GDateTime datVracNew)
		{
			if (datVracNew == null || datVracNew.IsNull)
				throw new GArgumentNullException(23190600, "datVracNew");
			GSpiDatabase.Set(GAkceVeSpisovneServer.KVraceni(ixsVyp), "datum_termin", datVracNew);
		}
	}

	/// <summary>Výpůjční lístek s názvem vypůjčeného objektu.</summary>
	public class GVypujcniListekDetServer : GServerObject, IGVypujcniListekDet
	{
		public GVypujcniListekDetServer(GUserProcess userProcess) : base(userProcess) { }

		public GVypujcniListekDataSet.SeznamRow Detail(GString ixsVyl)
		{
			DataRow vyl = GAkceVeSpisovneServer.Vyl(ixsVyl);
			GVypujcniListekDataSet.SeznamRow row = Fill<GVypujcniListekDataSet.SeznamDataTable>(new[] { vyl })[0];
			row.nazev = GVypujckyListServer.Nazev(vyl["ixs_obj"]);
			return row;
		}
	}
}
