// Stand-in for the application server: package detail (IGDetailBaliku) - create, edit, content, assignment to an archive, history.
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
	/// Detail balíku. Obsah balíku: řádky spivzup (pořadí 1..n) a wflspid.ixs_zup. Čísla balíku ve spisovnách: spizupc
	/// (přiděluje se při založení ve spisovně a při přidělení spisovně). Parametr spi_max_dok_zup = nejvyšší počet položek balíku.
	/// </summary>
	public class GDetailBalikuServer : GServerObject, IGDetailBaliku
	{
		static readonly string[] SchemaBalik =
		{
			"spizup: pocet_pis:i4 pocet_j:i4 priz_skar:i2 skar_lhuta_spra:i2 rok_predani_spra:i2 priz_rok_sk_pre:i2 bm:d bm_pos:d kubatura:d vaha:d umisteni:s police:s paprsek:s poznamka:s "
				+ "ixs_su_od:s ixs_fun_od:s ixs_zmp_od:s ixs_spi_do:s ixs_fun_do:s dat_skartace:dt dat_uloz_spi:dt dat_prij_spi:dt zmenu_prov:s poz_skar:s s_fyz:i2 s_ele:i2 poc_krabic:i4 "
				+ "rok_od:i2 rok_do:i2 priz_rok_prep:i2 pocet_listu:i4 pocet_j_fyz:i4 pocet_pis_fyz:i4 priz_poc_prep:i2 priz_skzn_prep:i2",
			"spizupc: ixs_zup:s ixs_spi:s rok:i2 por_cislo:i4",
			"spicsul: stav_sul:i2 nazev:s", "spicvyp: priz_vyp:i2 nazev:s", "spicskn: priz_skn:i2 nazev:s", "spictyz: kod_tyz:i2 nazev:s",
		};

		public GDetailBalikuServer(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Řádek balíku; neexistuje-li, chyba "Balík nelze načíst".</summary>
		internal static DataRow Balik(GString ixsZup)
		{
			return Find("spizup", "ixs_zup", ixsZup) ?? throw new GException(23900501, 23120258);
		}

		static bool Eq(DataRow a, DataRow b, string column) { return Compare(a[column], b[column]) == 0; }

		static GNonFatalException Chyba(int textId, string prefix = null)
		{
			return new GNonFatalException(prefix + GResources.GetResourceText(textId));
		}

		/// <summary>Skartační znak a lhůta ze spisového plánu (prizSkZnPrep = 1, znak v plánu je), jinak zadané.</summary>
		static void SetSpisZnak(DataRow zup, GString spisPl, GString spisZnak, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta)
		{
			if (spisPl == null || spisPl.IsNullOrEmpty)
				throw Chyba(23120115);
			if (spisZnak == null || spisZnak.IsNullOrEmpty)
				throw Chyba(23120116);
			DataRow spz = prizSkZnPrep == 1 ? Rows("sslsspz", "spis_pl", spisPl).FirstOrDefault(r => Compare(r["spis_znak"], spisZnak.Trimmed.Value) == 0) : null;
			GSpiDatabase.Set(zup, "spis_pl", spisPl.Trimmed, "spis_znak", spisZnak.Trimmed, "priz_skzn_prep", prizSkZnPrep,
				"skar_znak", spz != null ? spz["skar_znak"] : skZnak, "skar_lhuta", spz != null ? spz["skar_lhuta"] : skLhuta);
		}

		/// <summary>Spisový plán a znak, skartační znak a lhůta řádku r podle řádku z.</summary>
		internal static void Profil(DataRow r, DataRow z)
		{
			GSpiDatabase.Set(r, "spis_pl", z["spis_pl"], "spis_znak", z["spis_znak"], "skar_znak", z["skar_znak"], "skar_lhuta", z["skar_lhuta"]);
		}

		/// <summary>Rok skartace = rok uzavření (rok_do, jinak rok vzniku) + 1 + lhůta; obdobně rok předání do správního archivu.</summary>
		static bool RokSkartace(DataRow zup, GDateTime datVzniku, GInt16 skarLhuta, GInt16 skarLhutaSpra, out GInt16 rokSkartace, out GInt16 rokSpra)
		{
			int rok = zup != null && !(zup["rok_do"] is DBNull) ? (short)zup["rok_do"] : (datVzniku == null || datVzniku.IsNull ? Now : datVzniku.Value).Year;
			rokSkartace = skarLhuta == null || skarLhuta.IsNull ? GInt16.Null : new GInt16(rok + 1 + skarLhuta.Value);
			rokSpra = skarLhutaSpra == null || skarLhutaSpra.IsNull ? GInt16.Null : new GInt16(rok + 1 + skarLhutaSpra.Value);
			return !rokSkartace.IsNull;
		}

		/// <summary>Přidělí balíku další číslo v roce ve spisovně (nemá-li tam číslo; bez spisovny nic).</summary>
		internal static void Cislo(GString ixsZup, GString ixsSpi)
		{
			if (ixsSpi.IsNullOrEmpty || CisloVeSpisovne(ixsZup, ixsSpi) != null)
				return;
			short rok = (short)Now.Year;
			int por = Rows("spizupc", "ixs_spi", ixsSpi).Where(r => Short(r, "rok") == rok).Select(r => (int)r["por_cislo"]).DefaultIfEmpty().Max() + 1;
			Db.Insert("spizupc", "ixs_zup", ixsZup, "ixs_spi", ixsSpi, "rok", rok, "por_cislo", por);
		}

		static DataRow CisloVeSpisovne(GString ixsZup, GString ixsSpi)
		{
			return Rows("spizupc", "ixs_zup", ixsZup).FirstOrDefault(r => Compare(r["ixs_spi"], ixsSpi?.Value) == 0);
		}

		public void StavyNaText(GInt16 stavSul, GInt16 prizVyp, GInt16 prizSkn, ref GString stavSulTxt, ref GString prizVypTxt, ref GString prizSknTxt)
		{
			stavSulTxt = Get<GString>(Find("spicsul", "stav_sul", stavSul), "nazev");
			prizVypTxt = Get<GString>(Find("spicvyp", "priz_vyp", prizVyp), "nazev");
			prizSknTxt = Get<GString>(Find("spicskn", "priz_skn", prizSkn), "nazev");
		}

		/// <summary>Všechny položky mají shodný profil podle parametru spi_kon_spz_zup (a rok skartace při spi_kon_rok_zup = 1); vrací profil první.</summary>
		public bool JeMozneVlozitDoJednohoBaliku(GSslProfilStruktura[] data, out GSslProfilStruktura spisovyZnakStruktura, bool ifRokSkartace)
		{
			spisovyZnakStruktura = data == null || data.Length == 0 ? null : data[0];
			if (spisovyZnakStruktura == null)
				return false;
			int kontrola = Param("spi_kon_spz_zup", 0);
			bool rok = ifRokSkartace && Param("spi_kon_rok_zup", 0) == 1;
			GSslProfilStruktura p = spisovyZnakStruktura;
			return data.All(d => (kontrola != 0 || (d.SpPlan == p.SpPlan && d.SpZnak == p.SpZnak))
				&& (kontrola != 1 || (d.SpZnak == p.SpZnak && d.SkartLhuta == p.SkartLhuta))
				&& (kontrola != 2 || (d.SkartZnak == p.SkartZnak && d.SkartLhuta == p.SkartLhuta))
				&& (kontrola != 3 || d.SkartLhuta == p.SkartLhuta)
				&& (!rok || d.RokSkartace == p.RokSkartace));
		}

		public bool JeStornovanyVPriprave(GString ixsZup)
		{
			return Get<GInt16>(Balik(ixsZup), "stav_sul") == (short)TypStavu.Storno;
		}

		public GInt16 ExistujeCisloBaliku(GString ixsZup, GString ixsSpi)
		{
			return new GInt16(CisloVeSpisovne(ixsZup, ixsSpi) != null ? 1 : 0);
		}

		/// <summary>Značka balíku ve spisovně: zkratka spisovny/rok/pořadové číslo (G null, nemá-li tam číslo).</summary>
		public GString NactiZnackuZup(GString ixsZup, GString ixsSpi)
		{
			DataRow c = CisloVeSpisovne(ixsZup, ixsSpi);
			return c == null ? GString.Null : new GString(Get<GString>(Find("spisspi", "ixs_spi", ixsSpi), "zkratka").BaseValueTrimmed + "/" + c["rok"] + "/" + c["por_cislo"]);
		}

		public void NactiNazevZkratkuSpisovny(GString ixsSpi, out GString nazevSpi, out GString zkratkaSpi)
		{
			DataRow spi = Find("spisspi", "ixs_spi", ixsSpi);
			nazevSpi = Get<GString>(spi, "nazev");
			zkratkaSpi = Get<GString>(spi, "zkratka");
		}

		public bool RokSkartaceASpraBaliku(GString ixsZup, GDateTime datVzniku, GInt16 skarLhuta, GInt16 skarLhutaSpra, ref GInt16 rokSkartace, ref GInt16 rokPrevoduDoSpra)
		{
			return RokSkartace(Balik(ixsZup), datVzniku, skarLhuta, skarLhutaSpra, out rokSkartace, out rokPrevoduDoSpra);
		}

		public int PocetDokSpisVBaliku(GString ixsZup, TypObsahuBaliku typObsahuBaliku)
		{
			return Rows("spivzup", "ixs_zup", ixsZup).Count(r => typObsahuBaliku == TypObsahuBaliku.Vse
				|| (Compare(r["priz_neevid"], (short)1) == 0) == (typObsahuBaliku == TypObsahuBaliku.Neevidovane));
		}

		public bool JePovolenyPocetDokSpisVBaliku(GString ixsZup)
		{
			int max = Param("spi_max_dok_zup", 0);
			return max <= 0 || PocetDokSpisVBaliku(ixsZup, TypObsahuBaliku.Vse) < max;
		}

		/// <summary>Vkládané nesmí v balíku už být a balík je nesmí přeplnit.</summary>
		public void KontrolaPoctuEntitVBaliku(GString ixsZup, GString[] ixsVkladanych)
		{
			Balik(ixsZup);
			foreach (GString ixp in ixsVkladanych ?? new GString[0])
				if (Rows("spivzup", "ixs_zup", ixsZup).Any(r => Compare(r["ixp"], ixp.Value) == 0))
					throw new GNonFatalException(23190627, 23190627, ixp, ixsZup);
			int max = Param("spi_max_dok_zup", 0);
			if (max > 0 && PocetDokSpisVBaliku(ixsZup, TypObsahuBaliku.Vse) + (ixsVkladanych?.Length ?? 0) > max)
				throw Chyba(23120175);
		}

		/// <summary>Pořadí obsahu podle seznamu; položky mimo seznam následují v dosavadním pořadí.</summary>
		public void UlozPoradiObsahuBaliku(GString ixsZup, List<GString> ixps)
		{
			List<string> list = (ixps ?? new List<GString>()).Select(i => i.BaseValueTrimmed).ToList();
			int poradi = 0;
			foreach (DataRow r in Rows("spivzup", "ixs_zup", ixsZup).OrderBy(r => list.Contains((string)r["ixp"]) ? list.IndexOf((string)r["ixp"]) : list.Count).ThenBy(r => r["poradi"]).ToList())
				r["poradi"] = ++poradi;
		}

		public GString ZalozeniNovehoBaliku(GString ixsZup, GString ixsSpi, GString ixsFun, GString nazev, GString popis, GString poznamka, GString umisteni, GString police, GString paprsek,
			GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GString ixsUlm, GString spisPl, GString spisZnak, GInt16 rokSkartace, GInt16 rokPredaniSpra, GInt16 prizRokSkPre,
			GInt16 typBal, GInt32 pocetPis, GInt32 pocetJed, GInt32 pocetListu, GDateTime datVzniku, GInt16 rokOd, GInt16 rokDo, GInt16 prizRokPrep, GInt32 pocKrabic, GString ixsSuOd, GString ixsFunOd,
			GInt32 pocPisFyz, GInt32 pocJedFyz, GInt16 prizPocPrep, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv, GInt16 rezim)
		{
			if (ixsZup == null || ixsZup.IsNullOrEmpty)
				ixsZup = GenerateIxsZup();
			bool veSpisovne = ixsSpi != null && !ixsSpi.IsNullOrEmpty;
			DataRow zup = Db.Insert("spizup", "ixs_zup", ixsZup, "stav_sul", (short)(veSpisovne ? SpicsulEnum.UlozenoVeSpisovne : 0), "priz_vyp", 0, "priz_skn", 0,
				"ixs_spi_akt", veSpisovne ? ixsSpi : Get<GString>(Find("ginsfun", "ixs_fun", ixsFun), "ixs_su"), "ixs_fun_akt", ixsFun,
				"dat_vzniku", datVzniku == null || datVzniku.IsNull ? Now : datVzniku.Value, "dat_zmena", Now, "kod_tyz", typBal,
				"pocet_pis", pocetPis, "pocet_j", pocetJed, "pocet_listu", pocetListu, "pocet_pis_fyz", pocPisFyz, "pocet_j_fyz", pocJedFyz, "priz_poc_prep", prizPocPrep,
				"dat_prij_spi", veSpisovne ? (object)Now : null, "dat_uloz_spi", veSpisovne ? (object)Now : null);
			Oprava(zup, nazev, popis, poznamka, umisteni, police, paprsek, bmPos, bm, kubatura, vaha, ixsUlm, spisPl, spisZnak, rokSkartace, rokPredaniSpra, prizRokSkPre,
				rokOd, rokDo, prizRokPrep, pocKrabic, ixsSuOd, ixsFunOd, prizSkZnPrep, skZnak, skLhuta, skLhutaSprArchiv);
			if (veSpisovne)
				Cislo(ixsZup, ixsSpi);
			Historie(ixsZup, GString.Null, SpictyaEnum.Zalozeni, "Založen balík " + nazev);
			return ixsZup;
		}

		void Oprava(DataRow zup, GString nazev, GString popis, GString poznamka, GString umisteni, GString police, GString paprsek,
			GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GString ixsUlm, GString spisPl, GString spisZnak, GInt16 rokSkartace, GInt16 rokPredaniSpra, GInt16 prizRokSkPre,
			GInt16 rokOd, GInt16 rokDo, GInt16 prizRokPrep, GInt32 pocKrabic, GString ixsSuOd, GString ixsFunOd, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv)
		{
			SetSpisZnak(zup, spisPl, spisZnak, prizSkZnPrep, skZnak, skLhuta);
			GSpiDatabase.Set(zup, "nazev", nazev, "popis", popis, "poznamka", poznamka, "umisteni", umisteni, "police", police, "paprsek", paprsek, "bm_pos", bmPos, "bm", bm,
				"kubatura", kubatura, "vaha", vaha, "ixs_ulm", ixsUlm, "rok_od", rokOd, "rok_do", rokDo, "priz_rok_prep", prizRokPrep, "poc_krabic", pocKrabic,
				"ixs_su_od", ixsSuOd, "ixs_fun_od", ixsFunOd, "skar_lhuta_spra", skLhutaSprArchiv, "priz_rok_sk_pre", prizRokSkPre, "dat_zmena", Now, "zmenu_prov", UserProcess.SessionInfo.IxsFun);
			if (prizRokSkPre == 1)
				RokSkartace(zup, Get<GDateTime>(zup, "dat_vzniku"), Get<GInt16>(zup, "skar_lhuta"), skLhutaSprArchiv, out rokSkartace, out rokPredaniSpra);
			GSpiDatabase.Set(zup, "rok_skartace", rokSkartace, "rok_predani_spra", rokPredaniSpra);
		}

		/// <summary>Oprava; zmena 1 přepíše počet krabic, 0 jej zvýší o zadaný.</summary>
		public void OpravaBaliku(GString ixsZup, GString ixsSpi, GString ixsFun, GString nazev, GString popis, GString poznamka, GString umisteni, GString police, GString paprsek,
			GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GString ixsUlm, GString spisPl, GString spisZnak, GInt16 rokSkartace, GInt16 rokPredaniSpra, GInt16 prizRokSkPre,
			GInt16 typBal, GInt16 rokOd, GInt16 rokDo, GInt16 prizRokPrep, GInt32 pocKrabic, GDateTime datZmena, GString ixsSuOd, GString ixsFunOd,
			GInt16 prizPocPrep, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv, GInt16 zmena, GInt16 rezim, GInt16 prizEditVnor)
		{
			DataRow zup = Balik(ixsZup);
			if (zmena != 1 && pocKrabic != null && !pocKrabic.IsNull)
				pocKrabic = new GInt32(pocKrabic.Value + Get<GInt32>(zup, "poc_krabic").Value);
			Oprava(zup, nazev, popis, poznamka, umisteni, police, paprsek, bmPos, bm, kubatura, vaha, ixsUlm, spisPl, spisZnak, rokSkartace, rokPredaniSpra, prizRokSkPre,
				rokOd, rokDo, prizRokPrep, pocKrabic, ixsSuOd, ixsFunOd, prizSkZnPrep, skZnak, skLhuta, skLhutaSprArchiv);
			GSpiDatabase.Set(zup, "kod_tyz", typBal, "ixs_fun_akt", ixsFun, "priz_poc_prep", prizPocPrep);
			Historie(ixsZup, GString.Null, SpictyaEnum.Oprava, "Opraven balík " + nazev);
		}

		/// <summary>Storno: balík ve stavu 90, obsah uvolní; při kontrole volného uložného místa (konVolUlm 1) uvolní i uložné místo.</summary>
		public void StornovaniBaliku(GString ixsZup, GString ixsSpi, GDateTime datZmena, GInt16 konVolUlm)
		{
			DataRow zup = Balik(ixsZup);
			foreach (DataRow r in Rows("spivzup", "ixs_zup", ixsZup).ToList())
				Vyjmout(r, false);
			GSpiDatabase.Set(zup, "stav_sul", (short)TypStavu.Storno, "pocet_pis", 0, "pocet_j", 0, "dat_zmena", Now, "zmenu_prov", UserProcess.SessionInfo.IxsFun);
			if (konVolUlm == 1)
				GSpiDatabase.Set(zup, "ixs_ulm", null);
			Historie(ixsZup, GString.Null, SpictyaEnum.Storno, "Stornován balík");
		}

		/// <summary>Nový vlastník; balík u uživatele patří i útvaru nové funkce.</summary>
		public void ZmenaVlastnikaBaliku(GString ixsZup, GString ixsSpi, GString ixsFun, GDateTime datZmena)
		{
			DataRow zup = Balik(ixsZup);
			if (ixsFun == null || ixsFun.IsNullOrEmpty)
				throw Chyba(23120150);
			Zmen(zup, "ixs_fun_akt", ixsFun);
			if (Get<GInt16>(zup, "stav_sul") == (short)TypStavu.U_uzivatele)
				GSpiDatabase.Set(zup, "ixs_spi_akt", Get<GString>(Find("ginsfun", "ixs_fun", ixsFun), "ixs_su"));
			Historie(ixsZup, GString.Null, SpictyaEnum.ZmenaVlastnika, "Nový vlastník " + ixsFun);
		}

		public void VlozeniPisemnostiDoBaliku(GString ixsZup, GString ixp, GString ixsSpi, bool sKontrolou)
		{
			Vlozit(ixsZup, ixp, ixsSpi, sKontrolou);
		}

		/// <summary>Vloží dokument nebo spis na konec balíku: musí existovat, nesmí být v balíku ani ve spisu; s kontrolou i shoda profilu s balíkem.</summary>
		internal void Vlozit(GString ixsZup, GString ixp, GString ixsSpi, bool sKontrolou)
		{
			DataRow zup = Balik(ixsZup);
			DataRow dok = Find("wflspid", "ixp", ixp);
			string hlaska = KontrolaVlozeni(zup, dok, sKontrolou);
			if (hlaska != null)
				throw new GNonFatalException(hlaska);
			if (!JePovolenyPocetDokSpisVBaliku(ixsZup))
				throw Chyba(23120175);
			DoObsahu(ixsZup, dok);
			Zmen(dok);
			if (ixsSpi != null && !ixsSpi.IsNullOrEmpty)
				GSpiDatabase.Set(dok, "ixs_spi", ixsSpi);
			Prepocet(zup);
			Historie(ixsZup, ixp, SpictyaEnum.Vlozeni, "Vložen " + ixp);
		}

		/// <summary>Vloží dokument nebo spis na konec obsahu balíku (spivzup a wflspid.ixs_zup).</summary>
		internal static void DoObsahu(object ixsZup, DataRow dok)
		{
			Db.Insert("spivzup", "ixs_zup", ixsZup, "ixp", dok["ixp"], "poradi", DalsiPoradi(ixsZup), "priz_neevid", dok["priz_neevid"]);
			GSpiDatabase.Set(dok, "ixs_zup", ixsZup);
		}

		/// <summary>Pořadí za poslední položkou obsahu balíku.</summary>
		internal static int DalsiPoradi(object ixsZup) { return Rows("spivzup", "ixs_zup", ixsZup).Select(r => Get<GInt32>(r, "poradi").Value).DefaultIfEmpty().Max() + 1; }

		/// <summary>Důvod, proč nelze vložit (null = lze): neexistuje, je v balíku či ve spisu, balík neaktivní, nemá profil; s kontrolou profil podle spi_kon_spz_zup.</summary>
		static string KontrolaVlozeni(DataRow zup, DataRow dok, bool sKontrolou)
		{
			if (dok == null || !(dok["ixs_zup"] is DBNull) || !(dok["ixp_spis"] is DBNull) || IGSpiCommon.Neaktivni(Get<GInt16>(zup, "stav_sul").Value))
				return GResources.GetResourceText(23120262);
			if (dok["skar_znak"] is DBNull || dok["skar_lhuta"] is DBNull)
				return GResources.GetResourceText(23120182);
			if (!sKontrolou)
				return null;
			switch (Param("spi_kon_spz_zup", 1))
			{
				case 0:
					return Eq(zup, dok, "spis_pl") && Eq(zup, dok, "spis_znak") ? null : GResources.GetResourceText(23120183);
				case 1:
					return Eq(zup, dok, "spis_znak") && Eq(zup, dok, "skar_znak") && Eq(zup, dok, "skar_lhuta") ? null : GResources.GetResourceText(23120184);
				case 2:
					return Eq(zup, dok, "skar_znak") && Eq(zup, dok, "skar_lhuta") ? null : GResources.GetResourceText(23120185);
			}
			return Eq(zup, dok, "skar_lhuta") ? null : GResources.GetResourceText(23120185);
		}

		/// <summary>Vyjme položku obsahu (řádek spivzup), přečísluje zbytek.</summary>
		internal void Vyjmout(DataRow vzup, bool prepocet = true)
		{
			GString ixsZup = Get<GString>(vzup, "ixs_zup"), ixp = Get<GString>(vzup, "ixp");
			vzup.Table.Rows.Remove(vzup);
			Zmen(Find("wflspid", "ixp", ixp), "ixs_zup", null);
			UlozPoradiObsahuBaliku(ixsZup, null);
			if (prepocet)
				Prepocet(Balik(ixsZup));
			Historie(ixsZup, ixp, SpictyaEnum.Vyjmuti, "Vyjmut " + ixp);
		}

		/// <summary>Vyjme ixp z balíku ixsZup (G null = z balíku, ve kterém je).</summary>
		internal void Vyjmout(GString ixsZup, GString ixp)
		{
			DataRow vzup = Rows("spivzup", "ixp", ixp).FirstOrDefault(r => ixsZup == null || ixsZup.IsNullOrEmpty || Compare(r["ixs_zup"], ixsZup.Value) == 0);
			Vyjmout(vzup ?? throw new GNonFatalException(23190628, 23190628, ixp));
		}

		/// <summary>Počty: jednotek = položky obsahu, písemností = dokumenty včetně dokumentů vložených spisů.</summary>
		static void Prepocet(DataRow zup)
		{
			List<DataRow> obsah = Rows("spivzup", "ixs_zup", zup["ixs_zup"]).ToList();
			int pis = obsah.Sum(r =>
			{
				DataRow d = Find("wflspid", "ixp", r["ixp"]);
				return d != null && Compare(d["priz_spis"], (short)1) == 0 ? Rows("wflspid", "ixp_spis", r["ixp"]).Count() : 1;
			});
			Zmen(zup, "pocet_j", obsah.Count, "pocet_pis", pis);
		}

		public void ZmenaSpisovehoZnakuBaliku(GString ixsZup, GString ixsSpi, GString spisPl, GString spisZnak,
			GInt16 rokSkartace, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv, GInt16 prizEditVnor, GDateTime datZmena)
		{
			DataRow zup = Balik(ixsZup);
			SetSpisZnak(zup, spisPl, spisZnak, prizSkZnPrep, skZnak, skLhuta);
			Zmen(zup, "rok_skartace", rokSkartace, "skar_lhuta_spra", skLhutaSprArchiv);
			if (prizEditVnor == 1)
				foreach (DataRow r in Rows("spivzup", "ixs_zup", ixsZup))
					Profil(Find("wflspid", "ixp", r["ixp"]), zup);
			Historie(ixsZup, GString.Null, SpictyaEnum.ZmenaSpisZnaku, "Spisový znak " + spisPl?.BaseValueTrimmed + "/" + spisZnak?.BaseValueTrimmed);
		}

		public void ZmenaUloznehoMistaBaliku(GString ixsZup, GString ixsSpi, GString ixsUlm, GString umisteni, GString police, GString paprsek,
			GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GDateTime datZmena, GInt16 konVolUlm)
		{
			GSpiDatabase.Set(Balik(ixsZup), "ixs_ulm", ixsUlm, "umisteni", umisteni, "police", police, "paprsek", paprsek, "bm_pos", bmPos, "bm", bm,
				"kubatura", kubatura, "vaha", vaha, "dat_zmena", Now);
			Historie(ixsZup, GString.Null, SpictyaEnum.ZmenaUlozeni, "Uložné místo " + ixsUlm);
		}

		public GString GenerateIxsZup()
		{
			return new GString(Db.NewId("ZUP"));
		}

		/// <summary>Vloží každou položku (s kontrolou), s iParove i párový dokument (vyřizující/vyřízený); výsledek obsahuje nevložené s důvodem.</summary>
		public IGGroupResult HromadneVlozeniPisemnostiDoBaliku(GString[] ixps, GString ixsZup, bool iParove, GString ixsSpi)
		{
			GGroupResult result = new GGroupResult();
			List<GString> list = (ixps ?? new GString[0]).ToList();
			if (iParove)
				foreach (GString ixp in list.ToList())
				{
					DataRow d = Find("wflspid", "ixp", ixp);
					DataRow par = d == null ? null : Find("wflspid", "ixp", d["ixp_vyriz"]) ?? Find("wflspid", "ixp_vyriz", ixp);
					if (par != null && !list.Contains(Get<GString>(par, "ixp")) && par["ixs_zup"] is DBNull)
						list.Add(Get<GString>(par, "ixp"));
				}
			foreach (GString ixp in list)
			{
				try { Vlozit(ixsZup, ixp, ixsSpi, true); }
				catch (GException e) { result.Add(ixp, e.Message); }
			}
			return result;
		}

		public IGGroupResult HromadneVyjmoutPisemnostiZBaliku(GString[] ixps)
		{
			GGroupResult result = new GGroupResult();
			foreach (GString ixp in ixps ?? new GString[0])
			{
				try { Vyjmout(GString.Null, ixp); }
				catch (GException e) { result.Add(ixp, e.Message); }
			}
			return result;
		}

		/// <summary>
		/// Přidělení spisovně ixsSpiDo: pridel 1 = přiděleno (stav 16, číslo ve spisovně), 0 = v přípravě (stav 10).
		/// Bez ixsSpiDo storno o krok zpět: 16 -> 10 (číslo ve spisovně zruší), 10 -> 0 (u uživatele, bez spisovny).
		/// </summary>
		public void PrideleniBalikuVPriprave(GString ixsZup, GString ixsSpiDo, GDateTime datZmena, GInt16 rezim, GInt16 pridel)
		{
			DataRow zup = Balik(ixsZup);
			short stav = Get<GInt16>(zup, "stav_sul").Value;
			GString spiDo = Get<GString>(zup, "ixs_spi_do");
			if (ixsSpiDo != null && !ixsSpiDo.IsNullOrEmpty)
			{
				if (stav != (short)TypStavu.U_uzivatele && stav != (short)TypStavu.VPriprave)
					throw new GNonFatalException(23190629, 23190629, ixsZup);
				bool p = pridel == 1;
				Zmen(zup, "stav_sul", (short)(p ? TypStavu.Vyrizeno : TypStavu.VPriprave), "ixs_spi_do", ixsSpiDo);
				if (p)
					Cislo(ixsZup, ixsSpiDo);
				Historie(ixsZup, GString.Null, SpictyaEnum.Prideleni, (p ? "Přidělen spisovně " : "V přípravě pro spisovnu ") + ixsSpiDo);
			}
			else if (stav == (short)TypStavu.Vyrizeno || stav == (short)TypStavu.VPriprave)
			{
				DataRow c = stav == (short)TypStavu.Vyrizeno ? CisloVeSpisovne(ixsZup, spiDo) : null;
				if (c != null)
					c.Table.Rows.Remove(c);
				Zmen(zup, "stav_sul", (short)(stav == (short)TypStavu.Vyrizeno ? TypStavu.VPriprave : TypStavu.U_uzivatele));
				if (stav == (short)TypStavu.VPriprave)
					GSpiDatabase.Set(zup, "ixs_spi_do", null);
				Historie(ixsZup, GString.Null, SpictyaEnum.StornoPrideleni, "Storno přidělení spisovně " + spiDo);
			}
		}

		/// <summary>Detail balíku s názvy útvaru a funkce, od kterých byl převzat.</summary>
		public GSpiszupDataSet.SeznamRow Detail(GString ixsZup)
		{
			DataRow zup = Balik(ixsZup);
			GSpiszupDataSet.SeznamRow row = Fill<GSpiszupDataSet.SeznamDataTable>(new[] { zup })[0];
			DataRow fun = Find("ginsfun", "ixs_fun", zup["ixs_fun_od"]);
			row.nazev_su_od = Get<GString>(Find("ginsesu", "ixs_su", zup["ixs_su_od"]), "nazev");
			row.nazev_fun_od = Get<GString>(fun, "nazev");
			row.nazev_ref_od = Get<GString>(fun, "jmeno");
			return row;
		}

		public void ZapisDoHistorieBaliku(GString ixsZup, SpictyaEnum typ, string text)
		{
			Historie(ixsZup, GString.Null, typ, text);
		}

		/// <summary>prevzit = lze vložit; jinak dotaz nese důvod.</summary>
		public void KontrolaMoznostiVlozeni(GString ixsZup, GString ixp, out string dotaz, out bool prevzit)
		{
			dotaz = KontrolaVlozeni(Balik(ixsZup), Find("wflspid", "ixp", ixp), true) ?? string.Empty;
			prevzit = dotaz.Length == 0;
		}
	}
}
