// Stand-in for the application server: what taking over, handing over and storing share (archive state, archive, owner, storage place, package of documents, files and packages).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Společné operace převzetí, předání a uložení ve spisovně.</summary>
	public abstract class GPrevzetiBase : GServerObject
	{
		/// <summary>Doplňky dokumentů, spisů a balíků; pracovní seznamy uživatele (funkce ixs_fun_usr): převzetí, předání, uložení balíků.</summary>
		static readonly string[] SchemaPrevzeti =
		{
			"wflspid: s_vyriz:i2 s_uzav:i2 typ_ag:i2 stav_pis:i2 s_ssl:i2 ixs_typ:s dat_pripoj:dt ixs_su_pre:s ixs_fun_pre:s umisteni:s police:s paprsek:s",
			"spizup: ixs_spi_do:s ixs_fun_do:s rok_predani_spra:i2 umisteni:s police:s paprsek:s bm:d bm_pos:d kubatura:d vaha:d dat_uloz_spi:dt dat_prij_spi:dt",
			"spisulm: ixs_ulm:s ixs_spi:s",
			"spitspi: ixs_fun_usr:s ixp:s priz_spis:i2 oznar_typ:i2 ixs_umisteni:s",
			"spitpre: ixs_fun_usr:s ixs_zup:s",
			"spitzup: ixs_fun_usr:s ixs_zup:s",
		};

		protected const short Jinde = 0, KPredani = 13, Predano = 15, Vyrizeno = 16, Pridelen = 17, Ulozeno = 20;

		protected GPrevzetiBase(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Funkce přihlášeného uživatele (vlastník pracovních seznamů).</summary>
		protected string Fun { get { return UserProcess.SessionInfo.IxsFun.Value; } }

		/// <summary>Aktivní spisovna; chyba, když není nastavena.</summary>
		protected string Spi
		{
			get { return AktualniSpisovna.IsNullOrEmpty ? throw new GException(23200701, 23120218) : AktualniSpisovna.Value; }
		}

		/// <summary>Hodnota pro porovnání se sloupcem (G hodnota nebo hodnota CLR).</summary>
		protected static object V(object value) { return value is GDbType g ? g.DbValue : value ?? DBNull.Value; }

		protected static bool Eq(DataRow r, string column, object value) { return Compare(r[column], V(value)) == 0; }

		protected static bool Prazdne(object value) { object v = V(value); return v is DBNull || v.ToString().Trim().Length == 0; }

		protected static short Stav(DataRow r, string column = "stav_sul") { return r[column] is DBNull ? (short)0 : Convert.ToInt16(r[column]); }

		protected static void Povinne(GString ixsFun)
		{
			if (Prazdne(ixsFun))
				throw new GException(23200702, 23120150);
		}

		/// <summary>Dokument nebo spis; chyba, když není nebo nesplňuje podmínku lze.</summary>
		protected static DataRow Entita(GString ixp, Func<DataRow, bool> lze = null)
		{
			DataRow r = Prazdne(ixp) ? null : Find("wflspid", "ixp", ixp);
			if (r == null || (lze != null && !lze(r)))
				throw new GException(23200703, 23120140, ixp);
			return r;
		}

		/// <summary>Balík; chyba, když není nebo nesplňuje podmínku lze.</summary>
		protected static DataRow Balik(GString ixsZup, Func<DataRow, bool> lze = null)
		{
			DataRow r = Prazdne(ixsZup) ? null : Find("spizup", "ixs_zup", ixsZup);
			if (r == null)
				throw new GException(23200704, 23120258);
			if (lze != null && !lze(r))
				throw new GException(23200705, 23120140, ixsZup);
			return r;
		}

		/// <summary>Dokument nebo spis s obsahem spisu (i vnořených spisů).</summary>
		protected static List<DataRow> SObsahem(DataRow e)
		{
			List<DataRow> list = new List<DataRow> { e };
			for (int i = 0; i < list.Count; i++)
				list.AddRange(Rows("wflspid", "ixp_spis", list[i]["ixp"]).Where(r => !list.Contains(r)));
			return list;
		}

		/// <summary>Dokumenty a spisy vložené do balíku i s obsahem spisů.</summary>
		protected static List<DataRow> ObsahBaliku(DataRow zup)
		{
			return Rows("spivzup", "ixs_zup", zup["ixs_zup"]).Select(v => Find("wflspid", "ixp", v["ixp"])).Where(r => r != null).SelectMany(SObsahem).Distinct().ToList();
		}

		/// <summary>Lze převzít do spisovny spi: evidovaný dokument nebo spis, který není ve spisu, je mimo spisovnu nebo předaný či přidělený této spisovně.</summary>
		protected static bool LzePrevzit(DataRow e, string spi)
		{
			short s = Stav(e);
			return Stav(e, "priz_neevid") == 0 && Prazdne(e["ixp_spis"])
				&& (s == Jinde || ((s == Predano || s == Pridelen) && (Prazdne(e["ixs_spi"]) || Eq(e, "ixs_spi", spi))));
		}

		/// <summary>Je ve spisovně spi (převzato nebo uloženo).</summary>
		protected static bool VeSpisovne(DataRow r, string spi, string spiColumn = "ixs_spi")
		{
			return Stav(r) == Ulozeno && Eq(r, spiColumn, spi);
		}

		/// <summary>Vloží dokument nebo spis do balíku (z jiného balíku jej vyjme); spis i s obsahem dostane umístění balíku.</summary>
		protected static void DoBaliku(DataRow e, DataRow zup)
		{
			ZBaliku(e);
			int poradi = Rows("spivzup", "ixs_zup", zup["ixs_zup"]).Select(r => r["poradi"] is DBNull ? 0 : (int)r["poradi"]).DefaultIfEmpty(0).Max() + 1;
			Db.Insert("spivzup", "ixs_zup", zup["ixs_zup"], "ixp", e["ixp"], "poradi", poradi, "priz_neevid", e["priz_neevid"]);
			GSpiDatabase.Set(e, "ixs_zup", zup["ixs_zup"]);
			Umistit(SObsahem(e), zup["ixs_ulm"], zup["umisteni"], zup["police"], zup["paprsek"]);
		}

		protected static void ZBaliku(DataRow e)
		{
			foreach (DataRow v in Rows("spivzup", "ixp", e["ixp"]).ToList())
				v.Table.Rows.Remove(v);
			GSpiDatabase.Set(e, "ixs_zup", null);
		}

		/// <summary>Nastaví řádkům uložné místo a údaje o umístění.</summary>
		protected static void Umistit(IEnumerable<DataRow> rows, object ixsUlm, object umisteni, object police, object paprsek)
		{
			foreach (DataRow r in rows)
				GSpiDatabase.Set(r, "ixs_ulm", ixsUlm, "umisteni", umisteni, "police", police, "paprsek", paprsek);
		}

		/// <summary>Nastaví dokumentům a spisům stav uložení, spisovnu a vlastníka (útvar podle funkce, není-li zadán).</summary>
		protected static void Vlastnik(IEnumerable<DataRow> rows, short stavSul, object ixsSpi, object ixsSu, object ixsFun)
		{
			if (Prazdne(ixsSu) && !Prazdne(ixsFun))
				ixsSu = Find("ginsfun", "ixs_fun", V(ixsFun))?["ixs_su"];
			foreach (DataRow r in rows)
				GSpiDatabase.Set(r, "stav_sul", stavSul, "ixs_spi", ixsSpi, "ixs_su", ixsSu, "ixs_fun", ixsFun, "dat_zmena", DateTime.Now);
		}

		/// <summary>Balíky ze spisovny do spisovny ixsSpi: předání čeká na převzetí; převzetí přesune balík i s obsahem.
		/// S kontrolou uložného místa balík přijde o uložné místo, které nepatří spisovně ixsSpi.</summary>
		protected void BalikyMeziSpisovnami(GString[] pids, GString ixsSpi, GString ixsFun, bool kontrolovatUlozMisto, bool prevzit)
		{
			if (Prazdne(ixsSpi))
				throw new GArgumentNullException(23200706, "ixsSpi");
			Povinne(ixsFun);
			string spi = Spi;
			List<DataRow> baliky = (pids ?? new GString[0]).Select(p => prevzit
				? Balik(p, z => Stav(z) == Predano && Eq(z, "ixs_spi_do", ixsSpi))
				: Balik(p, z => VeSpisovne(z, spi, "ixs_spi_akt") && !Eq(z, "ixs_spi_akt", ixsSpi) && Stav(z, "priz_vyp") == 0)).ToList();
			foreach (DataRow zup in baliky)
			{
				List<DataRow> obsah = ObsahBaliku(zup);
				if (kontrolovatUlozMisto && !Prazdne(zup["ixs_ulm"]) && !Rows("spisulm", "ixs_ulm", zup["ixs_ulm"]).Any(u => Eq(u, "ixs_spi", ixsSpi)))
					Umistit(obsah.Append(zup), null, null, null, null);
				if (prevzit)
				{
					GSpiDatabase.Set(zup, "stav_sul", Ulozeno, "ixs_spi_akt", ixsSpi, "ixs_fun_akt", ixsFun, "ixs_spi_do", null, "ixs_fun_do", null, "dat_prij_spi", DateTime.Now, "dat_zmena", DateTime.Now);
					Vlastnik(obsah, Ulozeno, ixsSpi, null, ixsFun);
				}
				else
					GSpiDatabase.Set(zup, "stav_sul", Predano, "ixs_spi_do", ixsSpi, "ixs_fun_do", ixsFun, "dat_zmena", DateTime.Now);
			}
		}

		/// <summary>Změna spisového plánu a znaku dokumentů a spisů (i obsahu spisů).</summary>
		protected static void SpisovyZnak(GString[] pids, ZmenaSpisZnakuStru value)
		{
			if (value == null)
				throw new GArgumentNullException(23200707, "value");
			foreach (DataRow r in (pids ?? new GString[0]).Select(p => Entita(p)).ToList().SelectMany(SObsahem))
				GSpiDatabase.Set(r, "spis_pl", Prazdne(value.SpPlan) ? r["spis_pl"] : V(value.SpPlan), "spis_znak", value.SpZnak, "dat_zmena", DateTime.Now);
		}

		/// <summary>Naplní pracovní seznam balíků uživatele (tabulka spitpre nebo spitzup) a vrátí jej.</summary>
		protected TTable SeznamBaliku<TTable>(string table, IEnumerable<DataRow> baliky) where TTable : DataTable, new()
		{
			List<DataRow> list = baliky.ToList();
			foreach (DataRow r in Rows(table, "ixs_fun_usr", Fun).ToList())
				r.Table.Rows.Remove(r);
			foreach (DataRow r in list)
				Db.Insert(table, "ixs_fun_usr", Fun, "ixs_zup", r["ixs_zup"]);
			return Fill<TTable>(list);
		}

		/// <summary>Aktuální data balíků pracovního seznamu uživatele.</summary>
		protected TTable AktualBaliky<TTable>(string table) where TTable : DataTable, new()
		{
			return Fill<TTable>(Rows(table, "ixs_fun_usr", Fun).Select(r => Find("spizup", "ixs_zup", r["ixs_zup"])).Where(r => r != null));
		}
	}
}
