// Stand-in for the Wfl module's server: documents and files from other agendas waiting to be taken into the archive (IGWflLists).
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;
using Telvovio.Wfl.Interface.Lists;

namespace Telvovio.Spi.Server
{
	/// <summary>Seznamy Wfl.</summary>
	public class GWflLists : GPrevzetiBase, IGWflLists
	{
		public GWflLists(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Dokumenty a spisy jiné agendy (typ_ag není 0), které lze převzít do aktivní spisovny; filtry na datum změny, připojení do IDOK a typ agendy.</summary>
		public DataTable SeznamKPrevzetiZJineAgendy(params GFilter<FilWflspid>[] filters)
		{
			string spi = Spi;
			return Fill<DokSpisListDataSet.SeznamDataTable>(Where(Rows("wflspid").Where(e => Short(e, "typ_ag") != 0 && LzePrevzit(e, spi)), filters,
				f => f == FilWflspid.DatumAktualizace ? "dat_zmena" : f == FilWflspid.DatumPripojenoDoOddIdok ? "dat_pripoj" : "typ_ag"));
		}
	}
}
