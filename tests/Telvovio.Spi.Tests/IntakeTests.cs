/*
 * Tests moving documents, files and packages into, between and out of archives against the example
 * database. Each test reseeds with D.Seed, starts a user process with D.Start and adds rows of its
 * own through Dokument and Balik. It then drives the intake, hand-over, storage and recount list
 * classes, and checks the results either from their returned lists or by reading table rows back
 * through Radek and Hodnota. The helpers write straight into the wflspid and spizup tables, so
 * every list class created in the same test sees those rows. Steps depend on order: items must be
 * on the intake list before the check and the takeover, and a package must be taken over before it
 * can be stored, handed on or taken out.
 */
using System;
using System.IO;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Client;
using Telvovio.Spi.Example;
using Telvovio.Spi.Interface;
using GSpiDatabase = Telvovio.Spi.Server.GSpiDatabase;
using Telvovio.Wfl.Interface;
using Xunit;
using D = Telvovio.Spi.Example.GExampleData;

namespace Telvovio.Spi.Tests
{
	/// <summary>Převzetí do spisovny, předání mezi spisovnami, uložení, seznam pro přepočet roku skartace.</summary>
	public class IntakeTests
	{
		/// <summary>
		/// Ids of rows the tests insert themselves, next to the ones D.Seed provides.
		/// </summary>
		const string Dok10 = "DOK000000010", Dok11 = "DOK000000011", Spis2 = "SPIS00000002", Ulm1 = "ULM000000001", Ulm2 = "ULM000000002";

		/// <summary>
		/// Read on every access rather than cached, so it always follows the database that is
		/// current when the test runs.
		/// </summary>
		static GSpiDatabase Db { get { return GSpiDatabase.Current; } }

		static System.Data.DataRow Radek(string table, string column, string value)
		{
			// Single throws when no row or more than one row matches. The string cast throws on a
			// DBNull cell, so the column searched must be filled in every row.
			return Db[table].Rows.Cast<System.Data.DataRow>().Single(r => (string)r[column] == value);
		}

		/// <summary>
		/// Returns the raw boxed cell, so callers compare against boxed shorts such as (short)1 or
		/// against DBNull.Value; an int literal would not be equal.
		/// </summary>
		static object Hodnota(string ixp, string column) { return Radek("wflspid", "ixp", ixp)[column]; }

		/// <summary>Dokument útvaru, jak jej zadal modul Wfl.</summary>
		static void Dokument(string ixp, int dnuZpet, string spisZnak = "101.1", string ixpSpis = null, int sVyriz = 1, int typAg = 0)
		{
			// priz_spis becomes 1 only for ids starting with "SPIS". dat_zmena is the run time
			// minus dnuZpet days, so date filters are relative to today. s_uzav copies sVyriz, so
			// a row made with sVyriz 0 is both unresolved and unclosed, which is why the expected
			// messages always name both states.
			Db.Insert("wflspid", "ixp", ixp, "priz_spis", ixp.StartsWith("SPIS") ? 1 : 0, "ixp_spis", ixpSpis, "vec", "Věc " + ixp, "ixs_su", D.Odbor, "ixs_fun", D.Archivar,
				"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2024", "spis_znak", spisZnak, "skar_znak", "S", "skar_lhuta", 5,
				"dat_zmena", DateTime.Now.AddDays(-dnuZpet), "s_vyriz", sVyriz, "s_uzav", sVyriz, "typ_ag", typAg, "s_ssl", 1, "stav_pis", 10);
		}

		static void Balik(string ixsZup, string ixsSpi, int stavSul, int prizSkn = 0, string ixsUlm = null, int prizVyp = 0)
		{
			// stavSul is stored as given as the package state, and rok_predani_spra is fixed at
			// 2024. For example, a filter of that year at most 2025 keeps the package and one of
			// at most 2020 drops it.
			Db.Insert("spizup", "ixs_zup", ixsZup, "nazev", "Balík " + ixsZup, "ixs_spi_akt", ixsSpi, "ixs_fun_akt", D.Archivar, "stav_sul", stavSul, "priz_skn", prizSkn,
				"priz_vyp", prizVyp, "ixs_ulm", ixsUlm, "rok_predani_spra", 2024);
		}

		/// <summary>
		/// Sorted so that the assertions do not depend on the order the list class returns; the
		/// expected arrays are written in that sorted order.
		/// </summary>
		static string[] Ixp(DokSpisListDataSet.SeznamDataTable table) { return table.Select(r => r.ixp.Value).OrderBy(s => s).ToArray(); }

		static string[] Seznam(GKPrevzetiLists prevzeti, GSeznamKPrevzetiDoSpisovnyFilterDto filter)
		{
			bool nadLimitem;
			string dotaz;
			// The over-limit flag and the prompt text are thrown away here; only the limit test
			// reads them.
			return Ixp(prevzeti.SeznamDokumentuASpisu(filter, out nadLimitem, out dotaz));
		}

