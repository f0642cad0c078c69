// Stand-in for the application server: shredding and delimitation proposals (spisska with entities spisske), work lists (spitska, spitixp), check conflicts (spiskab), NDA batches (spisskr).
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
	/// Skartační řízení. Návrh je řádek spisska (priz_skar 0 navrženo, 1 schváleno, 2 provedeno; skar_znak D = delimitační návrh
	/// pro útvar ixs_esu), jeho entity řádky spisske (pos = rozhodnutí archivu SpicposEnum). Pracovní seznamy funkce uživatele:
	/// spitska (balíky s ixp null, nebo entity; priz_mimskr 1 = mimořádná skartace), spitixp (k delimitaci).
	/// </summary>
	public class GSkartNavrhyLists : GServerObject, IGSkartNavrhyLists
	{
		static readonly string[] SchemaSkartace =
		{
			"spisska: ixs_ska:s ixs_spi:s nazev:s dat_zmena:dt skar_znak:s priz_skar:i2 priz_ske:i2 priz_mimskr:i2 rok_skartace:i2 aktivita:i2 ixs_esu:s zmenu_prov:s typ_dokl:i2 id_skart_riz:s ixb_nda:s ixp_dok_nda:s",
			"spisske: ixs_ska:s ixs_zup:s ixp:s poradi:i4 pos:i2 oznacit:i2 provedeno:i2",
			"spitska: ikc:i8 ixs_fun:s ixs_zup:s ixp:s typ_dokl:i2 priz_mimskr:i2 rezim:i2 poradi:i4",
			"spitixp: ixs_fun:s ixp:s ixs_zup:s oznacit:i2",
			"spiskab: ixs_ska:s ixs_zup:s ixp:s popis:s",
			"spisskr: id_seznamu:s id_archivu:s id_puvodce:s id_skart_riz:s id_prejimky:s dat_vytvoreni:dt ixb_nda_4:s",
			"wflspid: dat_ext_arch:dt",
		};

		const short Ulozeno = (short)SpicsulEnum.UlozenoVeSpisovne;

		public GSkartNavrhyLists(GUserProcess userProcess) : base(userProcess) { }

		string Fun { get { return UserProcess.SessionInfo.IxsFun; } }

		#region Pomocné

		static string S(object v) { return v is DBNull || v == null ? null : v.ToString().Trim(); }

		static bool Shoda(DataRow r, GString id) { return Eq(r, "ixp", id) || Eq(r, "ixs_zup", id); }

		static DataRow Entita(object ixp) { return ixp is DBNull || ixp == null ? null : Find("wflspid", "ixp", ixp); }

		static DataRow Balik(object ixsZup) { return ixsZup is DBNull || ixsZup == null ? null : Find("spizup", "ixs_zup", ixsZup); }

		/// <summary>Balík, ve kterém je entita (obsah balíku spivzup).</summary>
		static string BalikEntity(object ixp) { return S(Rows("spivzup", "ixp", ixp).Select(r => r["ixs_zup"]).FirstOrDefault()); }

		static IEnumerable<string> Obsah(object ixsZup) { return Rows("spivzup", "ixs_zup", ixsZup).Select(r => S(r["ixp"])).Where(p => p != null).ToList(); }

		DataRow Navrh(GString ixsSka)
		{
			return Find("spisska", "ixs_ska", ixsSka?.Value) ?? throw new GNonFatalException("Skartační návrh " + ixsSka + " neexistuje.");
		}

		static List<DataRow> Polozky(DataRow navrh) { return Rows("spisske", "ixs_ska", navrh["ixs_ska"]).ToList(); }

		static bool Aktivni(DataRow navrh) { return navrh != null && Short(navrh, "priz_skar") < 2 && Short(navrh, "aktivita") == 1; }

		/// <summary>Položky aktivních návrhů s entitou nebo balíkem id.</summary>
		static IEnumerable<DataRow> VAktivnichNavrzich(GString id)
		{
			return Rows("spisske").Where(r => Shoda(r, id) && Aktivni(Find("spisska", "ixs_ska", r["ixs_ska"]))).ToList();
		}

		/// <summary>Entita je uložena v aktivní spisovně (sama nebo balíkem).</summary>
		bool VeSpisovne(DataRow entita)
		{
			return entita != null && Short(entita, "stav_sul") == Ulozeno
				&& (Eq(entita, "ixs_spi", AktualniSpisovna) || Balik(BalikEntity(entita["ixp"])) is DataRow b && Eq(b, "ixs_spi_akt", AktualniSpisovna));
		}

		/// <summary>Balík aktivní spisovny uložený a nezařazený do žádného návrhu ani pracovního seznamu.</summary>
		DataRow BalikKZarazeni(GString ixsZup)
		{
			DataRow b = Balik(ixsZup?.Value);
			if (b == null || !Eq(b, "ixs_spi_akt", AktualniSpisovna) || Short(b, "stav_sul") != Ulozeno)
				throw new GNonFatalException("Balík " + ixsZup + " není uložen v aktuální spisovně.");
			if (Short(b, "priz_skn") != 0 || VAktivnichNavrzich(ixsZup).Any() || Rows("spitska", "ixs_zup", ixsZup.Value).Any())
				throw new GNonFatalException("Balík " + ixsZup + " je již ve skartačním řízení nebo v pracovním seznamu.");
			return b;
		}

		/// <summary>Seznam řádků (ixs_zup, ixp) s datem změny entity, po balících (jeden řádek na balík) s datem změny balíku.</summary>
		static GSpitskaDataSet.SeznamDataTable Seznam(IEnumerable<DataRow> rows, bool poBalicich)
		{
			GSpitskaDataSet.SeznamDataTable t = new GSpitskaDataSet.SeznamDataTable();
			HashSet<string> baliky = new HashSet<string>();
			foreach (DataRow r in rows)
			{
				string zup = S(r["ixs_zup"]), ixp = poBalicich ? null : S(r["ixp"]);
				if (poBalicich && !baliky.Add(zup ?? string.Empty))
					continue;
				GSpitskaDataSet.SeznamRow row = (GSpitskaDataSet.SeznamRow)t.NewRow();
				row.ixs_zup = zup;
				row.ixp = ixp;
				row.dat_zmena = Get<GDateTime>(ixp == null ? Balik(zup) : Entita(ixp), "dat_zmena");
				((DataTable)t).Rows.Add(row);
			}
			return t;
		}

		static short Skn(string znak)
		{
			switch (znak)
			{
				case "A": return (short)SpicsknEnum.ZarazenDoAskNAV_A;
				case "S": return (short)SpicsknEnum.ZarazenDoAskNAV_S;
				case "V": case "VA": case "VS": return (short)SpicsknEnum.ZarazenDoAskNAV_V;
				case "X": return (short)SpicsknEnum.ZarazenDoAskNAV_X;
				case "D": return (short)SpicsknEnum.ZarazenDoAskNAV_D;
			}
			return 0;
		}

		/// <summary>Nový návrh aktivní spisovny.</summary>
		DataRow NovyNavrh(string znak, short mimskr, short ske, object typDokl, object ixsEsu)
		{
			string ixs = Db.NewId("SKA");
			return Db.Insert("spisska", "ixs_ska", ixs, "ixs_spi", AktualniSpisovna, "nazev", (znak == "D" ? "Delimitační návrh " : "Skartační návrh ") + ixs.Substring(3).TrimStart('0'),
				"dat_zmena", DateTime.Now, "skar_znak", znak, "priz_skar", 0, "priz_ske", ske, "priz_mimskr", mimskr, "aktivita", 1, "ixs_esu", ixsEsu,
				"zmenu_prov", Fun, "typ_dokl", typDokl);
		}

		/// <summary>Vloží entitu (nebo balík bez obsahu) do návrhu: entita na skartaci/delimitaci, balík se znakem návrhu.</summary>
		static void DoNavrhu(DataRow navrh, string zup, string ixp, object poradi, object oznacit = null)
		{
			string znak = S(navrh["skar_znak"]);
			Db.Insert("spisske", "ixs_ska", navrh["ixs_ska"], "ixs_zup", zup, "ixp", ixp, "poradi", poradi is DBNull || poradi == null ? Polozky(navrh).Count + 1 : poradi,
				"pos", 0, "oznacit", oznacit, "provedeno", 0);
			Zmen(Entita(ixp), "stav_sul", (short)(znak == "D" ? SpicsulEnum.NaDelimitaci : SpicsulEnum.NaSkartaci));
			Zmen(Balik(zup), "stav_sul", znak == "D" ? Ulozeno : (short)SpicsulEnum.NaSkartaci, "priz_skn", Skn(znak));
			short rok = Short(Balik(zup), "rok_skartace");
			if (rok > Short(navrh, "rok_skartace"))
				navrh["rok_skartace"] = rok;
		}

		/// <summary>Vyjme položky z návrhu: entity zpět uložené ve spisovně, balík bez dalších položek v návrzích zpět uložený a nezařazený.</summary>
		static void ZNavrhu(IEnumerable<DataRow> polozky)
		{
			foreach (DataRow r in polozky.ToList())
			{
				object zup = r["ixs_zup"], ixp = r["ixp"];
				Smaz(Rows("spiskab").Where(k => Compare(k["ixs_ska"], r["ixs_ska"]) == 0 && Compare(k["ixp"], ixp) == 0 && Compare(k["ixs_zup"], zup) == 0));
				Smaz(new[] { r });
				Zmen(Entita(ixp), "stav_sul", Ulozeno);
				if (!(zup is DBNull) && !Rows("spisske", "ixs_zup", zup).Any(p => Aktivni(Find("spisska", "ixs_ska", p["ixs_ska"]))))
					Zmen(Balik(zup), "stav_sul", Ulozeno, "priz_skn", 0);
			}
		}

		IEnumerable<DataRow> Spitska { get { return Rows("spitska", "ixs_fun", Fun).ToList(); } }

		#endregion

		#region Příprava a pracovní seznamy

		/// <summary>Balíky aktivní spisovny k zařazení do skartačního řízení (uložené, s rokem skartace, mimo návrhy a pracovní seznam).</summary>
		IEnumerable<DataRow> BalikyKZarazeni(GString[] ixsUlozMist)
		{
			return Rows("spizup", "ixs_spi_akt", AktualniSpisovna).Where(b => Short(b, "stav_sul") == Ulozeno && Short(b, "priz_skn") == 0 && !(b["rok_skartace"] is DBNull)
				&& !Rows("spitska", "ixs_zup", b["ixs_zup"]).Any()
				&& (ixsUlozMist == null || ixsUlozMist.Length == 0 || ixsUlozMist.Any(u => Eq(b, "ixs_ulm", u))));
		}

		/// <summary>Balíky k zařazení podle filtrů a formy (s_fyz, s_ele: typFormyDok a volby forem; balík bez formy vždy).</summary>
		public GSpitskaDataSet.SeznamDataTable SeznamPripravaSkartNavrhu(TypZobrazeniSeznamuSpi typSeznamu, GString[] ixsUlozMist, TypFormyDokumentu typFormyDok,
			bool fyzicky, bool hybridniFyzicky, bool hybridniElektronicky, bool elektronicky, params GFilter<FilSpitska>[] filters)
		{
			List<DataRow> baliky = Where(BalikyKZarazeni(ixsUlozMist), filters).Where(b =>
			{
				TypFormyDokumentu f = IGWflCommon.GetTypFormyBaliku(Short(b, "s_fyz"), Short(b, "s_ele"));
				return (typFormyDok == TypFormyDokumentu.Null || f == typFormyDok) && (f == TypFormyDokumentu.Null || (f == TypFormyDokumentu.Fyzicky ? fyzicky
					: f == TypFormyDokumentu.Elektronicky ? elektronicky : hybridniFyzicky || hybridniElektronicky));
			}).ToList();
			return typSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik ? Seznam(baliky, true) : Seznam(ObsahRadky(baliky), false);
		}

		/// <summary>Řádky (ixs_zup, ixp) obsahu balíků.</summary>
		static IEnumerable<DataRow> ObsahRadky(IEnumerable<DataRow> baliky)
		{
			return baliky.SelectMany(b => Rows("spivzup", "ixs_zup", b["ixs_zup"])).Where(r => !(r["ixp"] is DBNull)).ToList();
		}

		public GSpitskaDataSet.SeznamDataTable SeznamPripravaSkartNavrhuEntit(GPripraveSkartRizeniFiltrDto filtrDto)
		{
			short rok = filtrDto?.RokSkartace == null || filtrDto.RokSkartace.IsNull ? (short)DateTime.Now.Year : filtrDto.RokSkartace.Value;
			IEnumerable<DataRow> baliky = BalikyKZarazeni(null).Where(b => Short(b, "rok_skartace") <= rok && (filtrDto == null || !filtrDto.Vlastni || Eq(b, "ixs_fun_akt", Fun)));
			return Seznam(ObsahRadky(baliky).Where(r => VeSpisovne(Entita(r["ixp"])) && !Rows("spitska", "ixp", r["ixp"]).Any()), false);
		}

		public GSpitskaDataSet.SeznamDataTable GetAktualSpitskaData(TypSkartacnihoDokladu typ, TypZobrazeniSeznamuSpi typSeznamu, GString[] ixsUlozMist)
		{
			bool poBalicich = typSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik;
			return Seznam(Spitska.Where(r => Short(r, "priz_mimskr") == 0 && Short(r, "typ_dokl") == (short)typ && (r["ixp"] is DBNull) == poBalicich
				&& (ixsUlozMist == null || ixsUlozMist.Length == 0 || ixsUlozMist.Any(u => Eq(Balik(r["ixs_zup"]), "ixs_ulm", u)))), false);
		}

		/// <summary>Entity pracovního seznamu; ikc = řádek seznamu, pozastavene = jen vypůjčené (skartace pozastavena).</summary>
		public GSpitskaDataSet.SeznamDataTable GetAktualSpitskeData(TypSkartacnihoDokladu typ, GInt64 ikc, GString[] ixsUlozMist, bool pozastavene)
		{
			return Seznam(Spitska.Where(r => !(r["ixp"] is DBNull) && Short(r, "typ_dokl") == (short)typ && (ikc == null || ikc.IsNull || Convert.ToInt64(r["ikc"]) == ikc.Value)
				&& (!pozastavene || Short(Entita(r["ixp"]), "priz_vyp") != 0)
				&& (ixsUlozMist == null || ixsUlozMist.Length == 0 || ixsUlozMist.Any(u => Eq(Balik(r["ixs_zup"]), "ixs_ulm", u)))), false);
		}

		void DoSpitska(object zup, object ixp, TypSkartacnihoDokladu typ, short mimskr, object rezim)
		{
			long ikc = Rows("spitska").Select(r => Convert.ToInt64(r["ikc"])).DefaultIfEmpty(0).Max() + 1;
			Db.Insert("spitska", "ikc", ikc, "ixs_fun", Fun, "ixs_zup", zup, "ixp", ixp, "typ_dokl", (short)typ, "priz_mimskr", mimskr, "rezim", rezim);
		}

		public GSpitskaDataSet.SeznamDataTable AddBalikDoSkartNavrhu(GString ixsZup, GSkartRizeniFiltrBaseDto filtr)
		{
			BalikKZarazeni(ixsZup);
			if (filtr.TypZobrazeniSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik)
				DoSpitska(ixsZup, null, filtr.TypSkartDokladu, 0, null);
			else
				foreach (string ixp in Obsah(ixsZup.Value))
					DoSpitska(ixsZup, ixp, filtr.TypSkartDokladu, 0, null);
			return GetAktualSpitskaData(filtr.TypSkartDokladu, filtr.TypZobrazeniSeznamu, null);
		}

		public GSpitskaDataSet.SeznamDataTable SeznamPripravaNavrhuMimoradSkart(params GFilter<FilSpitska>[] filters)
		{
			List<DataRow> rows = Spitska.Where(r => Short(r, "priz_mimskr") == 1).ToList();
			HashSet<string> baliky = new HashSet<string>(Where(rows.Select(r => Balik(r["ixs_zup"])).Where(b => b != null), filters).Select(b => S(b["ixs_zup"])));
			return Seznam(rows.Where(r => baliky.Contains(S(r["ixs_zup"]))), false);
		}

		public void AddDoSeznamuProMimoradSkart(GString ixsBaliku, GInt16 rezim)
		{
			BalikKZarazeni(ixsBaliku);
			DoSpitska(ixsBaliku, null, TypSkartacnihoDokladu.Fyzicky, 1, rezim);
		}

		public void SmazZaznamZeSpitska(GString ixsBaliku) { Smaz(Spitska.Where(r => Eq(r, "ixs_zup", ixsBaliku))); }

		public void SmazZaznamZeSpitske(GString ixp) { Smaz(Spitska.Where(r => Eq(r, "ixp", ixp))); }

		public void SetPoradoveCislo(Dictionary<GString, GInt32> poradi)
		{
			foreach (KeyValuePair<GString, GInt32> p in poradi)
				foreach (DataRow r in Spitska.Concat(VAktivnichNavrzich(p.Key)).Where(r => Shoda(r, p.Key)))
					GSpiDatabase.Set(r, "poradi", p.Value);
		}

		#endregion

		#region Návrh a jeho akce

		/// <summary>Přesune položky IDs pracovního seznamu do návrhu (nového, není-li IxsSka); znak a mimořádnost návrhu dává akce.</summary>
		public GString Akce(GSkartRizeniAkceInputDto input)
		{
			List<DataRow> rows = Spitska.Where(r => (input.IDs ?? new GString[0]).Any(id => Shoda(r, id))).ToList();
			if (rows.Count == 0)
				throw new GNonFatalException("Vybrané položky nejsou v pracovním seznamu.");
			string znak = null;
			short mimskr = Short(rows[0], "priz_mimskr");
			switch (input.TypAkce)
			{
				case TypAkceSkartacnihoRizeni.NavrhA: znak = "A"; break;
				case TypAkceSkartacnihoRizeni.NavrhS: znak = "S"; break;
				case TypAkceSkartacnihoRizeni.NavrhV: znak = "V"; break;
				case TypAkceSkartacnihoRizeni.NavrhVA: znak = "VA"; break;
				case TypAkceSkartacnihoRizeni.NavrhVS: znak = "VS"; break;
				case TypAkceSkartacnihoRizeni.MimoradnyNavrhA: znak = "A"; mimskr = 1; break;
				case TypAkceSkartacnihoRizeni.MimoradnyNavrhS: znak = "S"; mimskr = 1; break;
				case TypAkceSkartacnihoRizeni.TssNavrh: znak = "TSS"; break;
				case TypAkceSkartacnihoRizeni.NahratDelimitacniNavrh: znak = "D"; break;
				default: znak = S(Balik(rows[0]["ixs_zup"])?["skar_znak"] ?? DBNull.Value); break;
			}
			DataRow navrh = input.IxsSka == null || input.IxsSka.IsNullOrEmpty
				? NovyNavrh(znak, mimskr, (short)(rows.Any(r => !(r["ixp"] is DBNull)) ? 1 : 0), rows[0]["typ_dokl"], null) : Navrh(input.IxsSka);
			if (!Aktivni(navrh))
				throw new GNonFatalException("Do návrhu " + input.IxsSka + " již nelze přidávat.");
			foreach (DataRow r in rows.OrderBy(r => r["poradi"] is DBNull ? int.MaxValue : (int)r["poradi"]))
			{
				string zup = S(r["ixs_zup"]), ixp = S(r["ixp"]);
				foreach (string e in ixp != null ? new[] { ixp } : Obsah(zup).DefaultIfEmpty(null))
					DoNavrhu(navrh, zup, e, r["poradi"]);
			}
			Smaz(rows);
			return Get<GString>(navrh, "ixs_ska");
		}

		public GString GetIxsSka(GString ixs, bool isBalik, out GString ixsSpi, out GInt16 prizSke)
		{
			DataRow navrh = VAktivnichNavrzich(ixs).Where(r => Eq(r, isBalik ? "ixs_zup" : "ixp", ixs)).Select(r => Find("spisska", "ixs_ska", r["ixs_ska"])).FirstOrDefault();
			ixsSpi = Get<GString>(navrh, "ixs_spi");
			prizSke = Get<GInt16>(navrh, "priz_ske");
			return Get<GString>(navrh, "ixs_ska");
		}

		/// <summary>Obsah návrhu: řádky entit, s datem změny entity po entitách (filtr nebo návrh po entitách), jinak s datem změny balíku.</summary>
		public GSpitskaDataSet.SeznamDataTable SkartacniRizeni(GSkartRizeniFiltrDto filtr)
		{
			DataRow navrh = Navrh(filtr.IxsSka);
			GSpitskaDataSet.SeznamDataTable t = Seznam(Polozky(navrh).OrderBy(r => r["poradi"] is DBNull ? 0 : (int)r["poradi"]), false);
			if (filtr.TypZobrazeniSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik && Short(navrh, "priz_ske") == 0)
				foreach (GSpitskaDataSet.SeznamRow r in t)
					r.dat_zmena = Get<GDateTime>(Balik(r.ixs_zup.Value), "dat_zmena");
			return t;
		}

		public GSpitskaDataSet.SeznamDataTable ObsahSpisu(GString ixp)
		{
			string zup = BalikEntity(ixp.Value);
			DataTable t = Db["spivzup"].Clone();
			foreach (DataRow d in Rows("wflspid", "ixp_spis", ixp.Value))
				t.Rows.Add(zup, d["ixp"]);
			return Seznam(t.Rows.Cast<DataRow>(), false);
		}

		/// <summary>Kontrola návrhu: konflikty (spiskab) entit neexistujících, vypůjčených a se skartačním znakem A v návrhu S nebo naopak.</summary>
		public void Kontrola(GSkartRizeniKontrolaInputDto filtrDto)
		{
			DataRow navrh = Navrh(filtrDto.IxsSka);
			Smaz(Rows("spiskab", "ixs_ska", navrh["ixs_ska"]));
			string znak = S(navrh["skar_znak"]);
			foreach (DataRow r in Polozky(navrh).Where(r => Short(r, "provedeno") == 0 && !(r["ixp"] is DBNull)))
			{
				DataRow e = Entita(r["ixp"]);
				string ez = e == null ? null : S(e["skar_znak"]);
				string popis = e == null ? "Dokument nebo spis neexistuje."
					: Short(e, "priz_vyp") != 0 ? "Dokument nebo spis je vypůjčen."
					: (znak == "S" && ez == "A") || (znak == "A" && ez == "S") ? "Skartační znak " + ez + " neodpovídá návrhu " + znak + "." : null;
				if (popis != null)
					Db.Insert("spiskab", "ixs_ska", navrh["ixs_ska"], "ixs_zup", r["ixs_zup"], "ixp", r["ixp"], "popis", popis);
			}
		}

		public void VyraditZeSkartNavrhu(GVyrazeniZeSkartRizeniInputDto input)
		{
			DataRow navrh = Navrh(input.IxsSka);
			ZNavrhu(Polozky(navrh).Where(r => Short(r, "provedeno") == 0 && input.IDs.Any(id => Shoda(r, id))));
		}

		/// <summary>Přetřídění: položky z návrhu zpět do pracovního seznamu (k zařazení do jiného návrhu).</summary>
		public void Pretridit(GProvedeniSkartRizeniInputBaseDto input)
		{
			DataRow navrh = Navrh(input.IxsSka);
			List<DataRow> rows = Polozky(navrh).Where(r => Short(r, "provedeno") == 0 && input.IDs.Any(id => Shoda(r, id))).ToList();
			bool poEntitach = Short(navrh, "priz_ske") == 1;
			foreach (var p in rows.Select(r => new { zup = r["ixs_zup"], ixp = poEntitach ? r["ixp"] : null }).Distinct().ToList())
				DoSpitska(p.zup, p.ixp, (TypSkartacnihoDokladu)Short(navrh, "typ_dokl"), Short(navrh, "priz_mimskr"), null);
			ZNavrhu(rows);
		}

		/// <summary>Přeřadí položky do jiného návrhu (nový s atributy původního, není-li zadán); prepocet = přepočet roku skartace obou návrhů.</summary>
		public void Preradit(GString[] pids, GString ixsSka, GString ixsSkaNew, GInt16 rezim, bool prepocet)
		{
			DataRow navrh = Navrh(ixsSka);
			DataRow novy = ixsSkaNew == null || ixsSkaNew.IsNullOrEmpty ? Kopie(navrh) : Navrh(ixsSkaNew);
			Presun(Polozky(navrh).Where(r => pids.Any(id => Shoda(r, id))), navrh, novy);
			if (prepocet)
				foreach (DataRow n in new[] { navrh, novy })
					n["rok_skartace"] = Polozky(n).Select(r => Short(Balik(r["ixs_zup"]), "rok_skartace")).DefaultIfEmpty((short)0).Max();
		}

		DataRow Kopie(DataRow navrh)
		{
			return NovyNavrh(S(navrh["skar_znak"]), Short(navrh, "priz_mimskr"), Short(navrh, "priz_ske"), navrh["typ_dokl"], navrh["ixs_esu"]);
		}

		static void Presun(IEnumerable<DataRow> polozky, DataRow navrh, DataRow novy)
		{
			if (!Aktivni(navrh) || !Aktivni(novy))
				throw new GNonFatalException("Provedený návrh nelze měnit.");
			foreach (DataRow r in polozky.ToList())
			{
				r["ixs_ska"] = novy["ixs_ska"];
				Zmen(Balik(r["ixs_zup"]), "priz_skn", Skn(S(novy["skar_znak"])));
			}
			Zmen(novy);
		}

		/// <summary>Vyjme entitu z návrhu, nebo ji přeřadí do návrhu ixsSkaNew (nového, je-li novyBalik); datZmena = stav entity při načtení.</summary>
		public void VyjmoutNeboPreradit(GString ixp, GString ixsSka, ref GString ixsSkaNew, bool novyBalik, GDateTime datZmena, GInt16 rezim)
		{
			DataRow navrh = Navrh(ixsSka);
			List<DataRow> rows = Polozky(navrh).Where(r => Eq(r, "ixp", ixp)).ToList();
			if (rows.Count == 0)
				throw new GNonFatalException("Dokument nebo spis " + ixp + " není v návrhu " + ixsSka + ".");
			KontrolaZmeny(Entita(ixp.Value), datZmena, ixp);
			if (novyBalik)
				ixsSkaNew = Get<GString>(Kopie(navrh), "ixs_ska");
			if (ixsSkaNew == null || ixsSkaNew.IsNullOrEmpty)
				ZNavrhu(rows);
			else
				Presun(rows, navrh, Navrh(ixsSkaNew));
		}

		static void KontrolaZmeny(DataRow row, GDateTime datZmena, GString ixs)
		{
			if (datZmena != null && !datZmena.IsNull && Compare(row?["dat_zmena"], datZmena.Value) != 0)
				throw new GNonFatalException("Záznam " + ixs + " byl mezitím změněn.");
		}

		/// <summary>Provede návrh (položky IDs, nebo všechny): archiválie archivovány, ostatní skartovány (mimořádně); bez konfliktů kontroly.</summary>
		public void ProvestSkartacniRizeni(GProvedeniSkartRizeniInputBaseDto input)
		{
			DataRow navrh = Navrh(input.IxsSka);
			if (!Aktivni(navrh))
				throw new GNonFatalException("Skartační návrh " + input.IxsSka + " je již proveden.");
			if (Rows("spiskab", "ixs_ska", navrh["ixs_ska"]).Any())
				throw new GNonFatalException("Skartační návrh " + input.IxsSka + " má nevyřešené konflikty kontroly.");
			string znak = S(navrh["skar_znak"]);
			short skart = (short)(Short(navrh, "priz_mimskr") == 1 ? SpicsulEnum.MimorSkartovano : SpicsulEnum.SkartovanoSpisy);
			List<DataRow> rows = Polozky(navrh).Where(r => Short(r, "provedeno") == 0 && (input.IDs == null || input.IDs.Length == 0 || input.IDs.Any(id => Shoda(r, id)))).ToList();
			foreach (DataRow r in rows)
			{
				SpicposEnum pos = (SpicposEnum)Short(r, "pos");
				bool archiv = pos == SpicposEnum.SpicposEnumVybratZaArchivni || pos == SpicposEnum.SpicposEnumPrevzitArchivem
					|| (pos == SpicposEnum.SpicposEnumNull && (znak == "A" || znak == "VA"));
				Zmen(Entita(r["ixp"]), "stav_sul", archiv ? (short)SpicsulEnum.Archivovano : skart);
				r["provedeno"] = (short)(archiv ? 2 : 1);
			}
			foreach (string zup in rows.Select(r => S(r["ixs_zup"])).Where(z => z != null).Distinct().ToList())
			{
				short[] stavy = Obsah(zup).Select(p => Short(Entita(p), "stav_sul")).ToArray();
				if (stavy.All(st => st == (short)SpicsulEnum.Archivovano || st == skart))
					Zmen(Balik(zup), "stav_sul", stavy.Contains((short)SpicsulEnum.Archivovano) ? (short)SpicsulEnum.Archivovano : skart);
				else
					Zmen(Balik(zup), "stav_sul", Ulozeno, "priz_skn", 0);
			}
			if (Polozky(navrh).All(r => Short(r, "provedeno") != 0))
				Zmen(navrh, "priz_skar", (short)SpicskaEnum.Provedeno, "zmenu_prov", Fun);
		}

		public void UpdatePrizSkar(GString ixsSka, SpicskaEnum prizSkar) { Zmen(Navrh(ixsSka), "priz_skar", (short)prizSkar, "zmenu_prov", Fun); }

		public void UpdateNazevSkartNavrhu(GString ixsSka, GString nazev) { Zmen(Navrh(ixsSka), "nazev", nazev, "zmenu_prov", Fun); }

		#endregion

		#region Delimitace

		public GSpitixpDataSet.SeznamDataTable GetAktualSpitixpData() { return Fill<GSpitixpDataSet.SeznamDataTable>(Rows("spitixp", "ixs_fun", Fun)); }

		/// <summary>Do seznamu k delimitaci entity uložené v aktivní spisovně, mimo návrhy a seznam, podle filtrů.</summary>
		public void AddDoSeznamuProDelimitaci(params GFilter<FilSpitspi>[] filters)
		{
			IEnumerable<DataRow> entity = Rows("wflspid").Where(e => VeSpisovne(e) && !Rows("spitixp", "ixp", e["ixp"]).Any() && !VAktivnichNavrzich(Get<GString>(e, "ixp")).Any());
			foreach (DataRow e in Where(entity, filters, f => f == FilSpitspi.IxsZup ? "ixs_zup" : f == FilSpitspi.SpPlan ? "spis_pl" : f == FilSpitspi.SpZnak ? "spis_znak"
				: f == FilSpitspi.IxsSuPredavajici ? "ixs_su" : f == FilSpitspi.IxsFunPredavajici ? "ixs_fun" : f == FilSpitspi.Ixp ? "ixp" : null).ToList())
				Db.Insert("spitixp", "ixs_fun", Fun, "ixp", e["ixp"], "ixs_zup", BalikEntity(e["ixp"]), "oznacit", 0);
		}

		/// <summary>Označí entitu v delimitačním návrhu ixsDelim (přidá ji tam, není-li v něm), bez návrhu v seznamu k delimitaci.</summary>
		public void AddDoDelimitacnihoNavrhu(GString ixp, GString ixsDelim, bool oznacit)
		{
			if (ixsDelim == null || ixsDelim.IsNullOrEmpty)
			{
				foreach (DataRow r in Rows("spitixp", "ixs_fun", Fun).Where(r => Eq(r, "ixp", ixp)))
					r["oznacit"] = (short)(oznacit ? 1 : 0);
				return;
			}
			DataRow navrh = Delim(ixsDelim);
			DataRow row = Polozky(navrh).FirstOrDefault(r => Eq(r, "ixp", ixp));
			if (row != null)
				row["oznacit"] = (short)(oznacit ? 1 : 0);
			else if (VeSpisovne(Entita(ixp.Value)) && !VAktivnichNavrzich(ixp).Any())
				DoNavrhu(navrh, BalikEntity(ixp.Value), ixp.Value, null, (short)(oznacit ? 1 : 0));
			else
				throw new GNonFatalException("Dokument nebo spis " + ixp + " nelze zařadit k delimitaci.");
		}

		DataRow Delim(GString ixsDelim)
		{
			DataRow navrh = Navrh(ixsDelim);
			if (S(navrh["skar_znak"]) != "D" || !Aktivni(navrh))
				throw new GNonFatalException("Návrh " + ixsDelim + " není otevřený delimitační návrh.");
			return navrh;
		}

		public void VyraditZDelimitacnihoNavrhu(GString[] pids, GString ixsDelim)
		{
			ZNavrhu(Polozky(Delim(ixsDelim)).Where(r => pids.Any(p => Eq(r, "ixp", p))));
		}

		/// <summary>Delimitační návrh pro útvar ixsEsu z entit seznamu k delimitaci.</summary>
		public GString PripravDelimitacniNavrh(GString[] pids, GString ixsEsu)
		{
			if (Find("ginsesu", "ixs_su", ixsEsu?.Value) == null)
				throw new GNonFatalException("Útvar " + ixsEsu + " neexistuje.");
			List<DataRow> rows = Rows("spitixp", "ixs_fun", Fun).Where(r => pids.Any(p => Eq(r, "ixp", p))).ToList();
			if (rows.Count == 0)
				throw new GNonFatalException("Vybrané položky nejsou v seznamu k delimitaci.");
			DataRow navrh = NovyNavrh("D", 0, 1, null, ixsEsu);
			foreach (DataRow r in rows)
				DoNavrhu(navrh, S(r["ixs_zup"]), S(r["ixp"]), null, r["oznacit"]);
			Smaz(rows);
			return Get<GString>(navrh, "ixs_ska");
		}

		/// <summary>Delimitace: entity (pids, nebo všechny) předány útvaru návrhu.</summary>
		public void ProvestDelimitaci(GString ixsDelim, GString[] pids)
		{
			DataRow navrh = Delim(ixsDelim);
			foreach (DataRow r in Polozky(navrh).Where(r => Short(r, "provedeno") == 0 && (pids == null || pids.Length == 0 || pids.Any(p => Eq(r, "ixp", p)))))
			{
				Zmen(Entita(r["ixp"]), "stav_sul", (short)SpicsulEnum.Predano, "ixs_su", navrh["ixs_esu"]);
				r["provedeno"] = (short)1;
			}
			if (Polozky(navrh).All(r => Short(r, "provedeno") != 0))
				Zmen(navrh, "priz_skar", (short)SpicskaEnum.Provedeno, "zmenu_prov", Fun);
		}

		/// <summary>Protokol delimitace: provedené entity návrhu (oznacit = jen označené).</summary>
		public GSpitixpDataSet.SeznamDataTable DelimitacniProtokol(GString ixsDel, bool oznacit)
		{
			return Fill<GSpitixpDataSet.SeznamDataTable>(Polozky(Navrh(ixsDel)).Where(r => Short(r, "provedeno") != 0 && (!oznacit || Short(r, "oznacit") == 1)));
		}

		#endregion

		#region Dávky NDA

		public void ZapisInfoODavceZNDA(GSpisskrDto row)
		{
			Db.Insert("spisskr", "id_seznamu", row.id_seznamu, "id_archivu", row.id_archivu, "id_puvodce", row.id_puvodce, "id_skart_riz", row.id_skart_riz,
				"id_prejimky", row.id_prejimky, "dat_vytvoreni", row.dat_vytvoreni, "ixb_nda_4", row.ixb_nda_4);
		}

		public bool IsDavkaZNDAVUlozisti(GSpisskrDto row, TypDavkyZNDA typDavky, out GString ixbNda4)
		{
			DataRow d = Rows("spisskr").FirstOrDefault(r => Eq(r, "id_seznamu", row.id_seznamu) && Eq(r, "id_archivu", row.id_archivu)
				&& S(r[typDavky == TypDavkyZNDA.Prejimka ? "id_prejimky" : "id_skart_riz"]) != null);
			ixbNda4 = Get<GString>(d, "ixb_nda_4");
			return d != null;
		}

		/// <summary>Rozhodnutí archivu (rezim) pro balík nebo entitu návrhu; vybrané za archiválii dostanou znak A, zničené S; rozhodnutý návrh je schválen.</summary>
		public GOpravaSkartRizeniOutputDto OpravaSkartRizeni(GOpravaSkartRizeniImputDto input)
		{
			DataRow navrh = Navrh(input.ixsSka);
			if (!Aktivni(navrh))
				throw new GNonFatalException("Skartační návrh " + input.ixsSka + " je již proveden.");
			List<DataRow> rows = Polozky(navrh).Where(r => Eq(r, input.isBalik ? "ixs_zup" : "ixp", input.ixs)).ToList();
			if (rows.Count == 0)
				throw new GNonFatalException((input.isBalik ? "Balík " : "Dokument nebo spis ") + input.ixs + " není v návrhu " + input.ixsSka + ".");
			KontrolaZmeny(input.isBalik ? Balik(input.ixs.Value) : Entita(input.ixs.Value), input.dat_zmena, input.ixs);
			GOpravaSkartRizeniOutputDto output = new GOpravaSkartRizeniOutputDto();
			if (rows.All(r => Short(r, "pos") == (short)input.rezim))
				output.info = "Rozhodnutí pro " + input.ixs + " již bylo načteno.";
			string znak = input.rezim == SpicposEnum.SpicposEnumVybratZaArchivni ? "A" : input.rezim == SpicposEnum.SpicposEnumZnicit ? "S" : null;
			foreach (DataRow r in rows)
			{
				r["pos"] = (short)input.rezim;
				if (znak != null)
					Zmen(Entita(r["ixp"]), "skar_znak", znak);
			}
			Zmen(navrh, "id_skart_riz", input.idSkartRizeniNDA, "ixb_nda", input.ixbNda, "ixp_dok_nda", input.ixpDokPosouzeniNDA, "zmenu_prov", Fun);
			if (Polozky(navrh).All(r => Short(r, "pos") != 0))
				navrh["priz_skar"] = (short)SpicskaEnum.Schvaleno;
			return output;
		}

		/// <summary>Přejímka archivem: entita (nebo celý balík) schváleného návrhu, nevybraná ke zničení, je archivována s identifikátorem archivu.</summary>
		public void UlozInfoOPrevzetiNDA(GSkartRizeniDleNDAStru stru, GDateTime datumZmeny, GString ixbNda4)
		{
			bool balik = stru.Ixp == null || stru.Ixp.IsNullOrEmpty;
			List<DataRow> rows = VAktivnichNavrzich(balik ? stru.IxsBaliku : stru.Ixp).Where(r => Eq(r, balik ? "ixs_zup" : "ixp", balik ? stru.IxsBaliku : stru.Ixp)).ToList();
			DataRow navrh = rows.Select(r => Find("spisska", "ixs_ska", r["ixs_ska"])).FirstOrDefault();
			if (navrh == null || Short(navrh, "priz_skar") != (short)SpicskaEnum.Schvaleno)
				throw new GNonFatalException("Dokument nebo spis " + (balik ? stru.IxsBaliku : stru.Ixp) + " není ve schváleném skartačním návrhu.");
			if (rows.Any(r => Short(r, "pos") == (short)SpicposEnum.SpicposEnumZnicit))
				throw new GNonFatalException("Dokument nebo spis " + (balik ? stru.IxsBaliku : stru.Ixp) + " nebyl vybrán za archiválii.");
			foreach (DataRow r in rows)
			{
				Zmen(Entita(r["ixp"]), "stav_sul", (short)SpicsulEnum.Archivovano, "id_ext_arch", stru.IdentifikatorDA, "dat_ext_arch", stru.DatExtArch);
				if (datumZmeny != null && !datumZmeny.IsNull)
					Entita(r["ixp"])?.SetField("dat_zmena", datumZmeny.Value);
				GSpiDatabase.Set(r, "pos", (short)SpicposEnum.SpicposEnumPrevzitArchivem, "provedeno", 2);
			}
			Zmen(navrh, "ixb_nda", ixbNda4);
		}

		#endregion
	}
}
