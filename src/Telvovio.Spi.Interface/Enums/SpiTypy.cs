namespace Telvovio.Spi.Interface
{
	/// <summary>Typ skartačního řízení, skartační znak a úlohy přípravy skartačního řízení.</summary>
	public enum TypSkartacnihoRizeni
	{
		Zarazen, A, S, V, X, VA, VS, D, MA, MS, MAS, TSS, ZastaveneDSS,
		VyraditZeSkartNavrhu, Pretridit, NavrhFyzicky, NavrhElektronicky, NavrhElektronickySNalohanim, Kontrola, DefinitivniNavrh,
		Delimitace, DelimitacniNavrh, DelimitacniProtokol, ObsahSpisu, Skartace
	}

	/// <summary>Akce skartačního řízení.</summary>
	public enum TypAkceSkartacnihoRizeni
	{
		__Undefined = 0, Zarazeni, NavrhA, NavrhS, NavrhV, NavrhVA, NavrhVS, MimoradnyNavrhA, MimoradnyNavrhS, TssNavrh,
		Predlozit, PredlozitKEditaciVSS, PredlozitKEditaciSSN, ProvestEditaciSSK, ProvestEditaciSSKSSN, ProvestEditaciSSNSSK, NahratDelimitacniNavrh
	}

	/// <summary>Typ skartačního dokladu.</summary>
	public enum TypSkartacnihoDokladu
	{
		Fyzicky, Elektronicky, NavrhA, NavrhS, NavrhV
	}

	/// <summary>Zobrazení seznamu skartačního řízení (po balících nebo po entitách).</summary>
	public enum TypZobrazeniSeznamuSpi
	{
		TypZobrazeniSeznamuSpiBalik, TypZobrazeniSeznamuSpiBalikyEntity
	}

	/// <summary>Režim práce se seznamem.</summary>
	public enum TypRezimuPraceSeznamu
	{
		Spisovna, Spravna, SpisovnaBalik, SpisovnaDokspis, NezobrazovatSeznamPredaniDoSpisovny, TypRezimuPraceSeznamuVyhledej,
		ZarazeniDleSpisu, ZarazeniDokumentuDoSpisu, ZarazeniDleDokumentu, ZarazeniDleZpracovatelskehoBalicku,
		wflVypujceno, wflVypVraceno, wflVypOdepsano, wflVypujcka
	}

	/// <summary>Účel hledání balíků.</summary>
	public enum TypHledaniBaliku
	{
		HledaningpSpisovny, OtevreniBalikuNaZadostSpisovny, TisGinp09
	}

	/// <summary>Oblast hledání balíků.</summary>
	public enum TypOblastHledani
	{
		Registratura, SpisovnaUloznaCinnostni
	}

	/// <summary>Typ dávky z Národního digitálního archivu (Column = dosud neurčen).</summary>
	public enum TypDavkyZNDA
	{
		Column, SkartRozhodnuti, Prejimka
	}

	/// <summary>Názvy elementů importního XML z Národního digitálního archivu.</summary>
	public enum NDAImportFileElementType
	{
		SkartRozhodnuti, Prejimka, ExtIDDA, DatumExtAG, Tagy
	}

	/// <summary>Typ seznamu neaktivních dokumentů a spisů.</summary>
	public enum TypSeznamuNeaktivni
	{
		ZarazenDoAsktN, Stornovano, Ztraceno, Priorizovano, TypovyUkon, TypovyUkonPolozka, SkartovanoDosud, SkartovanoPriz,
		PodaniEPodatelna, StornovanoPodaniEDoruceni, SkartovanoPrijaty, Predano, PreevidovaneDokumenty, uzavreno
	}

	/// <summary>Typ seznamu pro digitální spisovnu.</summary>
	public enum TypSeznamuProDigitalniSpisovnu
	{
		PozadovanyExport, Preneseno, PreneseniDokonceno, PreneseniPreruseno, Storno, ExportDokonci, ExportDokonciPrise, ExportDokonciDosud
	}

	/// <summary>Operace s digitální spisovnou.</summary>
	public enum TypOperaceProDigitSpi
	{
		VypravitSIPBalicky, OdeslatSIPBalicky, ZiskatAIPBalicky, AktualizovatStav, ArchivaceHromadne, ZapujciDIP
	}

	/// <summary>Napojení na digitální spisovnu (parametr spi_napoj_gdu).</summary>
	public enum TypNapojeniNaDigitSpi
	{
		Nenastaveno = -1, Nenapojeno = 0, PristupSitovy = 1, PristupSamostatny = 2, PristupSitovy_FTP_Out = 3
	}

	/// <summary>Typ generovaného balíčku.</summary>
	public enum TypGenerovanehoBalicku
	{
		SIP, DIP
	}

	/// <summary>Typ operace mazání metadat.</summary>
	public enum TypOperaceMazaniMetadat { }

	/// <summary>Typ seznamu výpůjček.</summary>
	public enum TypSeznamuVypujcekEnum
	{
		Neukonceno, seznamAktualnichVypujcek, seznamVypujcek, seznamVypujcekDofiltrovane
	}

	/// <summary>Typ výpůjčky (platnost 1 = vnitřní, 2 = externí; 0 = bez omezení).</summary>
	public enum TypVypujceniEnum
	{
		vypujckaVnitrni = 1, vypujckaExterni = 2
	}

	/// <summary>Stav výpůjčky pro filtr seznamu výpůjček.</summary>
	public enum StavVypujceniEnum
	{
		vypujceno, vypujceneExterni, prekroeno, aktualni, posesani, poUziti, vraceno, neaktualni, vse
	}

	/// <summary>Typ seznamu spisovny.</summary>
	public enum TypSeznamuSpi
	{
		Aktualni
	}

	/// <summary>Typ seznamu dokumentů a spisů k převzetí (1 a 2 = oznar_typ).</summary>
	public enum TypDokSpisKPrevzeti
	{
		Ixs = 1, IdentCislo = 2, PrijateZAgendy = 3
	}

	/// <summary>Podle kterého data se filtruje.</summary>
	public enum TypFiltrDleDatumu
	{
		PoslZmena, UpravyOddIdOk
	}

	/// <summary>Akce s umístěním.</summary>
	public enum TypAkceSUmistenim
	{
		Normalni
	}

	/// <summary>Akce s výpůjčkou.</summary>
	public enum TypAkceSVypujckami
	{
		Vratit, Ztratit
	}

	/// <summary>Typ převzetí do spisovny.</summary>
	public enum TypPrevzetiDoSpisovny
	{
		DoSpisovny = 1, DoBaliku = 2, DoNovehoBaliku = 3
	}

	/// <summary>Omezení vkládání do balíků podle uzlu (parametr usu_spi_vlo_zup).</summary>
	public enum SpiVlozeniZupNaSus
	{
		ProUzelSU = 0, ProUzelSUaJehoPodrizeneUzly = 1, ProUzelSUaProJehoRoleVAplikaci = 2, BezOmezeni = 3
	}

	/// <summary>Kontrola spisového znaku při vkládání do balíku (parametr spi_kon_spz_zup).</summary>
	public enum SpiKonSpzZup
	{
		SpPlan = 0, SpPlanSkLhuta = 1, SkZnakSkLhuta = 2, SkLhuta = 3
	}

	/// <summary>Databázové parametry spisovny (název = název parametru).</summary>
	public enum ParametrySpi
	{
		spi_kon_spz_zup
	}
}

namespace Telvovio.Spi.ApplicationLib.Dic
{
	/// <summary>Kontrola při vytváření balíku (parametr spi_kon_spz_zup).</summary>
	public enum TypKontrolyPriVytvareniBaliku
	{
		Zadna = 0, PlneniIZnak = 1, JenPlneni = 2
	}
}