		/// <summary>
		/// Wraps plain ids as GString for the methods that take id arrays.
		/// </summary>
		static GString[] G(params string[] ids) { return ids.Select(s => new GString(s)).ToArray(); }

		[Fact]
		public void DocumentsAndAFileListedAddedFromAFileAndTakenOver()
		{
			D.Seed();
			GUserProcess up = D.Start();
			// Dok10 uses 101.1.2, below 101.1, so it only shows up once subordinate marks are
			// included. Dok11 uses 102, so no mark filter here matches it.
			Dokument(Dok10, 1, "101.1.2");
			Dokument(Dok11, 30, "102");
			// The seeded document and file are made resolved and closed, 20 and 2 days back, so
			// they fall on opposite sides of the date filter below.
			GSpiDatabase.Set(Radek("wflspid", "ixp", D.Dokument), "dat_zmena", DateTime.Now.AddDays(-20), "s_vyriz", 1, "s_uzav", 1);
			GSpiDatabase.Set(Radek("wflspid", "ixp", D.Spis), "dat_zmena", DateTime.Now.AddDays(-2), "s_vyriz", 1, "s_uzav", 1);
			// The document inside the file is left resolved but not closed, which is the cause of
			// the warning the check before takeover expects.
			GSpiDatabase.Set(Radek("wflspid", "ixp", D.DokumentVeSpisu), "s_vyriz", 1, "s_uzav", 0);
			GKPrevzetiLists prevzeti = new GKPrevzetiLists(up);

			GSeznamKPrevzetiDoSpisovnyFilterDto podleZnaku = new GSeznamKPrevzetiDoSpisovnyFilterDto { TypSeznamu = TypDokSpisKPrevzeti.IdentCislo, SpPlan = "SP2024", SpZnak = "101.1" };
			// The exact-mark filter expects only items marked 101.1, and the document inside the
			// file is not listed on its own.
			Assert.Equal(new[] { D.Dokument, D.Spis }, Seznam(prevzeti, podleZnaku));
			podleZnaku.VcetnePodrizeneSpZnaky = true;
			Assert.Equal(new[] { D.Dokument, Dok10, D.Spis }, Seznam(prevzeti, podleZnaku));
			// The window runs from 3 to 1 days back. Dok10 (1 day) and the file (2 days) fall
			// inside it; the document (20 days) and Dok11 (30 days) do not.
			GSeznamKPrevzetiDoSpisovnyFilterDto podleData = new GSeznamKPrevzetiDoSpisovnyFilterDto { Datum = new GIntervalDto<GDate>(new GDate(DateTime.Today.AddDays(-3)), new GDate(DateTime.Today.AddDays(-1))) };
			Assert.Equal(new[] { Dok10, D.Spis }, Seznam(prevzeti, podleData));

			string soubor = Path.Combine(Path.GetTempPath(), "pid_" + Guid.NewGuid().ToString("N") + ".txt");
			// Five lines: an unknown id, Dok10, an empty line, the file, and Dok10 again. The
			// expected text counts 4 items, so the empty line is not counted. Only 2 are added,
			// which leaves out the unknown id and the repeated Dok10.
			File.WriteAllText(soubor, "NEZNAMY00001\r\n" + Dok10 + "\r\n\r\n" + D.Spis + "\r\n" + Dok10 + "\r\n");
			var ids = new System.Collections.Generic.List<GString>();
			GSuFunRefDto predavajici = null;
			string info;
			TypVysledkuOperace vysledek;
			// predavajici goes in as null by ref and is expected to come back with the
			// handing-over unit taken from the loaded items.
			prevzeti.NactiDataZeSouboru(soubor, ids, out info, ref predavajici, out vysledek);
			File.Delete(soubor);
			Assert.Equal(TypVysledkuOperace.SuccessWithWarnings, vysledek);
			Assert.Equal("Do seznamu bylo přidáno 2 z 4 položek.", info);
			Assert.Equal(D.Odbor, predavajici.ixs_su.Value);
			// Adds the seeded document by id under the unit that was just read, which gives the
			// three chosen items.
			prevzeti.AddDoSeznamuDokumentCiSpis(GSpiClientCommon.CreateFiltersKPrevzetiDlePID(D.Dokument, predavajici.ixs_su, new GInt16(0)));
			GSeznamKPrevzetiDoSpisovnyFilterDto podleIxs = new GSeznamKPrevzetiDoSpisovnyFilterDto { TypSeznamu = TypDokSpisKPrevzeti.Ixs };
			Assert.Equal(new[] { D.Dokument, Dok10, D.Spis }, Seznam(prevzeti, podleIxs));
			// The result is ignored; the next line expects that listing with another filter leaves
			// the saved temp-table selection of three items unchanged.
			Seznam(prevzeti, podleZnaku);
			Assert.Equal(new[] { D.Dokument, Dok10, D.Spis }, Ixp(prevzeti.SeznamDokumentuASpisuZTempTabulky()));
			Assert.Equal(3, prevzeti.GetAktualDokSpisSpitspiData().Rows.Count);
			// Only a warning is expected, naming an unclosed document, so the takeover below still
			// goes ahead.
			GResultInfo kontrola = prevzeti.KontrolaPredPrevzetimEntitDoSpisovny(new GKontrolaPredPrevzetimFilterDto { IxsSuPredavajici = D.Odbor });
			Assert.Equal(TypVysledkuOperace.Warning, kontrola.Vysledek);
			Assert.Equal("dokument DOK000000002 není uzavřen.", kontrola.Info);

			GString balik = GString.Null;
			// Takes over exactly what the temp table holds; balik starts null and is passed by
			// ref.
			prevzeti.PrevzitDokumentyASpisyDoSpisovny(G(Ixp(prevzeti.SeznamDokumentuASpisuZTempTabulky())), D.Odbor, D.Archivar, ref balik, GString.Null, TypPrevzetiDoSpisovny.DoSpisovny, true);
			// Once taken over, the items are expected to drop out of both intake lists.
			Assert.Empty(Seznam(prevzeti, podleIxs));
			Assert.Empty(Seznam(prevzeti, podleZnaku));
			// The document inside the file was never listed itself, but it is expected to be
			// stored in the administrative archive together with its file.
			foreach (string ixp in new[] { D.Dokument, Dok10, D.Spis, D.DokumentVeSpisu })
			{
				Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, Hodnota(ixp, "stav_sul"));
				Assert.Equal(D.SpravniArchiv, Hodnota(ixp, "ixs_spi"));
			}
			// The takeover is expected to close the document inside the file, which had s_uzav 0
			// before.
			Assert.Equal((short)1, Hodnota(D.DokumentVeSpisu, "s_uzav"));

