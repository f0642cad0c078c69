// Stand-in for the neighbouring module Wfl (interface side): enums and filter enums.
namespace Telvovio.Wfl.Interface
{
	/// <summary>Typ fáze (instalace) aplikace.</summary>
	public enum FazeGinisuEnum
	{
		MimoGin, VlastniGin, Ginis8, Ginis9, Ginis12, Spisovna, Ulozna, Licitace, Obchodni, Referentska, Trideni, Cinnostni, KZP, WObchodni, WReferentska
	}

	/// <summary>Příjemce generovaného balíčku SIP.</summary>
	public enum TypGenerovanehoBalickuDlePrijemce
	{
		UzivatelskePodleKonfigurace, PouzePlocha, Esspras, Ostatni, L
	}

	/// <summary>Forma dokumentu.</summary>
	public enum TypFormyDokumentu
	{
		Null, Fyzicky, Elektronicky, Hybridni
	}

	/// <summary>Stav předání do externího systému (digitální spisovny).</summary>
	public enum SpicsexEnum : short
	{
		NeexportovanoNeevidovano = 0, DokumentyPripravenePrejiti = 1, PredatZPodatelny = 2, PlatnyPackageSIP = 3
	}

	/// <summary>Důvod (typ) smazání metadat dokumentu nebo spisu.</summary>
	public enum WflctddEnum : short
	{
		__Undefined = 0, Posta, MaUkonceno, Pomocny, SpisovyUzel, SSL, Eldorado, Skartovano, Archivovano
	}

	/// <summary>Typ objektu workflow.</summary>
	public enum TypWflObjektu
	{
		wflSpisovyBalik
	}

	/// <summary>Typ písemnosti (pro ikonu).</summary>
	public enum TypPisemnostiEnum
	{
		NeurcenoTyp, SpisDokument, SpisovyDokument, SpisDokumentNepri, EsuUPostovniZasilka, DosudBezReference
	}

	/// <summary>Filtr seznamu dokumentů a spisů (wflspid).</summary>
	public enum FilWflspid
	{
		DatumAktualizace, DatumPripojenoDoOddIdok, TypAg
	}

	/// <summary>Filtr historie písemností (wflhpis).</summary>
	public enum FilWflhpis
	{
	}

	/// <summary>Filtr uložených souborů (wflsulo).</summary>
	public enum FilWflsulo
	{
	}
}
