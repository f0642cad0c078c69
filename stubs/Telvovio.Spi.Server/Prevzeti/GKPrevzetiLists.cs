// Stand-in for the application server: taking documents, files and packages into the active archive (IGKPrevzetiLists).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Převzetí do spisovny: pracovní seznam uživatele (spitspi) plněný ručně (oznar_typ 1) nebo dotazem podle spisového znaku (2) či data (3).</summary>
	public class GKPrevzetiLists : GPrevzetiBase, IGKPrevzetiLists
	{
		public GKPrevzetiLists(GUserProcess userProcess) : base(userProcess) { }

		IEnumerable<DataRow> Seznam() { return Rows("spitspi", "ixs_fun", Fun); }

		/// <summary>Hodnota parametru filtru (operátor se nečte), null když není zadán.</summary>
		static object Par(GFilter<FilSpitspi>[] filters, FilSpitspi field)
		{
			return (filters ?? new GFilter<FilSpitspi>[0]).Where(f => f != null && f.Field == field).SelectMany(f => f.Values).Select(v => V(v.Value)).FirstOrDefault(v => !Prazdne(v));
		}

		static bool Ano(GFilter<FilSpitspi>[] filters, FilSpitspi field) { return Convert.ToInt16(Par(filters, field) ?? 0) == 1; }

		/// <summary>Dokument nebo spis vyhovuje filtrům: předávající útvar a funkce, vlastní, typ, spisový plán a znak (i podřízené), datum změny od - do (celé dny).</summary>
		bool Vyhovuje(DataRow e, GFilter<FilSpitspi>[] f)
		{
			object su = Par(f, FilSpitspi.IxsSuPredavajici), fun = Par(f, FilSpitspi.IxsFunPredavajici), typ = Par(f, FilSpitspi.IxsTyp),
				pl = Par(f, FilSpitspi.SpPlan), znak = Par(f, FilSpitspi.SpZnak), od = Par(f, FilSpitspi.DatumAktualizaceOd), @do = Par(f, FilSpitspi.DatumAktualizaceDo);
			string z = (e["spis_znak"] as string ?? string.Empty).Trim();
			return (su == null || Eq(e, "ixs_su", su)) && (fun == null || Eq(e, "ixs_fun", fun)) && (!Ano(f, FilSpitspi.Vlastni) || Eq(e, "ixs_fun", Fun))
				&& (typ == null || Eq(e, "ixs_typ", typ)) && (pl == null || Eq(e, "spis_pl", pl))
				&& (znak == null || Eq(e, "spis_znak", znak) || (Ano(f, FilSpitspi.PodrizeneSpZnaky) && z.StartsWith(znak.ToString().Trim() + ".")))
				&& (od == null || (e["dat_zmena"] is DateTime d1 && d1 >= ((DateTime)od).Date))
				&& (@do == null || (e["dat_zmena"] is DateTime d2 && d2 < ((DateTime)@do).Date.AddDays(1)));
		}

		/// <summary>Seznam k převzetí; s plněním se pro oznar_typ 2 a 3 nahradí řádky dotazu uživatele, ruční seznam (1) plní AddDoSeznamuDokumentCiSpis.
		/// Nad limitem (parametr spi_limit_prevzeti, jinak 1000) vrací jen prvních limit řádků.</summary>
		public DokSpisListDataSet.SeznamDataTable SeznamDokumentuASpisu(bool plnitTempTable, out bool nadLimitem, params GFilter<FilSpitspi>[] filters)
		{
			string spi = Spi;
			short typ = Convert.ToInt16(Par(filters, FilSpitspi.OznarTyp) ?? 0);
			if (plnitTempTable && typ != 1)
			{
				Smaz(Seznam().Where(r => Short(r, "oznar_typ") != 1));
				foreach (DataRow e in Rows("wflspid").Where(e => LzePrevzit(e, spi) && Vyhovuje(e, filters)).ToList())
					Db.Insert("spitspi", "ixs_fun", Fun, "ixp", e["ixp"], "priz_spis", e["priz_spis"], "oznar_typ", typ);
			}
			object umisteni = Par(filters, FilSpitspi.FilIxsUmisteni);
			List<DataRow> list = Seznam().Where(r => (typ == 0 || Short(r, "oznar_typ") == typ) && (umisteni == null || Eq(r, "ixs_umisteni", umisteni)))
				.Select(r => Find("wflspid", "ixp", r["ixp"])).Where(e => e != null && LzePrevzit(e, spi) && Vyhovuje(e, filters)).Distinct().ToList();
			int limit = Param("spi_limit_prevzeti", 1000);
			nadLimitem = list.Count > limit;
			return Fill<DokSpisListDataSet.SeznamDataTable>(list.Take(limit));
		}

		public GSpitspiDataSet.SeznamDataTable GetAktualSpitspiData() { return Fill<GSpitspiDataSet.SeznamDataTable>(Seznam()); }

		public DokSpisListDataSet.SeznamDataTable GetAktualDokSpisSpitspiData()
		{
			return Fill<DokSpisListDataSet.SeznamDataTable>(Seznam().Select(r => Find("wflspid", "ixp", r["ixp"])).Where(e => e != null).Distinct());
		}

		/// <summary>Přidá do ručního seznamu dokument nebo spis Ixp, který lze převzít a patří předávajícímu útvaru (filtr IxsZup);
		/// Smazat = 1 seznam nejdříve vyprázdní, FilIxsUmisteni = umístění řádku.</summary>
		public void AddDoSeznamuDokumentCiSpis(params GFilter<FilSpitspi>[] filters)
		{
			string spi = Spi;
			if (Ano(filters, FilSpitspi.Smazat))
				Smaz(Seznam().Where(r => Short(r, "oznar_typ") == 1));
			object ixp = Par(filters, FilSpitspi.Ixp), su = Par(filters, FilSpitspi.IxsZup);
			if (ixp == null)
				return;
			DataRow e = Entita(GDbType.From<GString>(ixp), r => LzePrevzit(r, spi) && (su == null || Eq(r, "ixs_su", su)));
			if (!Seznam().Any(r => Eq(r, "ixp", e["ixp"]) && Short(r, "oznar_typ") == 1))
				Db.Insert("spitspi", "ixs_fun", Fun, "ixp", e["ixp"], "priz_spis", e["priz_spis"], "oznar_typ", 1, "ixs_umisteni", Par(filters, FilSpitspi.FilIxsUmisteni));
		}

		/// <summary>Balík připravený k převzetí do spisovny spi (ne předaný z jiné spisovny).</summary>
		static bool Pripraven(DataRow z, string spi)
		{
			short s = Short(z);
			return (s == KPredani || s == Predano || s == Vyrizeno || s == Pridelen) && !ZeSpisovny(z, spi)
				&& (Eq(z, "ixs_spi_do", spi) || (Prazdne(z["ixs_spi_do"]) && (Prazdne(z["ixs_spi_akt"]) || Eq(z, "ixs_spi_akt", spi))));
		}

		/// <summary>Balík předaný z jiné spisovny spisovně spi.</summary>
		static bool ZeSpisovny(DataRow z, string spi)
		{
			return Short(z) == Predano && Eq(z, "ixs_spi_do", spi) && !Prazdne(z["ixs_spi_akt"]) && !Eq(z, "ixs_spi_akt", spi);
		}

		public GBalikListDataSet.SeznamDataTable SeznamPripravenychBaliku(params GFilter<FilSpiszup>[] filters)
		{
			string spi = Spi;
			return Fill<GBalikListDataSet.SeznamDataTable>(Where(Rows("spizup").Where(z => Pripraven(z, spi)), filters, GPrepocetRokuSkartaceLists.Sloupec));
		}

		public GSpitpreDataSet.SeznamDataTable SeznamZeSpisovny(params GFilter<FilSpitpre>[] filters)
		{
			string spi = Spi;
			return SeznamBaliku<GSpitpreDataSet.SeznamDataTable>("spitpre", Where(Rows("spizup").Where(z => ZeSpisovny(z, spi)), filters));
		}

		/// <summary>Převezme dokumenty a spisy (i obsah spisů): uloženo v aktivní spisovně, vlastník ixsSu/ixsFun, umístění ixsUmisteni,
		/// podle typu převzetí do balíku ixsBaliku nebo do nového balíku (jeho ixs vrací); zmizí z pracovních seznamů.</summary>
		public void PrevzitDokumentyASpisyDoSpisovny(GString[] pids, GString ixsSu, GString ixsFun, ref GString ixsBaliku, GString ixsUmisteni, TypPrevzetiDoSpisovny typPrevzeti, bool uzavrit)
		{
			if (pids == null || pids.Length == 0)
				throw new GException(23200710, 23120187);
			Povinne(ixsFun);
			string spi = Spi;
			List<DataRow> entity = pids.Select(p => Entita(p, e => LzePrevzit(e, spi))).Distinct().ToList();
			DataRow zup = null;
			if (typPrevzeti == TypPrevzetiDoSpisovny.DoBaliku)
				zup = Balik(ixsBaliku, z => VeSpisovne(z, spi, "ixs_spi_akt"));
			else if (typPrevzeti == TypPrevzetiDoSpisovny.DoNovehoBaliku)
			{
				DataRow e = entity[0];
				ixsBaliku = Db.NewId("ZUP");
				zup = Db.Insert("spizup", "ixs_zup", ixsBaliku, "nazev", e["vec"], "ixs_spi_akt", spi, "ixs_fun_akt", ixsFun, "ixs_ulm", ixsUmisteni, "stav_sul", Ulozeno,
					"priz_vyp", 0, "priz_skn", 0, "dat_vzniku", Now, "dat_prij_spi", Now, "dat_zmena", Now);
				GDetailBalikuServer.Profil(zup, e);
			}
			foreach (DataRow e in entity)
			{
				List<DataRow> rows = SObsahem(e);
				Vlastnik(rows, Ulozeno, spi, ixsSu, ixsFun);
				foreach (DataRow r in rows)
				{
					if (!Prazdne(ixsUmisteni))
						GSpiDatabase.Set(r, "ixs_ulm", ixsUmisteni);
					if (uzavrit)
						GSpiDatabase.Set(r, "s_uzav", 1);
				}
				if (zup != null)
					DoBaliku(e, zup);
				Smaz(Rows("spitspi", "ixp", e["ixp"]));
			}
		}

		/// <summary>Převezme připravený balík i s obsahem do aktivní spisovny.</summary>
		public void PrevzitBalikDoSpisovny(GString ixsSu, GString ixsFun, GString ixsBaliku, bool uzavrit)
		{
			Povinne(ixsFun);
			string spi = Spi;
			DataRow zup = Balik(ixsBaliku, z => Pripraven(z, spi));
			List<DataRow> obsah = ObsahBaliku(zup);
			Prevzit(zup, obsah, spi, ixsSu, ixsFun);
			if (uzavrit)
				obsah.ForEach(r => GSpiDatabase.Set(r, "s_uzav", 1));
		}

		public void PrevzitBalikyZeSpisovnyDoSpisovny(GString[] pids, GString ixsSpi, GString ixsFun, bool kontrolovatUlozMisto)
		{
			BalikyMeziSpisovnami(pids, ixsSpi, ixsFun, kontrolovatUlozMisto, true);
		}

		/// <summary>Vyřízen (uzavřen): příznak, jinak stav písemnosti od prahu (20, 30) mimo písemnosti spisové služby (typ_ag 0, 20, 190 se s_ssl 1).</summary>
		static bool Hotovo(DataRow r, string priznak, short prah)
		{
			return Short(r, priznak) == 1 || (!(new short[] { 0, 20, 190 }.Contains(Short(r, "typ_ag")) && Short(r, "s_ssl") == 1) && Short(r, "stav_pis") >= prah);
		}

		/// <summary>Kontrola pracovního seznamu uživatele: chyba, když je prázdný, něco z něj nelze převzít (od jiného předávajícího) nebo umístění nepatří spisovně;
		/// varování s nevyřízenými a neuzavřenými dokumenty a spisy.</summary>
		public GResultInfo KontrolaPredPrevzetimEntitDoSpisovny(GKontrolaPredPrevzetimFilterDto filter)
		{
			if (filter == null)
				throw new GArgumentNullException(23200711, "filter");
			string spi = Spi;
			StringBuilder chyby = new StringBuilder(), varovani = new StringBuilder();
			List<object> seznam = Seznam().Select(r => r["ixp"]).Distinct().ToList();
			if (seznam.Count == 0)
				chyby.AppendLine(GResources.GetResourceText(23120187));
			if (!Prazdne(filter.IxsUmisteni) && !Rows("spisulm", "ixs_ulm", filter.IxsUmisteni).Any(u => Eq(u, "ixs_spi", spi)))
				chyby.AppendLine(GResources.GetResourceText(23120140, filter.IxsUmisteni));
			foreach (object ixp in seznam)
			{
				DataRow e = Find("wflspid", "ixp", ixp);
				if (e == null || !LzePrevzit(e, spi) || (!Prazdne(filter.IxsSuPredavajici) && !Eq(e, "ixs_su", filter.IxsSuPredavajici))
					|| (!Prazdne(filter.IxsFunPredavajici) && !Eq(e, "ixs_fun", filter.IxsFunPredavajici)))
				{
					chyby.AppendLine(GResources.GetResourceText(23120140, ixp));
					continue;
				}
				foreach (DataRow r in SObsahem(e))
				{
					string nazev = GResources.GetResourceText(Short(r, "priz_spis") == 1 ? 23120081 : 23120082) + " " + r["ixp"] + " ";
					if (!Hotovo(r, "s_vyriz", 20))
						varovani.AppendLine(nazev + GResources.GetResourceText(23120159));
					if (!Hotovo(r, "s_uzav", 30))
						varovani.AppendLine(nazev + GResources.GetResourceText(23120160));
				}
			}
			return new GResultInfo
			{
				Vysledek = chyby.Length > 0 ? TypVysledkuOperace.Error : varovani.Length > 0 ? TypVysledkuOperace.Warning : TypVysledkuOperace.Success,
				ErrorText = chyby.ToString().TrimEnd(),
				Info = varovani.ToString().TrimEnd()
			};
		}

		public GSpitpreDataSet.SeznamDataTable GetAktualSpitpreData() { return AktualBaliky<GSpitpreDataSet.SeznamDataTable>("spitpre"); }

		/// <summary>Odstraní z pracovního seznamu uživatele řádky s daným umístěním.</summary>
		public void SmazatUmisteni(GString ixsUmisteni)
		{
			Smaz(Seznam().Where(r => Eq(r, "ixs_umisteni", ixsUmisteni)));
		}

		public void ZmenitSpisovyZnak(GString[] pids, ZmenaSpisZnakuStru value) { SpisovyZnak(pids, value); }
	}
}
