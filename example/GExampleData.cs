/*
 * Builds sample data for other modules and signs in a sample user. Seed fills a GSpiDatabase with
 * units, one function with its login, two spisovny linked to that function, documents, a spis, a
 * balik holding two documents, and the code lists; the constants are the keys that tie these rows
 * together. SignIn makes a GUserProcess for a login, and Start also runs the initial sequence with
 * a chosen ixs_spi. Program calls Seed before SignIn.
 */
using System;
using System.Collections.Generic;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Server;

namespace Telvovio.Spi.Example
{
	/// <summary>Data, která by zadaly ostatní moduly: organizace a útvary, uživatel s funkcí, spisovny, dokumenty a spis.</summary>
	public static class GExampleData
	{
		/// <summary>
		/// Every key here is twelve characters long, and each one is reused as a foreign key
		/// between the inserted rows, so changing a constant keeps those links consistent.
		/// </summary>
		public const string Organizace = "SU0000000001", Odbor = "SU0000000002", Prispevkova = "SU0000000003", Archivar = "FU0000000001", Login = "novakova";
		public const string SpravniArchiv = "SPI000000001", SpisovnaOdboru = "SPI000000002";
		public const string Dokument = "DOK000000001", Spis = "SPIS00000001", DokumentVeSpisu = "DOK000000002", NeevidDokument = "DOK000000003";
		public const string Balik = "BALIK0000001", DokumentVBaliku = "DOKB00000001", DokumentVBaliku2 = "DOKB00000002";

