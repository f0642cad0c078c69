// Stand-in for the Wfl module's server: package search (IGWflSearch) over packages, their storage places and content.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>
	/// Hledání balíků: řádek pohledu na sloupce <see cref="ColHledaniBaliku"/> pro každý balík, vložený dokument a (při hledání ve vnořených)
	/// nadřízená uložná místa; balík vyhovuje, vyhoví-li filtrům některý jeho řádek. ixs_su_akt = útvar nebo spisovna balíku (ixs_spi_akt).
	/// Oblast 0 (registratura) = balíky mimo spisovnu, 1 = balíky ve spisovně (přidělené nebo uložené).
	/// </summary>
	public class GWflSearchServer : GServerObject, IGWflSearch
	{
		static readonly string[] SchemaWflSearch = { "spizup: stav_aip:i2 stav_pop:i2 stav_pov:i2 priz_ext:i2" };

		public GWflSearchServer(GUserProcess userProcess) : base(userProcess) { }

		public GSeznamBalikuDataSet.SeznamDataTable HledaniBaliku<T>(bool bezRozlisovaniVelikosti, bool bezVnorenychUlm, int oblastHledani, GFilter<T>[] filtr) where T : struct
		{
			return Hledat(bezVnorenychUlm, oblastHledani, filtr, bezRozlisovaniVelikosti);
		}

		/// <summary>Balíky, do kterých lze vkládat: vyhovují filtrům a nejsou neaktivní ani přidělené (stav 16).</summary>
		public GSeznamBalikuDataSet.SeznamDataTable SeznamBalikuKVlozeni<T>(int oblastHledani, GFilter<T>[] filtr) where T : struct
		{
			GSeznamBalikuDataSet.SeznamDataTable table = Hledat(true, oblastHledani, filtr, true);
			Smaz(((DataTable)table).Rows.Cast<DataRow>().Where(r => IGSpiCommon.Neaktivni((short)r["stav_sul"]) || (short)r["stav_sul"] == (short)TypStavu.Vyrizeno));
			return table;
		}

		GSeznamBalikuDataSet.SeznamDataTable Hledat<T>(bool bezVnorenychUlm, int oblastHledani, GFilter<T>[] filtr, bool bezRozlisovaniVelikosti) where T : struct
		{
			DataTable view = new DataTable();
			foreach (string c in Enum.GetNames(typeof(ColHledaniBaliku)))
				view.Columns.Add(c, c.StartsWith("dat_") ? typeof(DateTime) : c == "rok" || c == "typ_polozky" ? typeof(short) : Db["spizup"].Columns.Contains(c) ? Db["spizup"].Columns[c].DataType : typeof(string));
			foreach (DataRow zup in Rows("spizup"))
			{
				SpicsulEnum stav = IGSpiCommon.GetSpicsulByStavSul(Get<GInt16>(zup, "stav_sul").Value);
				if ((stav == SpicsulEnum.UlozenoVeSpisovne || stav == SpicsulEnum.Pridelen) != (oblastHledani == (int)TypOblastHledani.SpisovnaUloznaCinnostni))
					continue;
				List<object> vecs = Rows("spivzup", "ixs_zup", zup["ixs_zup"]).Select(v => Find("wflspid", "ixp", v["ixp"])?["vec"]).DefaultIfEmpty(null).ToList();
				List<DataRow> ulms = new List<DataRow>();
				for (DataRow u = Find("spisulm", "ixs_ulm", zup["ixs_ulm"]); u != null && ulms.Count < 10; u = bezVnorenychUlm ? null : Find("spisulm", "ixs_ulm", u["ixs_ulm_nad"]))
					ulms.Add(u);
				DataRow misto = ulms.FirstOrDefault();
				foreach (DataRow ulm in ulms.DefaultIfEmpty(null))
					foreach (object vec in vecs)
					{
						DataRow r = view.NewRow();
						foreach (DataColumn c in view.Columns)
							if (zup.Table.Columns.Contains(c.ColumnName))
								r[c] = zup[c.ColumnName];
						GSpiDatabase.Set(r, "typ_polozky", (short)CCTypPolozky.Balik, "ixs_su_akt", zup["ixs_spi_akt"], "ixs_ulm", ulm?["ixs_ulm"], "kod_bud", misto?["budova_kod"],
							"kod_seg", misto?["segment_kod"], "kod_mst", misto?["mistnost_kod"], "rok", zup["rok_predani_spra"], "dat_prijmu", zup["dat_prij_spi"], "dat_aktual", zup["dat_zmena"],
							"ixb_skar_aip", zup["ixb_aip"], "id_ext_spis", zup["id_ext_spi"], "vec_dokumentu", vec, "vec_rady", vec);
						foreach (string c in new[] { "stav_aip", "stav_pop", "stav_pov", "priz_ext" })
							if (r[c] is DBNull)
								r[c] = (short)0;
						view.Rows.Add(r);
					}
			}
			List<string> found = Where(view.Rows.Cast<DataRow>(), filtr, f => f.ToString())
				.Where(r => bezRozlisovaniVelikosti || (filtr ?? new GFilter<T>[0]).All(f => !f.Values.Any(v => v.Operator == OperatorEnum.Obsahuje)
					|| f.Values.Any(v => v.Operator == OperatorEnum.Obsahuje && r[f.Field.ToString()].ToString().Contains(v.Value.ToString().Trim('%'), StringComparison.Ordinal))))
				.Select(r => (string)r["ixs_zup"]).Distinct().ToList();
			return Fill<GSeznamBalikuDataSet.SeznamDataTable>(found.Select(ixs => Find("spizup", "ixs_zup", ixs)));
		}
	}
}
