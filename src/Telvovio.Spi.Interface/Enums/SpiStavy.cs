namespace Telvovio.Spi.Interface
{
	/// <summary>Stav uložení ve spisovně (kód stav_sul dokumentu, spisu i balíku).</summary>
	public enum SpicsulEnum
	{
		Jinde = 0, NeevidovanoDokumentV = 1, BalikNepripraven = 10, PripravenoKExportu = 12, Predano = 15, Pridelen = 17, BalikPrevzato = 18,
		UlozenoVeSpisovne = 20, Ztraceno = 30, Archivovano = 40, NaSkartaci = 45, NaDelimitaci = 46,
		SkartovanoSpisy = 50, MimorSkartovanoSpisy = 54, MimorSkartovano = 55, Stornovano = 90, Zruseno = 900
	}

	/// <summary>Stav balíku (stav_sul balíku); kódy společné se <see cref="SpicsulEnum"/>, navíc 8, 13 a 16.</summary>
	public enum TypStavu
	{
		U_uzivatele = 0, ZakladaSeZF = 8, VPriprave = 10, KPredani = 13, DoSpisovny = 15, Vyrizeno = 16, Skartacni = 45, Storno = 90
	}

	/// <summary>Stav spisu/dokumentu v evidenci výpůjček (priz_vyp); 0 = nevypůjčen.</summary>
	public enum SpicvypEnum
	{
		SpisVypujcen = 1, SpisDosudVypujcenVypujcen = 2, SpisVypujcenPoTerminu = 3, SpisDosudVypujcenVraceno = 4, SpisStratilem = 5,
		SpisKSchvaleni = 6, SpisSchvalen = 7, SpisOznacenZastavene = 8, SpisStornovano = 9
	}

	/// <summary>Příznak výpůjčky balíku (priz_vyp balíku); kódy společné se <see cref="SpicvypEnum"/>.</summary>
	public enum TypPriznakuVypujckyBaliku
	{
		U_uzivatele = 1, NaDokSpisu = 2, NaBaliku = 3, Ztracen = 5
	}

	/// <summary>Příznak skartace balíku (priz_skar).</summary>
	public enum TypPriznakuSkartaci
	{
		PrizSkartace = 1, AProvedena = 2
	}

	/// <summary>Stav spisu/dokumentu ve skartačním řízení (priz_skn).</summary>
	public enum SpicsknEnum
	{
		Nezarazen = 0, ZarazenDoAskNAV_A = 1, ZarazenDoAskNAV_S = 2, ZarazenDoAskNAV_V = 3, ZarazenDoAskNAV_X = 4, ZarazenDoAskNAV_D = 5
	}

	/// <summary>Operace posouzení z Národního digitálního archivu.</summary>
	public enum SpicposEnum
	{
		SpicposEnumNull = 0, SpicposEnumPrevzitArchivem, SpicposEnumVybratZaArchivni, SpicposEnumZnicit, SpicposEnumPredlozitKVyberu, SpicposEnumVyraditZVyberu
	}

	/// <summary>Příznak skartačního návrhu (priz_skar).</summary>
	public enum SpicskaEnum
	{
		Navrzeno = 0, Schvaleno = 1, Provedeno = 2
	}

	/// <summary>Typ spisovny (typ_spi).</summary>
	public enum SpictspEnum
	{
		SS = 1
	}

	/// <summary>Typ položky historie balíku.</summary>
	public enum SpictyaEnum
	{
		ZapFajl, Zalozeni, Oprava, Vlozeni, Vyjmuti, Prideleni, StornoPrideleni, Storno, ZmenaVlastnika, ZmenaUlozeni, ZmenaSpisZnaku
	}

	/// <summary>Stav SIP balíčku v digitální spisovně.</summary>
	public enum SpicinbEnum { Nezname = 0, Prijato = 1, Archivovano = 2, Odmitnuto = 3 }

	/// <summary>Příznak mazání souboru (SPITDEL).</summary>
	public enum SpicdeuEnum
	{
		Smazano = 1, KeSmazani = 2, ChybaMazani = 3
	}

	/// <summary>Příznak spisu (priz_spis).</summary>
	public enum SpispEnum
	{
		JeDokument = 0, JeSpis = 1
	}

	/// <summary>Typ balíku (kod_tyz); 10 = otevřený s prioritou, 900 = zrušený.</summary>
	public enum TypBaliky
	{
		OtevrenyPrvni = 10, OtevrenyPrvniJednora = 11, BalikKeZpracovani = 20, BalikKeZpracovaniNaKontrolu = 30, Uzavreny = 40,
		KDispozici = 50, KVybrani = 60, KVybraniJednora = 80, KVybraniAutonomni = 90, Zruseno = 900
	}

	/// <summary>Typ balíku pro ikonu (sloupec typ_bal_add).</summary>
	public enum TypBalikyEnum
	{
		TypSpisDokument = 10, TypSpisovyDokument = 20, TypSSL = 30, BalikPrevzato = 31
	}

	/// <summary>Typ obsahu v balíku (ikona).</summary>
	public enum BalikBitmap
	{
		SpisDokument = 1, SpisovyDokument = 2, BalikSSL = 3
	}

	/// <summary>Typ obsahu balíku pro počty.</summary>
	public enum TypObsahuBaliku
	{
		Vse, Neevidovane
	}

	/// <summary>Typ položky (typ_polozky).</summary>
	public enum CCTypPolozky
	{
		Balik, Dokument, Rocenka
	}

	/// <summary>Stav požadavku na předání nebo vrácení (stav_pop, stav_pov).</summary>
	public enum TypStavuPozadavku
	{
		VytvorenKlientem, OdeslanKeSchvaleni
	}

	/// <summary>Stav AIP ve skartačním řízení balíku (stav_aip).</summary>
	public enum TypystavuSkartaceASkartacnihoRizeniBaliku
	{
		AipNavrhVytvoren = 1, AipProSNakontrolovan = 2, AipProSZvolen = 3
	}
}