		/// <summary>Nová databáze serveru s daty ostatních modulů.</summary>
		public static GSpiDatabase Seed()
		{
			GSpiDatabase db = GSpiDatabase.Reset();
			// Each Insert takes a table name followed by column and value pairs. This unit points
			// ixs_isu at itself, and Odbor below points both ixs_su_nad and ixs_isu at it.
			db.Insert("ginsesu", "ixs_su", Organizace, "nazev", "Městský úřad Vzorov", "zkratka", "MUV", "ico", "00231456", "ixs_isu", Organizace);
			db.Insert("ginsesu", "ixs_su", Odbor, "nazev", "Odbor vnitřních věcí", "zkratka", "OVV", "ixs_su_nad", Organizace, "ixs_isu", Organizace);
			// Hangs under Organizace through ixs_su_nad, but unlike Odbor it is its own ixs_isu
			// and has its own ico.
			db.Insert("ginsesu", "ixs_su", Prispevkova, "nazev", "Technické služby Vzorov", "zkratka", "TSV", "ico", "70891234", "ixs_su_nad", Organizace, "ixs_isu", Prispevkova);
			db.Insert("ginsfun", "ixs_fun", Archivar, "ixs_su", Odbor, "nazev", "Archivář", "jmeno", "Jana Nováková", "aktivita", 1);
			db.Insert("uzivatel", "login", Login, "ixs_fun", Archivar);
			db.Insert("spictsp", "typ_spi", 1, "nazev", "Správní archiv");
			db.Insert("spictsp", "typ_spi", 2, "nazev", "Spisovna");
			db.Insert("spisspi", "ixs_spi", SpravniArchiv, "nazev", "Správní archiv", "zkratka", "SA", "typ_spi", 1, "ixs_isu", Organizace, "aktivita", 1);
			db.Insert("spisspi", "ixs_spi", SpisovnaOdboru, "nazev", "Spisovna odboru", "zkratka", "SO", "typ_spi", 2, "ixs_isu", Odbor, "aktivita", 1);
			// Linking the one function to both spisovny gives the login two spisovny, which
			// Program lists when it runs the initial sequence without ixs_spi.
			db.Insert("spisfun", "ixs_spi", SpravniArchiv, "ixs_fun", Archivar);
			db.Insert("spisfun", "ixs_spi", SpisovnaOdboru, "ixs_fun", Archivar);
			db.Insert("wflspid", "ixp", Dokument, "priz_spis", 0, "vec", "Žádost o stavební povolení", "ixs_su", Odbor, "ixs_fun", Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2024", "spis_znak", "101.1", "skar_znak", "A", "skar_lhuta", 10);
			db.Insert("wflspid", "ixp", Spis, "priz_spis", 1, "vec", "Územní řízení Na Výsluní", "ixs_su", Odbor, "ixs_fun", Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2024", "spis_znak", "101.1", "skar_znak", "A", "skar_lhuta", 10);
			// ixp_spis ties this document to the Spis row above, the only row with priz_spis 1.
			db.Insert("wflspid", "ixp", DokumentVeSpisu, "priz_spis", 0, "ixp_spis", Spis, "vec", "Oznámení o zahájení řízení", "ixs_su", Odbor, "ixs_fun", Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2024", "spis_znak", "101.1", "skar_znak", "A", "skar_lhuta", 10);
			db.Insert("wflspid", "ixp", NeevidDokument, "priz_spis", 0, "vec", "Neevidovaná korespondence", "ixs_su", Odbor, "ixs_fun", Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 1, "spis_pl", "SP2024", "spis_znak", "101.1", "skar_znak", "S", "skar_lhuta", 5);
			// rok_skartace 2025 equals the 2015 of dat_vzniku plus skar_lhuta 10. stav_sul 20 is
			// the code that spicsul below names Uloženo ve spisovně.
			db.Insert("spizup", "ixs_zup", Balik, "ixs_spi_akt", SpravniArchiv, "ixs_fun_akt", Archivar, "nazev", "Stavební řízení 2014", "stav_sul", 20, "priz_vyp", 0,
				"priz_skn", 0, "kod_tyz", 40, "spis_pl", "SP2014", "spis_znak", "101.1", "skar_znak", "A", "skar_lhuta", 10, "rok_skartace", 2025, "dat_vzniku", new DateTime(2015, 1, 5));
			foreach (string[] dok in new[] { new[] { DokumentVBaliku, "Stavební povolení Lipová 12" }, new[] { DokumentVBaliku2, "Kolaudační souhlas Lipová 12" } })
			{
				// Both documents take the balik's ixs_zup, its spisovna and its stav_sul 20, so
				// they agree with the balik row.
				db.Insert("wflspid", "ixp", dok[0], "priz_spis", 0, "vec", dok[1], "ixs_su", Odbor, "ixs_fun", Archivar, "ixs_spi", SpravniArchiv, "ixs_zup", Balik,
					"stav_pis", 3, "stav_sul", 20, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2014", "spis_znak", "101.1", "skar_znak", "A", "skar_lhuta", 10);
				// poradi is read before the insert, so with spivzup empty the first document gets
				// 1 and the second gets 2. The count covers the whole table, so numbering is per
				// balik only while one balik has rows there.
				db.Insert("spivzup", "ixs_zup", Balik, "ixp", dok[0], "poradi", db["spivzup"].Rows.Count + 1, "priz_neevid", 0);
			}
			Ciselnik(db, "spicsul", "stav_sul", 0, "U uživatele", 10, "V přípravě", 16, "Přiděleno spisovně", 17, "Přiděleno spisovně", 20, "Uloženo ve spisovně",
				30, "Ztraceno ve spisovně", 90, "Stornováno");
			Ciselnik(db, "spicvyp", "priz_vyp", 0, "Nevypůjčeno", 1, "Vypůjčeno", 5, "Ztraceno");
			Ciselnik(db, "spicskn", "priz_skn", 0, "Nezařazeno");
			return db;
		}

		/// <summary>
		/// Inserts alternating code and name arguments as rows of a code list. No arguments insert
		/// nothing, and an odd count throws IndexOutOfRangeException when the name after the last
		/// code is read.
		/// </summary>
		static void Ciselnik(GSpiDatabase db, string table, string column, params object[] kodNazev)
		{
			for (int i = 0; i < kodNazev.Length; i += 2)
				db.Insert(table, column, kodNazev[i], "nazev", kodNazev[i + 1]);
		}

		/// <summary>Přihlášený uživatel po inicializační sekvenci s danou aktivní spisovnou.</summary>
		public static GUserProcess Start(string ixsSpi = SpravniArchiv)
		{
			// Passing ixs_spi sets that spisovna as active rather than offering the choice. The
			// default is SpravniArchiv.
			GUserProcess userProcess = SignIn();
			GInitialSequenceCommon.Start(new GInitialSequenceContext(userProcess, new Dictionary<string, string> { { "ixs_spi", ixsSpi } }));
			return userProcess;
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
