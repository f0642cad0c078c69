// Stand-in for the application server: actions in the archive (loans, custody, retention upkeep, temp lists).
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
	/// Akce ve spisovně. Výpůjčka = řádek spisvyl (stav 0 žádost, 1 vypůjčeno, 2 vypůjčeno externímu subjektu, 15 vráceno,
	/// 20 ztraceno; prizvratit 1 = k vrácení). Vypůjčený objekt má priz_vyp 1, obsah vypůjčeného balíku 3, obsah spisu 2,
	/// balík s vypůjčeným dokumentem 2, ztracený z výpůjčky 5. Ztráta ve spisovně: stav_sul 30, nalezení: 20.
	/// </summary>
	public partial class GAkceVeSpisovneServer : GServerObject, IGAkceVeSpisovne
	{
		static readonly string[] SchemaAkce =
		{
			"spisvyl: ixs_vyl:s ixs_obj:s typ_obj:i2 rezim:i2 datum_vypujceni:dt datum_termin:dt dat_vraceni:dt platnost:i2 funkce:s subjekt:s kod_subjektu:s licence:s poradi_v:i4 stav:i2 spisovna:s prizvratit:i2 duvod:s",
			"spizup: rok_spo_uda:i2",
			"wflspid: rok_spo_uda:i2 poz_skar:s vysl_maz:i2",
			"spitspi: ixp:s ixs_zup:s ixs_fun:s smazat:i2", "spitkon: ixp:s ixs_fun:s",
		};

		public GAkceVeSpisovneServer(GUserProcess userProcess) : base(userProcess) { }

		GString IxsFun { get { return UserProcess.SessionInfo.IxsFun; } }

		static GNonFatalException Chyba(int textId, params object[] args) { return new GNonFatalException(textId, textId, args); }

		internal static bool JeBalik(DataRow r) { return r.Table.TableName == "spizup"; }

		internal static GString Id(DataRow r) { return Get<GString>(r, JeBalik(r) ? "ixs_zup" : "ixp"); }

		static DataRow Balik(GString ixsZup) { return Find("spizup", "ixs_zup", ixsZup) ?? throw Chyba(23190601, ixsZup); }

		static DataRow Entita(GString ixp) { return Find("wflspid", "ixp", ixp) ?? throw Chyba(23190601, ixp); }

		/// <summary>Balík, jinak dokument nebo spis (null, když není).</summary>
		internal static DataRow Najdi(object ixs) { return Find("spizup", "ixs_zup", ixs) ?? Find("wflspid", "ixp", ixs); }

		/// <summary>Balík, jinak dokument nebo spis.</summary>
		internal static DataRow Objekt(GString ixs) { return Najdi(ixs) ?? throw Chyba(23190601, ixs); }

		/// <summary>Obsah balíku, resp. dokumenty spisu.</summary>
		internal static List<DataRow> Obsah(DataRow obj)
		{
			return JeBalik(obj) ? Rows("spivzup", "ixs_zup", obj["ixs_zup"]).Select(v => Find("wflspid", "ixp", v["ixp"])).Where(r => r != null).ToList()
				: Rows("wflspid", "ixp_spis", obj["ixp"]).ToList();
		}

		/// <summary>Záznam mezitím změněný jiným uživatelem (jiné datum změny) nelze měnit.</summary>
		static void Zamek(DataRow r, GDateTime datZmena)
		{
			if (datZmena != null && !datZmena.IsNull && !(r["dat_zmena"] is DBNull) && Compare(r["dat_zmena"], datZmena.Value) != 0)
				throw Chyba(23190613, Id(r));
		}

		#region Výpůjčky

		public GString VypujcitZeSpisovny(GVypujceniDto row)
		{
			if (row == null || row.ixs_obj == null || row.ixs_obj.IsNullOrEmpty)
				throw new GArgumentNullException(23190600, "ixs_obj");
			DataRow obj = Objekt(row.ixs_obj);
			KontrolaVypujceni(obj, row.rezim == null || row.rezim.IsNull || row.rezim.Value == 0);
			bool ext = row.ixs_esu != null && !row.ixs_esu.IsNullOrEmpty;
			GString fun = row.ixs_fun != null && !row.ixs_fun.IsNullOrEmpty ? row.ixs_fun : ext ? GString.Null : IxsFun;
			GString su = row.ixs_su != null && !row.ixs_su.IsNullOrEmpty ? row.ixs_su : fun.IsNullOrEmpty ? GString.Null
				: Get<GString>(Find("ginsfun", "ixs_fun", fun), "ixs_su");
			short stav = (short)(ext ? 2 : 1);
			DataRow vyl = Vypujcka(obj, row.rezim, stav, fun, su);
			GSpiDatabase.Set(vyl, "datum_termin", row.dat_vrac, "kod_subjektu", row.ixs_esu, "licence", row.licence, "poradi_v", row.poradi_v, "duvod", row.duvod, "prizvratit", 1);
			Priznak(obj, 1);
			return Get<GString>(vyl, "ixs_vyl");
		}

		/// <summary>Nový řádek výpůjčky objektu.</summary>
		static DataRow Vypujcka(DataRow obj, GInt16 rezim, short stav, GString fun, GString su)
		{
			GString spi = Get<GString>(obj, JeBalik(obj) ? "ixs_spi_akt" : "ixs_spi");
			if (spi.IsNullOrEmpty && !JeBalik(obj))
				spi = Get<GString>(Find("spizup", "ixs_zup", obj["ixs_zup"]), "ixs_spi_akt");
			return Db.Insert("spisvyl", "ixs_vyl", Db.NewId("VYL"), "ixs_obj", Id(obj), "typ_obj", JeBalik(obj) ? 1 : 0, "rezim", rezim, "datum_vypujceni", Now,
				"platnost", stav == 0 ? 1 : stav, "funkce", fun, "subjekt", su, "stav", stav, "spisovna", spi, "prizvratit", 0);
		}

		/// <summary>Výpůjčka; chyba, když není.</summary>
		internal static DataRow Vyl(GString ixsVyl) { return Find("spisvyl", "ixs_vyl", ixsVyl) ?? throw Chyba(23190602, ixsVyl); }

		/// <summary>Výpůjčka, která je k vrácení; jinak chyba.</summary>
		internal static DataRow KVraceni(GString ixsVyl)
		{
			DataRow vyl = Vyl(ixsVyl);
			return Short(vyl, "prizvratit") == 1 ? vyl : throw Chyba(23190603, ixsVyl);
		}

		/// <summary>Vypůjčit lze jen uložené nebo přidělené ve spisovně (zeSpisovny) a nevypůjčené; jinak hlášení pravidla.</summary>
		static void KontrolaVypujceni(DataRow obj, bool zeSpisovny)
		{
			string info = string.Empty;
			if (zeSpisovny && !IGSpiCommon.JeMozneVypujcitEntituZeSpisovny(IGSpiCommon.GetSpicsulByStavSul(Short(obj, "stav_sul")), out info)
				|| !IGSpiCommon.JeMozneVypujcitEntituZeSpisovny(IGSpiCommon.GetSpicvypByPrizVyp(Short(obj, "priz_vyp")), ref info))
				throw new GNonFatalException(info);
		}

		/// <summary>Příznak výpůjčky objektu; při vypůjčení (1) a vrácení (0) i jeho obsahu a balíku, ve kterém leží.</summary>
		static void Priznak(DataRow obj, short prizVyp)
		{
			Zmen(obj, "priz_vyp", prizVyp);
			if (prizVyp > 1)
				return;
			foreach (DataRow r in Obsah(obj))
				GSpiDatabase.Set(r, "priz_vyp", prizVyp == 0 ? 0 : JeBalik(obj) ? 3 : 2);
			DataRow zup = JeBalik(obj) ? null : Find("spizup", "ixs_zup", obj["ixs_zup"]);
			if (zup == null)
				return;
			short p = Short(zup, "priz_vyp");
			if (prizVyp == 1 && p == 0)
				GSpiDatabase.Set(zup, "priz_vyp", 2);
			else if (prizVyp == 0 && p == 2 && !Obsah(zup).Any(r => IGSpiCommon.Vypujceno(Get<GInt16>(r, "priz_vyp"))))
				GSpiDatabase.Set(zup, "priz_vyp", 0);
		}

		public GString PodatZadostOVypujceniZeSpisovny(GEntitaKVypujceniInfoDto model)
		{
			if (model == null || model.ixs_obj == null || model.ixs_obj.IsNullOrEmpty)
				throw new GArgumentNullException(23190600, "ixs_obj");
			DataRow obj = Objekt(model.ixs_obj);
			KontrolaVypujceni(obj, true);
			GString fun = model.ixs_fun != null && !model.ixs_fun.IsNullOrEmpty ? model.ixs_fun : IxsFun;
			return Get<GString>(Vypujcka(obj, new GInt16(0), 0, fun, Get<GString>(Find("ginsfun", "ixs_fun", fun), "ixs_su")), "ixs_vyl");
		}

		public void AkceSVypujckou(GString ixsVyp, TypAkceSVypujckami typAkce, GString duvod)
		{
			DataRow vyl = KVraceni(ixsVyp);
			if (duvod != null && !duvod.IsNullOrEmpty)
				GSpiDatabase.Set(vyl, "duvod", duvod);
			DataRow obj = Objekt(Get<GString>(vyl, "ixs_obj"));
			if (typAkce == TypAkceSVypujckami.Ztratit)
			{
				if (Short(vyl, "stav") == 20)
					throw Chyba(23190604, ixsVyp);
				GSpiDatabase.Set(vyl, "stav", 20);
				Priznak(obj, 5);
			}
			else
			{
				GSpiDatabase.Set(vyl, "stav", 15, "prizvratit", 0, "dat_vraceni", Now);
				Priznak(obj, 0);
			}
		}

		#endregion Výpůjčky

		#region Péče o uložené

		/// <summary>Stav uložení objektu a jeho obsahu.</summary>
		static void Stav(DataRow obj, short stavSul)
		{
			Zmen(obj, "stav_sul", stavSul);
			foreach (DataRow r in Obsah(obj))
				GSpiDatabase.Set(r, "stav_sul", stavSul);
		}

		public void ZtratitZeSpisovny(GString ixs, GInt16 rezim, GDateTime datZmena)
		{
			DataRow obj = rezim == 1 ? Balik(ixs) : Entita(ixs);
			Zamek(obj, datZmena);
			if (IGSpiCommon.Vypujceno(Get<GInt16>(obj, "priz_vyp")) || IGSpiCommon.ZtracenoZeSpisovny(Get<GInt16>(obj, "stav_sul")))
				throw Chyba(23190605, ixs);
			Stav(obj, (short)SpicsulEnum.Ztraceno);
		}

		public void VratitZtracenyZeSpisovny(GString ixs, GInt16 rezim, GDateTime datZmena)
		{
			DataRow obj = rezim == 1 ? Balik(ixs) : Entita(ixs);
			Zamek(obj, datZmena);
			if (!IGSpiCommon.ZtracenoZeSpisovny(Get<GInt16>(obj, "stav_sul")))
				throw Chyba(23190606, ixs);
			Stav(obj, (short)SpicsulEnum.UlozenoVeSpisovne);
		}

		/// <summary>Předaný balík přidělí spisovně ixsSpiDo (stav 17, číslo ve spisovně).</summary>
		public void PridelitBalikSpisovne(GString ixsBaliku, GString ixsSpiDo, GDateTime datZmena)
		{
			DataRow zup = Balik(ixsBaliku);
			Zamek(zup, datZmena);
			if (!Rows("spisspi", "ixs_spi", ixsSpiDo).Any(r => Short(r, "aktivita") == 1))
				throw Chyba(23190609, ixsSpiDo);
			if (IGSpiCommon.GetSpicsulByStavSul(Short(zup, "stav_sul")) != SpicsulEnum.Predano)
				throw Chyba(23190607, ixsBaliku);
			GSpiDatabase.Set(zup, "ixs_spi_do", ixsSpiDo, "ixs_spi_akt", ixsSpiDo);
			Stav(zup, (short)SpicsulEnum.Pridelen);
			Cislo(zup);
			Historie(zup["ixs_zup"], null, SpictyaEnum.Prideleni, "Přidělen spisovně " + ixsSpiDo);
		}

		/// <summary>Číslo balíku v roce ve spisovně ixs_spi_akt (značka zkratka/rok/číslo), nemá-li tam číslo.</summary>
		static void Cislo(DataRow zup) { GDetailBalikuServer.Cislo(Get<GString>(zup, "ixs_zup"), Get<GString>(zup, "ixs_spi_akt")); }

		public void ZrusitPrideleniBalikuSpisovne(GString ixsBaliku, GDateTime datZmena)
		{
			DataRow zup = Balik(ixsBaliku);
			Zamek(zup, datZmena);
			if (Short(zup, "stav_sul") != (short)SpicsulEnum.Pridelen)
				throw Chyba(23190608, ixsBaliku);
			GSpiDatabase.Set(zup, "ixs_spi_akt", null);
			Stav(zup, (short)SpicsulEnum.Predano);
			Historie(zup["ixs_zup"], null, SpictyaEnum.StornoPrideleni, "Zrušeno přidělení spisovně " + zup["ixs_spi_do"]);
		}

		/// <summary>Předat lze balík v přípravě nebo přidělený, předávající funkce (a jejího útvaru), neprázdný a bez vypůjčeného obsahu.</summary>
		public void KontrolaPredPredanim(GString ixsBaliku, GString ixsSUOd, GString ixsFunOd)
		{
			DataRow zup = Balik(ixsBaliku);
			short stav = Short(zup, "stav_sul");
			if (stav != (short)TypStavu.VPriprave && stav != (short)TypStavu.Vyrizeno)
				throw Chyba(23190610, ixsBaliku);
			GString fun = Get<GString>(zup, "ixs_fun_akt");
			if (ixsFunOd != null && !ixsFunOd.IsNullOrEmpty && fun.BaseValueTrimmed != ixsFunOd.BaseValueTrimmed)
				throw Chyba(23190611, ixsBaliku, ixsFunOd);
			if (ixsSUOd != null && !ixsSUOd.IsNullOrEmpty && Get<GString>(Find("ginsfun", "ixs_fun", fun), "ixs_su").BaseValueTrimmed != ixsSUOd.BaseValueTrimmed)
				throw Chyba(23190611, ixsBaliku, ixsSUOd);
			List<DataRow> obsah = Obsah(zup);
			if (obsah.Count == 0)
				throw new GNonFatalException(GResources.GetResourceText(23120180));
			DataRow vyp = obsah.FirstOrDefault(r => IGSpiCommon.Vypujceno(Get<GInt16>(r, "priz_vyp")));
			if (vyp != null)
				throw Chyba(23190612, ixsBaliku, vyp["ixp"]);
		}

		public void ZmenaUloznehoMista(GString ixsBaliku, GUlozeniDto umisteni, GDateTime datZmena)
		{
			if (umisteni == null)
				throw new GArgumentNullException(23190600, "umisteni");
			DataRow zup = Balik(ixsBaliku);
			Zamek(zup, datZmena);
			if (!umisteni.ixs_ulm.IsNullOrEmpty && Find("spisulm", "ixs_ulm", umisteni.ixs_ulm) == null)
				throw Chyba(23190614, umisteni.ixs_ulm);
			Ulozeni(zup, umisteni.ixs_ulm, umisteni.umisteni, umisteni.police, umisteni.paprsek, umisteni.bm_pos, umisteni.bm, umisteni.kubatura, umisteni.vaha);
			Historie(zup["ixs_zup"], null, SpictyaEnum.ZmenaUlozeni, "Uložné místo " + umisteni.ixs_ulm);
		}

		public void VyjmutiZUloznehoMista(GString ixsBaliku, GDateTime datZmena)
		{
			DataRow zup = Balik(ixsBaliku);
			Zamek(zup, datZmena);
			Ulozeni(zup, null, null, null, null, null, null, null, null);
			Historie(zup["ixs_zup"], null, SpictyaEnum.ZmenaUlozeni, "Vyjmut z uložného místa");
		}

		static void Ulozeni(DataRow zup, GString ulm, params GDbType[] v)
		{
			Zmen(zup, "ixs_ulm", ulm, "umisteni", v[0], "police", v[1], "paprsek", v[2], "bm_pos", v[3], "bm", v[4], "kubatura", v[5], "vaha", v[6]);
			foreach (DataRow r in Obsah(zup))
				GSpiDatabase.Set(r, "ixs_ulm", ulm);
		}

		public void PremistitDokSpis(GString ixp, GString ixsZupOld, GString ixsZupNew)
		{
			DataRow v = Rows("spivzup", "ixs_zup", ixsZupOld).FirstOrDefault(r => Compare(r["ixp"], ixp.BaseValueTrimmed) == 0) ?? throw Chyba(23190615, ixp, ixsZupOld);
			DataRow zup = Balik(ixsZupNew);
			GSpiDatabase.Set(v, "ixs_zup", ixsZupNew, "poradi", GDetailBalikuServer.DalsiPoradi(ixsZupNew));
			Zmen(Entita(ixp), "ixs_zup", ixsZupNew, "ixs_ulm", zup["ixs_ulm"]);
		}

		public void OdebratVlastnika(GString ixp, GDateTime datZmena)
		{
			DataRow obj = Objekt(ixp);
			Zamek(obj, datZmena);
			Zmen(obj, JeBalik(obj) ? "ixs_fun_akt" : "ixs_fun", null);
		}

		#endregion Péče o uložené

		#region Skartační údaje

		public void ZmenitSkartacniZnak(GString ixsZup, GString skartZnak, GDateTime datZmena)
		{
			DataRow zup = Balik(ixsZup);
			Zamek(zup, datZmena);
			Zmen(zup, "skar_znak", skartZnak);
		}

		public void PrepoctiVse(GString ixsZup, GString ixsSUVlastnika, out int rokSkartaceNew, out int rokPredaniSpraNew, out string rozsahNew)
		{
			rozsahNew = Prepocet(ixsZup, true, out rokSkartaceNew, out rokPredaniSpraNew);
		}

		public void PrepoctiRokSkartace(GString ixsZup, GString ixsSUVlastnika, out int rokSkartaceNew, out int rokPredaniSpraNew)
		{
			Prepocet(ixsZup, false, out rokSkartaceNew, out rokPredaniSpraNew);
		}

		/// <summary>
		/// Rok skartace balíku = nejvyšší (rok spouštěcí události, jinak rok vzniku či změny) + 1 + skartační lhůta položek obsahu
		/// (prázdný balík: jeho vlastní); obdobně rok předání do správního archivu s lhůtou skar_lhuta_spra balíku. Vrací rozsah let.
		/// </summary>
		static string Prepocet(GString ixsZup, bool vse, out int rokSkartace, out int rokSpra)
		{
			DataRow zup = Balik(ixsZup);
			List<DataRow> zdroj = Obsah(zup);
			if (zdroj.Count == 0)
				zdroj.Add(zup);
			Func<DataRow, int> rok = r => !(r["rok_spo_uda"] is DBNull) ? Short(r, "rok_spo_uda")
				: (r.Table.Columns.Contains("dat_vzniku") && !(r["dat_vzniku"] is DBNull) ? (DateTime)r["dat_vzniku"] : r["dat_zmena"] is DBNull ? Now : (DateTime)r["dat_zmena"]).Year;
			int od = zdroj.Min(rok), @do = zdroj.Max(rok);
			rokSkartace = zdroj.Where(r => !(r["skar_lhuta"] is DBNull)).Select(r => rok(r) + 1 + Short(r, "skar_lhuta")).DefaultIfEmpty().Max();
			rokSpra = zup["skar_lhuta_spra"] is DBNull ? 0 : @do + 1 + Short(zup, "skar_lhuta_spra");
			Zmen(zup, "rok_skartace", rokSkartace == 0 ? null : (object)rokSkartace, "rok_predani_spra", rokSpra == 0 ? null : (object)rokSpra);
			if (vse)
				GSpiDatabase.Set(zup, "rok_od", od, "rok_do", @do);
			return od == @do ? od.ToString() : od + " - " + @do;
		}

		public void DoplnRokSpousteciUdalosti(GString ixs, TypRezimuPraceSeznamu typRezimu, GInt16 rokSpUdal, GDateTime datZmena)
		{
			DataRow obj = typRezimu == TypRezimuPraceSeznamu.SpisovnaBalik ? Balik(ixs) : Entita(ixs);
			Zamek(obj, datZmena);
			Zmen(obj, "rok_spo_uda", rokSpUdal);
		}

		public void OdstranSpousteciUdalosti(GString ixsZup, GDateTime datZmena)
		{
			DataRow zup = Balik(ixsZup);
			Zamek(zup, datZmena);
			Zmen(zup, "rok_spo_uda", null);
		}

		/// <summary>Poznámka ke skartačnímu řízení: u balíku i jeho obsahu, u dokumentu či spisu jen jemu.</summary>
		public void UpdatePoznamkyKeSkartRizeni(GString ixs, TypRezimuPraceSeznamu typEntity, GString poznamka)
		{
			DataRow obj = typEntity == TypRezimuPraceSeznamu.SpisovnaBalik ? Balik(ixs) : Entita(ixs);
			Zmen(obj, "poz_skar", poznamka);
			if (JeBalik(obj))
				foreach (DataRow r in Obsah(obj))
					GSpiDatabase.Set(r, "poz_skar", poznamka);
		}

		/// <summary>Z dávky NDA lze načíst údaje jen k entitě zařazené do skartačního řízení (stav 45).</summary>
		public bool JeEntitaVhodnaKNacteniDatZNDA(GString ixp)
		{
			DataRow r = Find("wflspid", "ixp", ixp);
			return r != null && Short(r, "stav_sul") == (short)SpicsulEnum.NaSkartaci;
		}

		public GString GetIxsIsu(GString ixsSpi)
		{
			return Get<GString>(Find("spisspi", "ixs_spi", ixsSpi), "ixs_isu");
		}

		/// <summary>Čísla (značky) balíkům uloženým ve spisovně, které je ještě nemají: rezim 1 ve všech spisovnách, jinak v aktivní.</summary>
		public void SetZnackuBaliku(GInt16 rezim)
		{
			foreach (DataRow zup in Rows("spizup").Where(r => !(r["ixs_spi_akt"] is DBNull) && (rezim == 1 || Compare(r["ixs_spi_akt"], AktualniSpisovna.Value) == 0)).ToList())
			{
				SpicsulEnum stav = IGSpiCommon.GetSpicsulByStavSul(Short(zup, "stav_sul"));
				if (stav == SpicsulEnum.UlozenoVeSpisovne || stav == SpicsulEnum.Pridelen)
					Cislo(zup);
			}
		}

		#endregion Skartační údaje

		#region Pracovní tabulky a vazby

		public void InsertSsltprd(GString[] pids)
		{
			foreach (GString ixp in (pids ?? new GString[0]).Where(p => p != null && !p.IsNullOrEmpty).Distinct())
				if (!Rows("ssltprd", "ixs_fun", IxsFun).Any(r => Compare(r["ixp"], ixp.BaseValueTrimmed) == 0))
					Db.Insert("ssltprd", "ixp", ixp, "ixs_fun", IxsFun);
		}

		public void InsertSpitspi(GString[] pids)
		{
			foreach (GString ixp in (pids ?? new GString[0]).Where(p => p != null && !p.IsNullOrEmpty).Distinct())
				if (!Rows("spitspi", "ixs_fun", IxsFun).Any(r => Compare(r["ixp"], ixp.BaseValueTrimmed) == 0))
					Db.Insert("spitspi", "ixp", ixp, "ixs_zup", Get<GString>(Find("spivzup", "ixp", ixp), "ixs_zup"), "ixs_fun", IxsFun, "smazat", 0);
		}

		void Vymaz(string table) { Smaz(Rows(table, "ixs_fun", IxsFun)); }

		public void VymazatTempTabulky()
		{
			Vymaz("spitspi");
			Vymaz("ssltprd");
			Vymaz("spitkon");
		}

		public void PromazSpitkon()
		{
			Vymaz("spitkon");
		}

		public void KontrolaVazbyNaSpisovnu()
		{
			if (!GSpisovna.AktualniSpisovny(UserProcess, true).Any())
				throw Chyba(23190616, IxsFun);
		}

		public void KontrolaVazbyFunkcedNaOrj()
		{
			DataRow fun = Find("ginsfun", "ixs_fun", IxsFun);
			if (fun == null || Find("ginsesu", "ixs_su", fun["ixs_su"]) == null)
				throw Chyba(23190617, IxsFun);
		}

		#endregion Pracovní tabulky a vazby
	}
}
