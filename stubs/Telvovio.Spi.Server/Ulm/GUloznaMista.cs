// Stand-in for the application server: storage places (SPISULM) in the rooms of buildings, nested through ixs_ulm_nad (IGUloznaMista).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>
	/// Uložná místa: budovy, segmenty a místnosti modulu Gin, v místnostech uložná místa vnořená přes ixs_ulm_nad.
	/// uroven a ixs_ulm_nad_2.._5 (předek na úrovni 1..4) se odvozují z vnoření.
	/// </summary>
	public class GUloznaMista : GServerObject, IGUloznaMista
	{
		static readonly string[] SchemaUloznaMista =
		{
			"spisulm: ixs_ulm:s popis:s aktivita:i2 kod_tyu:i2 budova_kod:s segment_kod:s mistnost_kod:s ixs_spi:s ixs_ulm_nad:s uroven:i2 ixs_ulm_nad_2:s ixs_ulm_nad_3:s ixs_ulm_nad_4:s ixs_ulm_nad_5:s dat_zmena:dt"
		};
		static readonly string[] Kody = { "budova_kod", "segment_kod", "mistnost_kod" };
		const int MaxUroven = 5;

		public GUloznaMista(GUserProcess userProcess) : base(userProcess) { }

		public GUloznaMistaDataSet.SeznamBudovDataTable SeznamBudov(bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista)
		{
			return Fill<GUloznaMistaDataSet.SeznamBudovDataTable>(SUlm(Aktivni(Rows("ginsbud"), pouzeAktivniUloznaMista), 1, pouzeSUloznymMistem, pouzeAktivniUloznaMista));
		}

		public GUloznaMistaDataSet.SeznamSegmentuDataTable SeznamSegmentu(GString budovaKod, bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista)
		{
			IEnumerable<DataRow> rows = Aktivni(Rows("ginssbu", "budova_kod", budovaKod), pouzeAktivniUloznaMista);
			return Fill<GUloznaMistaDataSet.SeznamSegmentuDataTable>(SUlm(rows, 2, pouzeSUloznymMistem, pouzeAktivniUloznaMista));
		}

		public GUloznaMistaDataSet.SeznamMistnostiDataTable SeznamMistnosti(GString budovaKod, GString segmentKod, bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista)
		{
			IEnumerable<DataRow> rows = Aktivni(V(Rows("ginsmis", "budova_kod", budovaKod), "segment_kod", segmentKod), pouzeAktivniUloznaMista);
			return Fill<GUloznaMistaDataSet.SeznamMistnostiDataTable>(SUlm(rows, 3, pouzeSUloznymMistem, pouzeAktivniUloznaMista));
		}

		public GUloznaMistaDataSet.SeznamUmisteniDataTable SeznamUmisteni(GString budovaKod, GString segmentKod, GString mistnostKod, bool pouzeAktivniUloznaMista)
		{
			IEnumerable<DataRow> rows = V(V(Rows("spisulm", "budova_kod", budovaKod), "segment_kod", segmentKod), "mistnost_kod", mistnostKod);
			return Fill<GUloznaMistaDataSet.SeznamUmisteniDataTable>(Serad(Aktivni(rows, pouzeAktivniUloznaMista)));
		}

		/// <summary>Uložná místa daných budovy, segmentu a místnosti (prázdný kód = libovolný); zadané místo s podřízenými, bez místa jen nejvyšší úroveň nebo všechna.</summary>
		public GSpisulmDataSet.SeznamDataTable SeznamUloznychMist(GString budovaKod, GString segmentKod, GString mistnostKod, GString ixsUlm, bool pouzeAktivniUloznaMista, bool sPodrizenymiUloznymiMisty)
		{
			IEnumerable<DataRow> rows = Rows("spisulm");
			foreach (var kod in new[] { ("budova_kod", budovaKod), ("segment_kod", segmentKod), ("mistnost_kod", mistnostKod) })
				if (!Prazdne(kod.Item2))
					rows = V(rows, kod.Item1, kod.Item2);
			if (!Prazdne(ixsUlm))
				rows = rows.Where(r => Compare(r["ixs_ulm"], ixsUlm.Value) == 0 || sPodrizenymiUloznymiMisty && JePodrizene(r, ixsUlm.Value));
			else if (!sPodrizenymiUloznymiMisty)
				rows = rows.Where(r => Compare(r["uroven"], 1) == 0);
			return SeznamSNazvy(Serad(Aktivni(rows, pouzeAktivniUloznaMista)));
		}

		public GUloznaMistaDataSet.SeznamUmisteniRow DetailUmisteni(GString ixsUlm, bool pouzeAktivniUloznaMista)
		{
			GUloznaMistaDataSet.SeznamUmisteniDataTable t = Fill<GUloznaMistaDataSet.SeznamUmisteniDataTable>(Aktivni(new[] { Misto(ixsUlm) }, pouzeAktivniUloznaMista));
			return t.Rows.Count == 0 ? null : t[0];
		}

		public GUlozneMistoDto DetailUloznehoMista(GString ixsUlm)
		{
			return ToDtos<GUlozneMistoDto>(new[] { Misto(ixsUlm) })[0];
		}

		/// <summary>Nastaví aktivitu místa, při prizNad 1 i všech podřízených míst.</summary>
		public void ZmenaAktivityUloznehoMista(GString ixsUlm, GInt16 prizNad, GInt16 aktivita, GDateTime datZmena)
		{
			DataRow misto = Misto(ixsUlm);
			if (aktivita == null || aktivita.IsNull)
				throw new GArgumentNullException(23990402, nameof(aktivita));
			IEnumerable<DataRow> rows = new[] { misto };
			if (prizNad != null && !prizNad.IsNull && prizNad.Value == 1)
				rows = rows.Concat(Rows("spisulm").Where(r => JePodrizene(r, (string)misto["ixs_ulm"])).ToList());
			foreach (DataRow r in rows)
				GSpiDatabase.Set(r, "aktivita", aktivita, "dat_zmena", datZmena == null || datZmena.IsNull ? DateTime.Now : datZmena.DbValue);
		}

		/// <summary>Zapíše popis, typ, aktivitu, spisovnu; se změnou místnosti se místo (s podřízenými) přesune a odpojí od nadřízeného.</summary>
		public void ZmenaUloznehoMista(GUlozneMistoDto detailUlm)
		{
			DataRow misto = Misto(detailUlm?.ixs_ulm);
			KontrolaPopisu(detailUlm.popis);
			Zmen(misto, "popis", detailUlm.popis, "kod_tyu", detailUlm.kod_tyu);
			if (!detailUlm.aktivita.IsNull)
				GSpiDatabase.Set(misto, "aktivita", detailUlm.aktivita);
			if (!Prazdne(detailUlm.ixs_spi))
				GSpiDatabase.Set(misto, "ixs_spi", detailUlm.ixs_spi);
			string[] kody = { detailUlm.budova_kod, detailUlm.segment_kod, detailUlm.mistnost_kod };
			if (Kody.Where((k, i) => Compare(misto[k], GSpiDatabase.ToDb(kody[i], typeof(string))) != 0).Any())
				Umistit(misto, kody, null);
		}

		public void NoveUlozneMisto(GUlozneMistoDto detailUlm)
		{
			if (detailUlm == null)
				throw new GArgumentNullException(23990403, nameof(detailUlm));
			GString ixsUlm = Prazdne(detailUlm.ixs_ulm) ? GenerateIxsUlm() : detailUlm.ixs_ulm;
			if (Find("spisulm", "ixs_ulm", ixsUlm) != null)
				throw new GNonFatalException("Uložné místo " + ixsUlm.BaseValueTrimmed + " již existuje.");
			KontrolaPopisu(detailUlm.popis);
			string[] kody = { detailUlm.budova_kod, detailUlm.segment_kod, detailUlm.mistnost_kod };
			KontrolaMistnosti(kody);
			DataRow misto = Db.Insert("spisulm", "ixs_ulm", ixsUlm, "popis", detailUlm.popis, "kod_tyu", detailUlm.kod_tyu,
				"aktivita", detailUlm.aktivita.IsNull ? 1 : detailUlm.aktivita.Value, "ixs_spi", Prazdne(detailUlm.ixs_spi) ? AktualniSpisovna : detailUlm.ixs_spi);
			Umistit(misto, kody, null);
		}

		/// <summary>Přesune místo do místnosti a pod nadřízené místo (úroveň a předky odvodí z vnoření, podřízená místa jdou s ním).</summary>
		public void ZmenaUmisteni(GUmisteniDto detailUmisteni)
		{
			Umistit(Misto(detailUmisteni?.ixs_ulm), new string[] { detailUmisteni.budova_kod, detailUmisteni.segment_kod, detailUmisteni.mistnost_kod }, detailUmisteni.ixs_ulm_nad);
		}

		public GString GenerateIxsUlm()
		{
			return new GString(Db.NewId("ULM"));
		}

		/// <summary>IČO útvaru správce budovy, jinak nejbližšího nadřízeného útvaru s IČO.</summary>
		public GString GetIco(GString budovaKod)
		{
			DataRow su = Find("ginsesu", "ixs_su", Find("ginsbud", "budova_kod", budovaKod)?["ixs_su"]);
			for (int i = 0; su != null && i < 100; i++, su = Find("ginsesu", "ixs_su", su["ixs_su_nad"]))
				if (!Prazdne(Get<GString>(su, "ico")))
					return Get<GString>(su, "ico");
			return GString.Null;
		}

		/// <summary>Uložná místa s názvy budovy, segmentu a místnosti z modulu Gin.</summary>
		public static GSpisulmDataSet.SeznamDataTable SeznamSNazvy(IEnumerable<DataRow> rows)
		{
			GSpisulmDataSet.SeznamDataTable t = Fill<GSpisulmDataSet.SeznamDataTable>(rows);
			foreach (GSpisulmDataSet.SeznamRow r in t)
			{
				r.budova_naz = Get<GString>(Find("ginsbud", "budova_kod", r.budova_kod), "budova_naz");
				r.segment_naz = Get<GString>(GGinssbu.Segment(r.budova_kod, r.segment_kod), "segment_naz");
				r.mistnost_naz = Get<GString>(GGinsmis.Mistnost(r.budova_kod, r.segment_kod, r.mistnost_kod), "mistnost_naz");
			}
			return t;
		}

		static IEnumerable<DataRow> V(IEnumerable<DataRow> rows, string column, object value)
		{
			object v = GSpiDatabase.ToDb(value, typeof(string));
			return rows.Where(r => Compare(r[column], v) == 0);
		}

		static IEnumerable<DataRow> Aktivni(IEnumerable<DataRow> rows, bool pouzeAktivni)
		{
			return pouzeAktivni ? rows.Where(r => Compare(r["aktivita"], 1) == 0) : rows;
		}

		static IEnumerable<DataRow> Serad(IEnumerable<DataRow> rows)
		{
			return rows.OrderBy(r => r["uroven"] as short? ?? 0).ThenBy(r => r["popis"] as string, StringComparer.CurrentCulture).ThenBy(r => (string)r["ixs_ulm"], StringComparer.Ordinal);
		}

		/// <summary>Budovy (pocet 1), segmenty (2), místnosti (3) s uložným místem, je-li pouzeSUlm; seřazené podle kódu.</summary>
		static IEnumerable<DataRow> SUlm(IEnumerable<DataRow> rows, int pocet, bool pouzeSUlm, bool pouzeAktivni)
		{
			if (pouzeSUlm)
				rows = rows.Where(x => Aktivni(Rows("spisulm"), pouzeAktivni).Any(u => Kody.Take(pocet).All(k => Compare(u[k], x[k]) == 0)));
			return rows.OrderBy(r => r[Kody[pocet - 1]] as string, StringComparer.Ordinal);
		}

		/// <summary>Místo r leží (na libovolné úrovni) pod místem ixsUlm.</summary>
		static bool JePodrizene(DataRow r, string ixsUlm)
		{
			return Enumerable.Range(2, MaxUroven - 1).Any(j => Compare(r["ixs_ulm_nad_" + j], ixsUlm) == 0);
		}

		static DataRow Misto(GString ixsUlm)
		{
			if (Prazdne(ixsUlm))
				throw new GArgumentNullException(23990401, nameof(ixsUlm));
			return Find("spisulm", "ixs_ulm", ixsUlm) ?? throw new GNonFatalException("Uložné místo " + ixsUlm.BaseValueTrimmed + " neexistuje.");
		}

		static void KontrolaPopisu(GString popis)
		{
			if (Prazdne(popis))
				throw new GNonFatalException("Popis uložného místa musí být zadán.");
		}

		/// <summary>Zadaná budova, segment a místnost musí v modulu Gin existovat.</summary>
		static void KontrolaMistnosti(string[] kody)
		{
			if (!string.IsNullOrWhiteSpace(kody[0]) && Find("ginsbud", "budova_kod", kody[0]) == null
				|| !string.IsNullOrWhiteSpace(kody[1]) && GGinssbu.Segment(kody[0], kody[1]) == null
				|| !string.IsNullOrWhiteSpace(kody[2]) && GGinsmis.Mistnost(kody[0], kody[1], kody[2]) == null)
				throw new GNonFatalException("Místnost " + string.Join("/", kody) + " v evidenci budov neexistuje.");
		}

		/// <summary>Umístí místo do místnosti (u nadřízeného místa jeho místnost) pod nadřízené místo a přepočte odvozené sloupce podstromu.</summary>
		static void Umistit(DataRow misto, string[] kody, GString ixsUlmNad)
		{
			string ixsUlm = (string)misto["ixs_ulm"];
			int uroven = 1;
			if (!Prazdne(ixsUlmNad))
			{
				DataRow nad = Misto(ixsUlmNad);
				if (nad == misto || JePodrizene(nad, ixsUlm))
					throw new GNonFatalException("Uložné místo " + ixsUlm + " nelze umístit do sebe ani do svého podřízeného místa.");
				for (int i = 0; i < 3; i++)
				{
					if (string.IsNullOrWhiteSpace(kody[i]))
						kody[i] = nad[Kody[i]] as string;
					else if (Compare(nad[Kody[i]], kody[i].Trim()) != 0)
						throw new GNonFatalException("Nadřízené uložné místo " + ixsUlmNad.BaseValueTrimmed + " je v jiné místnosti.");
				}
				uroven = (short)nad["uroven"] + 1;
			}
			KontrolaMistnosti(kody);
			int hloubka = Rows("spisulm").Where(r => JePodrizene(r, ixsUlm)).Select(r => (short)r["uroven"] - (short)misto["uroven"]).DefaultIfEmpty(0).Max();
			if (uroven + hloubka > MaxUroven)
				throw new GNonFatalException("Uložná místa lze vnořit nejvýše do " + MaxUroven + " úrovní.");
			Zmen(misto, "budova_kod", kody[0], "segment_kod", kody[1], "mistnost_kod", kody[2], "ixs_ulm_nad", ixsUlmNad);
			Prepocti(misto);
		}

		/// <summary>Úroveň a předci místa z řetězu ixs_ulm_nad; podřízená místa převezmou jeho místnost.</summary>
		static void Prepocti(DataRow misto)
		{
			List<object> predci = new List<object>();
			for (DataRow r = misto; r["ixs_ulm_nad"] != DBNull.Value && (r = Find("spisulm", "ixs_ulm", r["ixs_ulm_nad"])) != null; )
				predci.Insert(0, r["ixs_ulm"]);
			misto["uroven"] = (short)(predci.Count + 1);
			for (int j = 2; j <= MaxUroven; j++)
				misto["ixs_ulm_nad_" + j] = j - 2 < predci.Count ? predci[j - 2] : DBNull.Value;
			foreach (DataRow podrizene in Rows("spisulm", "ixs_ulm_nad", misto["ixs_ulm"]).ToList())
			{
				foreach (string k in Kody)
					podrizene[k] = misto[k];
				Prepocti(podrizene);
			}
		}
	}
}
