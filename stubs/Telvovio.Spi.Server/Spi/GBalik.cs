// Stand-in for the application server: content of a package (spivzup) and of a type file (IGBalik).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Obsah balíku a obsah typového spisu.</summary>
	public class GBalik : GServerObject, IGBalik
	{
		public GBalik(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Položky balíku podle pořadí (hledatDolu: i obsah vnořených balíků); stornované jen na přání.</summary>
		public GObsahBalikuResponse ListObsahBaliku(GObsahBalikuRequest request)
		{
			if (request == null || (object)request.IxsZup == null || request.IxsZup.IsNullOrEmpty)
				throw new GArgumentNullException(23100602, "ixs_zup");
			List<GObsahBalikuDto> data = new List<GObsahBalikuDto>();
			Obsah(request.IxsZup.Value, request, data);
			return new GObsahBalikuResponse { Data = data };
		}

		void Obsah(string ixsZup, GObsahBalikuRequest request, List<GObsahBalikuDto> data)
		{
			foreach (DataRow v in Rows("spivzup", "ixs_zup", ixsZup).OrderBy(r => r["poradi"] is int ? (int)r["poradi"] : 0))
			{
				DataRow spid = Find("wflspid", "ixp", v["ixp"]);
				GObsahBalikuDto dto = Polozka(spid);
				dto.ixp = Get<GString>(v, "ixp");
				dto.priz_neevid = Get<GInt16>(v, "priz_neevid");
				if (request.VcetneStornovanych || dto.stav_sul.IsNull || dto.stav_sul.Value != (short)SpicsulEnum.Stornovano)
					data.Add(dto);
			}
			if (request.HledatDolu)
				foreach (DataRow vnoreny in Rows("spizup", "ixs_zup_nad", ixsZup))
					Obsah((string)vnoreny["ixs_zup"], request, data);
		}

		static GObsahBalikuDto Polozka(DataRow spid)
		{
			return new GObsahBalikuDto
			{
				ixp = Get<GString>(spid, "ixp"), dat_zmena = Get<GDateTime>(spid, "dat_zmena"), stav_sul = Get<GInt16>(spid, "stav_sul"),
				priz_neevid = Get<GInt16>(spid, "priz_neevid"), id_ext_arch = Get<GString>(spid, "id_ext_arch")
			};
		}

		/// <summary>Dokumenty a spisy vložené do typového spisu (filtr ixp = spis).</summary>
		public GObsahBalikuResponse ObsahTypovehoSpisu(GServiceListRequest<GDokSpisFilter> request)
		{
			return new GObsahBalikuResponse { Data = Where(Rows("wflspid").Where(r => !(r["ixp_spis"] is DBNull)), request?.Filters, f => "ixp_spis").Select(Polozka).ToList() };
		}
	}
}