			// kontrola vyřízení a uzavření spisu s nevyřízeným dokumentem
			Dokument(Spis2, 0);
			// A new file with one unresolved document; the file itself counts as resolved, and the
			// status check is expected to report the document inside it instead.
			Dokument("DOK000000012", 0, ixpSpis: Spis2, sVyriz: 0);
			// Discards stand in for the over-limit flag and prompt, which are not needed here.
			DokSpisListDataSet.SeznamRow spis = prevzeti.SeznamDokumentuASpisu(podleZnaku, out _, out _).Single(r => r.ixp.Value == Spis2);
			bool vyrizeno, uzavreno;
			string hlaska;
			prevzeti.GetStavVyrizeniAUzavreni(spis, out vyrizeno, out uzavreno, out hlaska);
			Assert.False(vyrizeno);
			Assert.False(uzavreno);
			// Both messages for the one document come back joined with Environment.NewLine.
			Assert.Equal("dokument DOK000000012 není vyřízen." + Environment.NewLine + "dokument DOK000000012 není uzavřen.", hlaska);
		}

		[Fact]
		public void RulesOfTheIntakeListAndTheTakeOver()
		{
			D.Seed();
			GUserProcess up = D.Start();
			GKPrevzetiLists prevzeti = new GKPrevzetiLists(up);
			// z jiné agendy: datum změny od - do (celý poslední den), typ agendy
			Dokument(Dok10, 5, typAg: 50);
			// Dok11 lies 15 days back, before the window below. DOK000000012 has agenda type 60.
			// Documents 14 and 15 get exact times at 10:00 two days and one day ago.
			Dokument(Dok11, 15, typAg: 50);
			Dokument("DOK000000012", 0, typAg: 60);
			Dokument("DOK000000014", 0, typAg: 50);
			Dokument("DOK000000015", 0, typAg: 50);
			GSpiDatabase.Set(Radek("wflspid", "ixp", "DOK000000014"), "dat_zmena", DateTime.Today.AddDays(-2).AddHours(10));
			GSpiDatabase.Set(Radek("wflspid", "ixp", "DOK000000015"), "dat_zmena", DateTime.Today.AddDays(-1).AddHours(10));
			GSeznamKPrevzetiDoSpisovnyFilterDto agenda = new GSeznamKPrevzetiDoSpisovnyFilterDto
			{
				TypSeznamu = TypDokSpisKPrevzeti.PrijateZAgendy,
				Datum = new GIntervalDto<GDate>(new GDate(DateTime.Today.AddDays(-10)), new GDate(DateTime.Today.AddDays(-2)))
			};
			// The end date is inclusive for the whole day, so 14, at 10:00 on the last day, is in
			// and 15 is out. DOK000000012 is excluded by its date even before its type is checked.
			Assert.Equal(new[] { Dok10, "DOK000000014" }, Seznam(prevzeti, agenda));
			agenda.Datum = null;
			agenda.TypAg = new GInt16(60);
			// With no date, the type filter 60 leaves only DOK000000012.
			Assert.Equal(new[] { "DOK000000012" }, Seznam(prevzeti, agenda));

			// kontrola před převzetím: prázdný seznam, nevyřízený dokument, jiný předávající
			Assert.Equal(TypVysledkuOperace.Error, prevzeti.KontrolaPredPrevzetimEntitDoSpisovny(new GKontrolaPredPrevzetimFilterDto()).Vysledek);
			Dokument("DOK000000013", 0, sVyriz: 0);
			// An unresolved document added by id under the user's own unit.
			prevzeti.AddDoSeznamuDokumentCiSpis(GSpiClientCommon.CreateFiltersKPrevzetiDlePID("DOK000000013", D.Odbor, new GInt16(1)));
			GResultInfo kontrola = prevzeti.KontrolaPredPrevzetimEntitDoSpisovny(new GKontrolaPredPrevzetimFilterDto());
			Assert.Equal(TypVysledkuOperace.Warning, kontrola.Vysledek);
			Assert.Equal("dokument DOK000000013 není vyřízen." + Environment.NewLine + "dokument DOK000000013 není uzavřen.", kontrola.Info);
			// A check naming a handing-over unit other than that of the listed items is expected
			// to turn into an error.
			Assert.Equal(TypVysledkuOperace.Error, prevzeti.KontrolaPredPrevzetimEntitDoSpisovny(new GKontrolaPredPrevzetimFilterDto { IxsSuPredavajici = D.Organizace }).Vysledek);

			// ručně nelze přidat dokument ve spisu, neevidovaný ani dokument jiného předávajícího
			foreach (var filtry in new[] { GSpiClientCommon.CreateFiltersKPrevzetiDlePID(D.DokumentVeSpisu, D.Odbor, new GInt16(0)),
				GSpiClientCommon.CreateFiltersKPrevzetiDlePID(D.NeevidDokument, D.Odbor, new GInt16(0)), GSpiClientCommon.CreateFiltersKPrevzetiDlePID(D.Dokument, D.Organizace, new GInt16(0)) })
				Assert.Throws<GException>(() => prevzeti.AddDoSeznamuDokumentCiSpis(filtry));
			// The three rejected additions leave the earlier selection untouched.
			Assert.Equal(new[] { "DOK000000013" }, Ixp(prevzeti.SeznamDokumentuASpisuZTempTabulky()));

			// soubor bez známých PID, chybějící soubor
			string soubor = Path.Combine(Path.GetTempPath(), "pid_" + Guid.NewGuid().ToString("N") + ".txt");
			// Both ids are on one line; the expected count of 2 shows a space separates items just
			// as a line break does.
			File.WriteAllText(soubor, "NEZNAMY00001 NEZNAMY00002");
			GSuFunRefDto predavajici = null;
			string info;
			TypVysledkuOperace vysledek;
			prevzeti.NactiDataZeSouboru(soubor, new System.Collections.Generic.List<GString>(), out info, ref predavajici, out vysledek);
			File.Delete(soubor);
			Assert.Equal(TypVysledkuOperace.Warning, vysledek);
			Assert.Equal("Do seznamu nebyla přidána žádná z 2 položek.", info);
			// This read happens after the file was deleted, so a missing file must throw with that
			// code and not return a warning.
			Assert.Equal(23900010, Assert.Throws<GException>(() => prevzeti.NactiDataZeSouboru(soubor, new System.Collections.Generic.List<GString>(), out info, ref predavajici, out vysledek)).Code);

			// limit seznamu
			Db.SetParameter("spi_limit_prevzeti", 1);
			// With the limit at 1, the list is cut to one row, the over-limit flag is set, and the
			// prompt is built from two resource texts joined by a newline; the parameter is then
			// cleared again.
			bool nadLimitem;
			string dotaz;
			Assert.Single(prevzeti.SeznamDokumentuASpisu(new GSeznamKPrevzetiDoSpisovnyFilterDto(), out nadLimitem, out dotaz));
			Assert.True(nadLimitem);
			Assert.Equal(GResources.GetResourceText(23120252) + Environment.NewLine + GResources.GetResourceText(23120253), dotaz);
			Db.SetParameter("spi_limit_prevzeti", null);

			// převzetí do nového balíku; bez PID a bez funkce nelze; převzaté znovu převzít nelze
			GString balik = GString.Null;
			// An empty id array and a null function are each expected to throw before anything is
			// taken over.
			Assert.Throws<GException>(() => prevzeti.PrevzitDokumentyASpisyDoSpisovny(new GString[0], D.Odbor, D.Archivar, ref balik, GString.Null, TypPrevzetiDoSpisovny.DoSpisovny, false));
			Assert.Throws<GException>(() => prevzeti.PrevzitDokumentyASpisyDoSpisovny(G(D.Dokument), D.Odbor, GString.Null, ref balik, GString.Null, TypPrevzetiDoSpisovny.DoSpisovny, false));
			// Taking over into a new package with storage place Ulm1 is expected to return the new
			// package id through balik. The package belongs to the administrative archive and has
			// one content row per given id. The file row points to it, and Ulm1 is carried down to
			// the document inside the file.
			prevzeti.PrevzitDokumentyASpisyDoSpisovny(G(D.Dokument, D.Spis), D.Odbor, D.Archivar, ref balik, Ulm1, TypPrevzetiDoSpisovny.DoNovehoBaliku, false);
			Assert.False(balik.IsNullOrEmpty);
			Assert.Equal(D.SpravniArchiv, Radek("spizup", "ixs_zup", balik.Value)["ixs_spi_akt"]);
			Assert.Equal(2, Db["spivzup"].Rows.Cast<System.Data.DataRow>().Count(r => (string)r["ixs_zup"] == balik.Value));
			Assert.Equal(balik.Value, Hodnota(D.Spis, "ixs_zup"));
			Assert.Equal(Ulm1, Hodnota(D.DokumentVeSpisu, "ixs_ulm"));
			// A document already taken over cannot be taken over again.
			Assert.Throws<GException>(() => prevzeti.PrevzitDokumentyASpisyDoSpisovny(G(D.Dokument), D.Odbor, D.Archivar, ref balik, GString.Null, TypPrevzetiDoSpisovny.DoSpisovny, false));
		}

