// Stand-in for the application server: the archives (spisovny) that the signed-in user's function may use.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Aktuální spisovny: aktivní spisovny, ke kterým má funkce přihlášeného uživatele přístup.</summary>
	public class GSpisovna : GServerObject, IGSpisovna
	{
		static readonly string[] SchemaSpisovna = { "spictsp: typ_spi:i2 nazev:s" };

		public GSpisovna(GUserProcess userProcess) : base(userProcess) { }

		public GServiceListResponse<GSpisspiDto> GetAktualniSpisovny(GServiceListRequest<FilterSpisspi> request)
		{
			List<GSpisspiDto> list = ToDtos<GSpisspiDto>(Where(AktualniSpisovny(UserProcess, true), request?.Filters));
			foreach (GSpisspiDto dto in list)
				dto.typ_spi_txt = Get<GString>(Find("spictsp", "typ_spi", dto.typ_spi), "nazev");
			return new GServiceListResponse<GSpisspiDto> { Data = list };
		}

		/// <summary>Aktivní spisovny, s přístupem funkce přihlášeného uživatele, je-li pouzePristupneFunkci.</summary>
		public static IEnumerable<DataRow> AktualniSpisovny(GUserProcess userProcess, bool pouzePristupneFunkci)
		{
			return Rows("spisspi", "aktivita", 1).Where(r => !pouzePristupneFunkci
				|| Rows("spisfun", "ixs_fun", userProcess.SessionInfo.IxsFun).Any(f => Compare(f["ixs_spi"], r["ixs_spi"]) == 0)).ToList();
		}
	}
}
