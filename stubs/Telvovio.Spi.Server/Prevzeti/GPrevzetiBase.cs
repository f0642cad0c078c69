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
		/// <summary>Doplňky dokumentů a spisů; pracovní seznamy uživatele (funkce ixs_fun): převzetí, předání, uložení balíků.</summary>
		static readonly string[] SchemaPrevzeti =
		{
			"wflspid: ixs_typ:s dat_pripoj:dt ixs_su_pre:s ixs_fun_pre:s umisteni:s police:s paprsek:s",
			"spitspi: priz_spis:i2 oznar_typ:i2 ixs_umisteni:s",
			"spitpre: ixs_fun:s ixs_zup:s",
			"spitzup: ixs_fun:s ixs_zup:s",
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
		protected static List<DataRow> SObsahem(DataRow e) { return GDetSslsdcj.Obsah(e["ixp"], true).Prepend(e).ToList(); }

		/// <summary>Dokumenty a spisy vložené do balíku i s obsahem spisů.</summary>
		protected static List<DataRow> ObsahBaliku(DataRow zup) { return GAkceVeSpisovneServer.Obsah(zup).SelectMany(SObsahem).Distinct().ToList(); }

		/// <summary>Lze převzít do spisovny spi: evidovaný dokument nebo spis, který není ve spisu, je mimo spisovnu nebo předaný či přidělený této spisovně.</summary>
		protected static bool LzePrevzit(DataRow e, string spi)
		{
			short s = Short(e);
			return Short(e, "priz_neevid") == 0 && Prazdne(e["ixp_spis"])
				&& (s == Jinde || ((s == Predano || s == Pridelen) && (Prazdne(e["ixs_spi"]) || Eq(e, "ixs_spi", spi))));
		}

		/// <summary>Je ve spisovně spi (převzato nebo uloženo).</summary>
		protected static bool VeSpisovne(DataRow r, string spi, string spiColumn = "ixs_spi")
		{
			return Short(r) == Ulozeno && Eq(r, spiColumn, spi);
		}

		/// <summary>Vloží dokument nebo spis do balíku (z jiného balíku jej vyjme); spis i s obsahem dostane umístění balíku.</summary>
		protected static void DoBaliku(DataRow e, DataRow zup)
		{
			ZBaliku(e);
			GDetailBalikuServer.DoObsahu(zup["ixs_zup"], e);
			Umistit(SObsahem(e), zup["ixs_ulm"], zup["umisteni"], zup["police"], zup["paprsek"]);
		}

		protected static void ZBaliku(DataRow e)
		{
			Smaz(Rows("spivzup", "ixp", e["ixp"]));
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
				Zmen(r, "stav_sul", stavSul, "ixs_spi", ixsSpi, "ixs_su", ixsSu, "ixs_fun", ixsFun);
		}

		/// <summary>Balík i s obsahem převzatý do spisovny spi funkcí ixsFun (obsahu útvar ixsSu, jinak útvar funkce).</summary>
		protected static void Prevzit(DataRow zup, List<DataRow> obsah, object spi, object ixsSu, GString ixsFun)
		{
			Zmen(zup, "stav_sul", Ulozeno, "ixs_spi_akt", spi, "ixs_fun_akt", ixsFun, "ixs_spi_do", null, "ixs_fun_do", null, "dat_prij_spi", Now);
			Vlastnik(obsah, Ulozeno, spi, ixsSu, ixsFun);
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
				? Balik(p, z => Short(z) == Predano && Eq(z, "ixs_spi_do", ixsSpi))
				: Balik(p, z => VeSpisovne(z, spi, "ixs_spi_akt") && !Eq(z, "ixs_spi_akt", ixsSpi) && Short(z, "priz_vyp") == 0)).ToList();
			foreach (DataRow zup in baliky)
			{
				List<DataRow> obsah = ObsahBaliku(zup);
				if (kontrolovatUlozMisto && !Prazdne(zup["ixs_ulm"]) && !Rows("spisulm", "ixs_ulm", zup["ixs_ulm"]).Any(u => Eq(u, "ixs_spi", ixsSpi)))
					Umistit(obsah.Append(zup), null, null, null, null);
				if (prevzit)
					Prevzit(zup, obsah, ixsSpi, null, ixsFun);
				else
					Zmen(zup, "stav_sul", Predano, "ixs_spi_do", ixsSpi, "ixs_fun_do", ixsFun);
			}
		}

		/// <summary>Změna spisového plánu a znaku dokumentů a spisů (i obsahu spisů).</summary>
		protected static void SpisovyZnak(GString[] pids, ZmenaSpisZnakuStru value)
		{
			if (value == null)
				throw new GArgumentNullException(23200707, "value");
			foreach (DataRow r in (pids ?? new GString[0]).Select(p => Entita(p)).ToList().SelectMany(SObsahem))
				Zmen(r, "spis_pl", Prazdne(value.SpPlan) ? r["spis_pl"] : V(value.SpPlan), "spis_znak", value.SpZnak);
		}

		/// <summary>Naplní pracovní seznam balíků uživatele (tabulka spitpre nebo spitzup) a vrátí jej.</summary>
		protected TTable SeznamBaliku<TTable>(string table, IEnumerable<DataRow> baliky) where TTable : DataTable, new()
		{
			List<DataRow> list = baliky.ToList();
			Smaz(Rows(table, "ixs_fun", Fun));
			foreach (DataRow r in list)
				Db.Insert(table, "ixs_fun", Fun, "ixs_zup", r["ixs_zup"]);
			return Fill<TTable>(list);
		}

		/// <summary>Aktuální data balíků pracovního seznamu uživatele.</summary>
		protected TTable AktualBaliky<TTable>(string table) where TTable : DataTable, new()
		{
			return Fill<TTable>(Rows(table, "ixs_fun", Fun).Select(r => Find("spizup", "ixs_zup", r["ixs_zup"])).Where(r => r != null));
		}
	}
}