		[Fact]
		public void FilterSettingsSurviveSaveAndLoad()
		{
			D.Seed();
			GUserProcess up = D.Start();
			GKPrevzetiLists prevzeti = new GKPrevzetiLists(up);
			GSeznamKPrevzetiDoSpisovnyFilterDto ulozit = new GSeznamKPrevzetiDoSpisovnyFilterDto
			{
				Vlastni = true, IxsSuPredavajici = D.Odbor, TypPrevzeti = TypPrevzetiDoSpisovny.DoNovehoBaliku,
				Datum = new GIntervalDto<GDate>(new GDate(new DateTime(2024, 3, 1)), new GDate(new DateTime(2024, 3, 31)))
			};
			// Save and load under the same key and mode. IxsFunPredavajici was never set and is
			// expected back as an empty string, not null.
			prevzeti.SaveSettingsFiltru(ulozit, "prevzeti", TypRezimuPraceSeznamu.Spisovna);
			GSeznamKPrevzetiDoSpisovnyFilterDto nacteno = new GSeznamKPrevzetiDoSpisovnyFilterDto();
			prevzeti.GetSettingsFiltru(ref nacteno, "prevzeti", TypRezimuPraceSeznamu.Spisovna);
			Assert.True(nacteno.Vlastni);
			Assert.Equal(D.Odbor, nacteno.IxsSuPredavajici.Value);
			Assert.Equal(string.Empty, nacteno.IxsFunPredavajici.Value);
			Assert.Equal(TypPrevzetiDoSpisovny.DoNovehoBaliku, nacteno.TypPrevzeti);
			Assert.Equal(new DateTime(2024, 3, 1), nacteno.Datum.Start.Value);
			Assert.Equal(new DateTime(2024, 3, 31), nacteno.Datum.End.Value);
			// v režimu bez seznamu předání se typ převzetí neukládá ani nečte
			ulozit.TypPrevzeti = TypPrevzetiDoSpisovny.DoBaliku;
			// Saving in the mode without the hand-over list is expected to leave the stored
			// takeover type alone, so the earlier DoNovehoBaliku is still read back.
			prevzeti.SaveSettingsFiltru(ulozit, "prevzeti", TypRezimuPraceSeznamu.NezobrazovatSeznamPredaniDoSpisovny);
			prevzeti.GetSettingsFiltru(ref nacteno, "prevzeti", TypRezimuPraceSeznamu.Spisovna);
			Assert.Equal(TypPrevzetiDoSpisovny.DoNovehoBaliku, nacteno.TypPrevzeti);
			GSeznamKPrevzetiDoSpisovnyFilterDto prazdny = new GSeznamKPrevzetiDoSpisovnyFilterDto();
			// A key with nothing saved gives the default takeover type DoSpisovny.
			prevzeti.GetSettingsFiltru(ref prazdny, "jiny", TypRezimuPraceSeznamu.Spisovna);
			Assert.Equal(TypPrevzetiDoSpisovny.DoSpisovny, prazdny.TypPrevzeti);

			GKPredaniLists predani = new GKPredaniLists(up);
			predani.SaveSettingsFiltru(new GProSpravniArchivFilterDto { Vlastni = true, RokPredani = new GInt16(2031) }, "spra");
			// Without Vlastni, the saved year 1999 is expected to be read back as the current year
			// instead.
			predani.SaveSettingsFiltru(new GProSpravniArchivFilterDto { RokPredani = new GInt16(1999) }, "spra2");
			GProSpravniArchivFilterDto spra = new GProSpravniArchivFilterDto(), spra2 = new GProSpravniArchivFilterDto();
			predani.GetSettingsFiltru(ref spra, "spra");
			predani.GetSettingsFiltru(ref spra2, "spra2");
			Assert.True(spra.Vlastni);
			Assert.Equal((short)2031, spra.RokPredani.Value);
			Assert.Equal((short)DateTime.Now.Year, spra2.RokPredani.Value);
			predani.SaveSettingsFiltru(new GSpisovnaFilterDto { IxsSpi = D.SpisovnaOdboru, IxsFunSpi = D.Archivar }, "spi");
			GSpisovnaFilterDto spisovna = new GSpisovnaFilterDto();
			predani.GetSettingsFiltru(ref spisovna, "spi");
			Assert.Equal(D.SpisovnaOdboru, spisovna.IxsSpi.Value);
			Assert.Equal(D.Archivar, spisovna.IxsFunSpi.Value);
		}

