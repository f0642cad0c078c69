using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Server;

namespace Telvovio.Spi.Example
{
	/// <summary>Data, která by zadaly ostatní moduly: organizace a útvary, uživatel s funkcí, spisovny, dokumenty a spis.</summary>
	public static class GExampleData
	{
		public const string Organizace = "SU0000000001", Odbor = "SU0000000002", Archivar = "FU0000000001", Login = "novakova";
		public const string SpravniArchiv = "SPI000000001", SpisovnaOdboru = "SPI000000002";
		public const string Dokument = "DOK000000001", Spis = "SPIS00000001", DokumentVeSpisu = "DOK000000002", NeevidDokument = "DOK000000003";

		/// <summary>Nová databáze serveru s daty ostatních modulů.</summary>
		public static GSpiDatabase Seed()
		{
			GSpiDatabase db = GSpiDatabase.Reset();
			db.Insert("ginsesu", "ixs_su", Organizace, "nazev", "Městský úřad Vzorov", "zkratka", "MUV", "ico", "00231456", "ixs_isu", Organizace);
			db.Insert("ginsesu", "ixs_su", Odbor, "nazev", "Odbor vnitřních věcí", "zkratka", "OVV", "ixs_su_nad", Organizace, "ixs_isu", Organizace);
			db.Insert("ginsfun", "ixs_fun", Archivar, "ixs_su", Odbor, "nazev", "Archivář", "jmeno", "Jana Nováková", "aktivita", 1);
			db.Insert("uzivatel", "login", Login, "ixs_fun", Archivar);
			db.Insert("spisspi", "ixs_spi", SpravniArchiv, "nazev", "Správní archiv", "zkratka", "SA", "typ_spi", 1, "ixs_isu", Organizace, "aktivita", 1);
			db.Insert("spisspi", "ixs_spi", SpisovnaOdboru, "nazev", "Spisovna odboru", "zkratka", "SO", "typ_spi", 2, "ixs_isu", Organizace, "aktivita", 1);
			db.Insert("spisfun", "ixs_spi", SpravniArchiv, "ixs_fun", Archivar);
			db.Insert("spisfun", "ixs_spi", SpisovnaOdboru, "ixs_fun", Archivar);
			db.Insert("wflspid", "ixp", Dokument, "priz_spis", 0, "vec", "Žádost o stavební povolení", "ixs_su", Odbor, "ixs_fun", Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2024", "spis_znak", "101.1", "skar_znak", "A", "skar_lhuta", 10);
			db.Insert("wflspid", "ixp", Spis, "priz_spis", 1, "vec", "Územní řízení Na Výsluní", "ixs_su", Odbor, "ixs_fun", Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2024", "spis_znak", "101.1", "skar_znak", "A", "skar_lhuta", 10);
			db.Insert("wflspid", "ixp", DokumentVeSpisu, "priz_spis", 0, "ixp_spis", Spis, "vec", "Oznámení o zahájení řízení", "ixs_su", Odbor, "ixs_fun", Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2024", "spis_znak", "101.1", "skar_znak", "A", "skar_lhuta", 10);
			db.Insert("wflspid", "ixp", NeevidDokument, "priz_spis", 0, "vec", "Neevidovaná korespondence", "ixs_su", Odbor, "ixs_fun", Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 1, "spis_pl", "SP2024", "spis_znak", "101.1", "skar_znak", "S", "skar_lhuta", 5);
			return db;
		}

		/// <summary>Uživatelský proces přihlášeného uživatele.</summary>
		public static GUserProcess SignIn(string login = Login)
		{
			GUserProcess userProcess = new GUserProcess();
			userProcess.SignIn(login);
			return userProcess;
		}
	}
}
