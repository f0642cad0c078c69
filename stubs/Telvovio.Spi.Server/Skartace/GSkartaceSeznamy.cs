// Stand-in for the application server: readers of shredding proposals (spisska), check conflicts (spiskab) and the archive book.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Skartační návrhy; filtr aktivity 100 = všechny, PouzeSNesmazanymObsahem = s entitou, která ještě je v evidenci.</summary>
	public class GSpisska : GServerObject, IGSpisska
	{
		public GSpisska(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Návrhy aktivní spisovny.</summary>
		public GSpisskaDataSet.SeznamDataTable SkartacniNavrhy(params GFilter<FilterSpisska>[] filters)
		{
			return Seznam(Rows("spisska", "ixs_spi", AktualniSpisovna), filters);
		}

		public GSpisskaDataSet.SeznamDataTable GetData(params GFilter<FilterSpisska>[] filters) { return Seznam(Rows("spisska"), filters); }

		static GSpisskaDataSet.SeznamDataTable Seznam(IEnumerable<DataRow> rows, GFilter<FilterSpisska>[] filters)
		{
			filters = (filters ?? new GFilter<FilterSpisska>[0]).Where(f => f != null && !(f.Field == FilterSpisska.FilterAktivita && f.Values.All(v => v.Value is GInt16 a && a.Value == 100))).ToArray();
			if (filters.Any(f => f.Field == FilterSpisska.FilterPouzeSNesmazanymObsahem && f.Values.Any(v => v.Value is GBoolean b && !b.IsNull && b.Value)))
				rows = rows.Where(n => Rows("spisske", "ixs_ska", n["ixs_ska"]).Any(p => !(p["ixp"] is System.DBNull) && Find("wflspid", "ixp", p["ixp"]) != null));
			GSpisskaDataSet.SeznamDataTable t = Fill<GSpisskaDataSet.SeznamDataTable>(Where(rows, filters, f => f == FilterSpisska.FilterPouzeSNesmazanymObsahem ? null : ColumnOf(f)));
			foreach (GSpisskaDataSet.SeznamRow r in t)
			{
				r.nazev_add = r.nazev.Trimmed + " (" + r.skar_znak.Trimmed + (r.rok_skartace.IsNull ? "" : " " + r.rok_skartace) + ")";
				r.nazev_rf = Get<GString>(Find("ginsfun", "ixs_fun", r.zmenu_prov.Value), "jmeno");
			}
			return t;
		}
	}

	/// <summary>Konflikty kontroly skartačních návrhů.</summary>
	public class GSpiskab : GServerObject, IGSpiskab
	{
		public GSpiskab(GUserProcess userProcess) : base(userProcess) { }

		public GSpiskabDataSet.GSpiskabDataTable SeznamKonfliktu(params GFilter<GFilterSpiskab>[] filters)
		{
			return Fill<GSpiskabDataSet.GSpiskabDataTable>(Where(Rows("spiskab"), filters));
		}
	}

	/// <summary>Archivní kniha: balíky spisovny (není-li zadána, aktivní) vzniklé v období, vlastni = jen balíky funkce uživatele.</summary>
	public class GArchivniKnihaLists : GServerObject, IGArchivniKnihaLists
	{
		public GArchivniKnihaLists(GUserProcess userProcess) : base(userProcess) { }

		public GArchivniKnihaDataSet.SeznamDataTable Seznam(GString ixsSpi, GDateTime datVznikuOd, GDateTime datVznikuDo, bool vlastni)
		{
			GString spi = ixsSpi == null || ixsSpi.IsNullOrEmpty ? AktualniSpisovna : ixsSpi;
			return Fill<GArchivniKnihaDataSet.SeznamDataTable>(Rows("spizup", "ixs_spi_akt", spi.Value)
				.Where(b => (datVznikuOd == null || datVznikuOd.IsNull || Compare(b["dat_vzniku"], datVznikuOd.Value) >= 0)
					&& (datVznikuDo == null || datVznikuDo.IsNull || Compare(b["dat_vzniku"], datVznikuDo.Value) <= 0)
					&& (!vlastni || Compare(b["ixs_fun_akt"], UserProcess.SessionInfo.IxsFun.Value) == 0))
				.OrderBy(b => b["dat_vzniku"] is System.DBNull ? System.DateTime.MinValue : (System.DateTime)b["dat_vzniku"]));
		}
	}
}