		[Fact]
		public void PackageHandedOverBetweenArchives()
		{
			D.Seed();
			// The user works in the department archive. Ulm1 belongs to that archive. Package 1 is
			// stored there, and package 2 is also on loan (priz_vyp 1).
			GUserProcess odbor = D.Start(D.SpisovnaOdboru);
			Db.Insert("spisulm", "ixs_ulm", Ulm1, "ixs_spi", D.SpisovnaOdboru);
			Balik("ZUP000000001", D.SpisovnaOdboru, 20, ixsUlm: Ulm1);
			Balik("ZUP000000002", D.SpisovnaOdboru, 20, prizVyp: 1);
			GKUlozeniLists ulozeni = new GKUlozeniLists(odbor);
			GString zup = "ZUP000000001";
			GString balik = GString.Null;
			// The file is first taken into the department archive and only then put into package
			// 1, so that the package has content to hand over.
			new GKPrevzetiLists(odbor).PrevzitDokumentyASpisyDoSpisovny(G(D.Spis), D.Odbor, D.Archivar, ref balik, GString.Null, TypPrevzetiDoSpisovny.DoSpisovny, false);
			ulozeni.VlozitDoBaliku(G(D.Spis), zup);

			GKPredaniLists predani = new GKPredaniLists(odbor);
			Assert.Equal(new[] { "ZUP000000001" }, predani.SeznamDoSpisovny().Select(r => r.ixs_zup.Value));
			// The package's handover year 2024 fits a limit of at most 2025 but not one of at most
			// 2020.
			Assert.Single(predani.SeznamPripravenychProSpravniArch(G(Ulm1), new GFilter<FilSpiszup>(FilSpiszup.RokPredaniSpra, OperatorEnum.lessEqual, new GInt16(2025))));
			Assert.Empty(predani.SeznamPripravenychProSpravniArch(G(Ulm1), new GFilter<FilSpiszup>(FilSpiszup.RokPredaniSpra, OperatorEnum.lessEqual, new GInt16(2020))));
			// Handing over the package on loan, or handing over without a function, is expected to
			// throw.
			Assert.Throws<GException>(() => predani.PredatBalikyZeSpisovnyDoSpisovny(G("ZUP000000002"), D.SpravniArchiv, D.Archivar, true));
			Assert.Throws<GException>(() => predani.PredatBalikyZeSpisovnyDoSpisovny(new[] { zup }, D.SpravniArchiv, GString.Null, true));
			// After the hand-over the package is expected to be in state Predano with the target
			// archive set and its storage place cleared. It then leaves the department's outgoing
			// list, and the department's incoming list stays empty.
			predani.PredatBalikyZeSpisovnyDoSpisovny(new[] { zup }, D.SpravniArchiv, D.Archivar, true);
			GSpitpreDataSet.SeznamRow predany = predani.GetAktualSpitpreData().Single();
			Assert.Equal((short)SpicsulEnum.Predano, predany.stav_sul.Value);
			Assert.Equal(D.SpravniArchiv, predany.ixs_spi_do.Value);
			Assert.True(predany.ixs_ulm.IsNull);
			Assert.Empty(predani.SeznamDoSpisovny());
			Assert.Empty(new GKPrevzetiLists(odbor).SeznamZeSpisovny());

			// The receiving archive's user sees the package as incoming and takes it over. The
			// package then belongs to that archive, and so does the document inside the file it
			// holds.
			GUserProcess archiv = D.Start(D.SpravniArchiv);
			GKPrevzetiLists prevzeti = new GKPrevzetiLists(archiv);
			Assert.Equal(new[] { "ZUP000000001" }, prevzeti.SeznamZeSpisovny().Select(r => r.ixs_zup.Value));
			prevzeti.PrevzitBalikyZeSpisovnyDoSpisovny(new[] { zup }, D.SpravniArchiv, D.Archivar, true);
			GSpitpreDataSet.SeznamRow prevzaty = prevzeti.GetAktualSpitpreData().Single();
			Assert.Equal(D.SpravniArchiv, prevzaty.ixs_spi_akt.Value);
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, prevzaty.stav_sul.Value);
			Assert.Empty(prevzeti.SeznamZeSpisovny());
			GDetailBaliku detail = new GDetailBaliku(archiv);
			detail.ReadDetailBaliku(zup);
			Assert.Equal(D.SpravniArchiv, detail.IxsSpiAkt.Value);
			Assert.Equal("Správní archiv", detail.NazevSpisovnyAkt.Value);
			Assert.Contains("ZUP000000001", new GKPredaniLists(archiv).SeznamDoSpisovny().Select(r => r.ixs_zup.Value));
			Assert.Equal(D.SpravniArchiv, Hodnota(D.DokumentVeSpisu, "ixs_spi"));

			// balík připravený k předání útvarem převezme spisovna, které je určen
			Balik("ZUP000000003", D.SpravniArchiv, 13);
			// Packages 3 and 4 are both prepared for hand-over, but for different archives. Dok10,
			// which is unresolved, is placed in package 3 directly through spivzup.
			Balik("ZUP000000004", D.SpisovnaOdboru, 13);
			Dokument(Dok10, 0, sVyriz: 0);
			Db.Insert("spivzup", "ixs_zup", "ZUP000000003", "ixp", Dok10, "poradi", 1, "priz_neevid", 0);
			// Only the package meant for this user's archive is listed, and taking over the other
			// one is expected to throw.
			Assert.Equal(new[] { "ZUP000000003" }, prevzeti.SeznamPripravenychBaliku().Select(r => r.ixs_zup.Value));
			Assert.Throws<GException>(() => prevzeti.PrevzitBalikDoSpisovny(D.Odbor, D.Archivar, "ZUP000000004", false));
			// Taking over the prepared package is expected to store its unresolved document and
			// close it.
			prevzeti.PrevzitBalikDoSpisovny(D.Odbor, D.Archivar, "ZUP000000003", true);
			Assert.Empty(prevzeti.SeznamPripravenychBaliku());
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, Hodnota(Dok10, "stav_sul"));
			Assert.Equal((short)1, Hodnota(Dok10, "s_uzav"));
		}

		[Fact]
		public void StoringInTheArchiveAndInAPackage()
		{
			D.Seed();
			GUserProcess up = D.Start();
			// Ulm1 lies in the administrative archive and Ulm2 in the department archive; package
			// 2 belongs to the department archive.
			Db.Insert("spisulm", "ixs_ulm", Ulm1, "ixs_spi", D.SpravniArchiv);
			Db.Insert("spisulm", "ixs_ulm", Ulm2, "ixs_spi", D.SpisovnaOdboru);
			Balik("ZUP000000002", D.SpisovnaOdboru, 20);
			GKPrevzetiLists prevzeti = new GKPrevzetiLists(up);
			GKUlozeniLists ulozeni = new GKUlozeniLists(up);
			GString zup = D.Balik, balik = GString.Null;
			// Storing an item that has not been taken over yet is expected to throw, so the
			// takeover must come first.
			Assert.Throws<GException>(() => ulozeni.UlozitDokumentyASpisy(G(D.Spis), new GUlozeniDto { ixs_ulm = Ulm1 }));
			prevzeti.PrevzitDokumentyASpisyDoSpisovny(G(D.Dokument, D.Spis), D.Odbor, D.Archivar, ref balik, GString.Null, TypPrevzetiDoSpisovny.DoSpisovny, false);

			// Storing the file is expected to pass the place and the location text down to the
			// document inside it.
			ulozeni.UlozitDokumentyASpisy(G(D.Spis), new GUlozeniDto { ixs_ulm = Ulm1, umisteni = "Regál 3" });
			Assert.Equal(Ulm1, Hodnota(D.DokumentVeSpisu, "ixs_ulm"));
			Assert.Equal("Regál 3", Hodnota(D.DokumentVeSpisu, "umisteni"));
			// Ulm2 belongs to another archive, so storing there throws; a null storage DTO throws
			// an argument-null exception.
			Assert.Throws<GException>(() => ulozeni.UlozitDokumentyASpisy(G(D.Dokument), new GUlozeniDto { ixs_ulm = Ulm2 }));
			Assert.Throws<GArgumentNullException>(() => ulozeni.UlozitBaliky(new[] { zup }, null));

			// ThrowsAny because only the base exception type is fixed when inserting into a
			// package of another archive.
			Assert.ThrowsAny<GException>(() => ulozeni.VlozitDoBaliku(G(D.Dokument), "ZUP000000002"));
			ulozeni.VlozitDoBaliku(G(D.Dokument), zup);
			// Only the seeded package, which has no storage place yet, is listed both unfiltered
			// and under the empty-place filter.
			Assert.Equal(new[] { D.Balik }, ulozeni.SeznamBaliku().Select(r => r.ixs_zup.Value));
			Assert.Equal(new[] { D.Balik }, ulozeni.SeznamBaliku(new GFilter<FilSpitzup>(FilSpitzup.IxsUlm, OperatorEnum.Equal, GString.Null)).Select(r => r.ixs_zup.Value));
			// Storing the package sets its place and, per the later asserts, the place and shelf
			// of the documents inside it.
			ulozeni.UlozitBaliky(new[] { zup }, new GUlozeniDto { ixs_ulm = Ulm1, police = "2" });
			Assert.Equal(Ulm1, ulozeni.GetAktualSpitzupData().Single().ixs_ulm.Value);
			GDetailBaliku detail = new GDetailBaliku(up);
			detail.ReadDetailBaliku(zup);
			Assert.Equal(Ulm1, detail.IxsUlm.Value);
			Assert.Empty(ulozeni.SeznamBaliku(new GFilter<FilSpitzup>(FilSpitzup.IxsUlm, OperatorEnum.Equal, GString.Null)));
			Assert.Equal("2", Hodnota(D.Dokument, "police"));
			Assert.Equal(Ulm1, Hodnota(D.DokumentVBaliku, "ixs_ulm"));

			// Changing the mark of the file passes the new mark to its document and keeps the plan
			// SP2024.
			ulozeni.ZmenitSpisovyZnak(G(D.Spis), new ZmenaSpisZnakuStru { SpZnak = "102.3" });
			Assert.Equal("102.3", Hodnota(D.DokumentVeSpisu, "spis_znak"));
			Assert.Equal("SP2024", Hodnota(D.DokumentVeSpisu, "spis_pl"));
			GSeznamKPrevzetiDoSpisovnyFilterDto podleZnaku = new GSeznamKPrevzetiDoSpisovnyFilterDto { TypSeznamu = TypDokSpisKPrevzeti.IdentCislo, SpZnak = "102.3" };
			// Stored items are expected not to be on the intake list; taking the file out to
			// another unit puts it back there, moves its document to that unit and clears its
			// storage place.
			Assert.Empty(Seznam(prevzeti, podleZnaku));
			ulozeni.VyjmoutZeSpisovny(G(D.Spis), D.Organizace, D.Archivar, false);
			Assert.Equal(new[] { D.Spis }, Seznam(prevzeti, podleZnaku));
			Assert.Equal(D.Organizace, Hodnota(D.DokumentVeSpisu, "ixs_su"));
			Assert.Equal(DBNull.Value, Hodnota(D.DokumentVeSpisu, "ixs_ulm"));

			// Taking the package out empties the package list and sets its documents to Jinde;
			// handing the document on then sets it to Predano.
			ulozeni.VyjmoutBalikZeSpisovny(zup, D.Odbor, D.Archivar, true);
			Assert.Empty(ulozeni.SeznamBaliku());
			Assert.Equal((short)SpicsulEnum.Jinde, Hodnota(D.Dokument, "stav_sul"));
			ulozeni.PredatDokumentyASpisyDoSpisovny(G(D.Dokument), D.Odbor, D.Archivar);
			Assert.Equal((short)SpicsulEnum.Predano, Hodnota(D.Dokument, "stav_sul"));
			podleZnaku.SpZnak = "101.1";
			// The administrative archive's user is expected to see the handed-on document and the
			// package documents, while a department archive user sees only the package documents.
			Assert.Equal(new[] { D.Dokument, D.DokumentVBaliku, D.DokumentVBaliku2 }, Seznam(prevzeti, podleZnaku));
			Assert.Equal(new[] { D.DokumentVBaliku, D.DokumentVBaliku2 }, Seznam(new GKPrevzetiLists(D.Start(D.SpisovnaOdboru)), podleZnaku));
		}

		[Fact]
		public void PackagesForRecountFollowTheSwitch()
		{
			D.Seed();
			GUserProcess up = D.Start();
			// Packages 1 to 5 belong to the administrative archive with the given state and
			// priz_skn; package 6 belongs to the department archive.
			Balik("ZUP000000001", D.SpravniArchiv, 10);
			Balik("ZUP000000002", D.SpravniArchiv, 45, 1);
			Balik("ZUP000000003", D.SpravniArchiv, 20);
			Balik("ZUP000000004", D.SpravniArchiv, 30, 3);
			Balik("ZUP000000005", D.SpravniArchiv, 10, 1);
			Balik("ZUP000000006", D.SpisovnaOdboru, 10);
			GPrepocetRokuSkartaceLists prepocet = new GPrepocetRokuSkartaceLists(up);
			Func<bool, string[]> seznam = ve => prepocet.SeznamBaliku(new GPropocetRokuSkartaceFilterDto { IBalikyVeSkartNavrzich = ve }).Select(r => r.ixs_zup.Value).OrderBy(s => s).ToArray();
			// Off, the list expects packages 1 and 4. On, it adds 2 and 5, which both have
			// priz_skn 1. Package 3 (state 20) and package 6 (other archive) are in neither list.
			Assert.Equal(new[] { "ZUP000000001", "ZUP000000004" }, seznam(false));
			Assert.Equal(new[] { "ZUP000000001", "ZUP000000002", "ZUP000000004", "ZUP000000005" }, seznam(true));
			// A null filter is expected to throw with that code.
			Assert.Equal(23100452, Assert.Throws<GArgumentNullException>(() => prepocet.GetFilter(null)).Code);
		}
	}
}
