/*
 * Exercises the archive client actions end to end against the in-memory tables of
 * GSpiDatabase.Current. Each test starts from the example seed through Start. It then acts through
 * client objects such as GDetailBaliku, GAkceVeSpisovne and GVypujckyLists, and checks both the
 * values they return and the raw table rows read by Row and Col. Expected failures go through
 * Chyba, which returns the exception message, and expected texts are built from resource ids by
 * Text. This way each assertion compares against the same formatted string the code under test
 * produces. Tests that touch files first point a database parameter at a fresh folder from
 * TempDir.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Client;
using Telvovio.Spi.Client;
using Telvovio.Spi.Example;
using Telvovio.Spi.Interface;
using GSpiDatabase = Telvovio.Spi.Server.GSpiDatabase;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using Xunit;

namespace Telvovio.Spi.Tests
{
	/// <summary>Výpůjčky, přehled výpůjček, péče o uložené, skartační údaje, mazání metadat, fronta mazání souborů, SIP a DIP.</summary>
	public class ArchiveActionsTests
	{
		/// <summary>
		/// Several tests expect DokB1 and DokB2, the content of Balik, to follow package-level
		/// changes: lending, assignment, storage place, loss and notes. Spa is the archive that
		/// Start moves Dok into.
		/// </summary>
		const string Spa = GExampleData.SpravniArchiv, Balik = GExampleData.Balik, Dok = GExampleData.Dokument,
			DokB1 = GExampleData.DokumentVBaliku, DokB2 = GExampleData.DokumentVBaliku2;

		/// <summary>Seed, dokument DOK000000001 uložený ve správním archivu, přihlášení s aktivním správním archivem.</summary>
		static GUserProcess Start()
		{
			GExampleData.Seed();
			// Seed runs first so this change lands on fresh rows. Without it Dok keeps its seeded
			// state, and the tests that lend, lose or delete Dok get other answers.
			GSpiDatabase.Set(Row("wflspid", Dok), "stav_sul", 20, "ixs_spi", Spa);
			return GExampleData.Start();
		}

		static DataRow Row(string table, string id)
		{
			// The key column depends on the table: spizup uses ixs_zup, spisvyl uses ixs_vyl, and
			// every other table (wflspid, wflspidn) uses ixp. First throws when no row matches, so
			// a missing row fails the test instead of yielding null.
			return GSpiDatabase.Current[table].Rows.Cast<DataRow>().First(r => (string)r[table == "spizup" ? "ixs_zup" : table == "spisvyl" ? "ixs_vyl" : "ixp"] == id);
		}

		/// <summary>
		/// The raw boxed value comes back, so assertions must use the column's exact type:
		/// Assert.Equal((short)3, ...) passes, but an int 3 would not equal a stored short 3.
		/// </summary>
		static object Col(string table, string id, string column) { return Row(table, id)[column]; }

		static GDetailBaliku Detail(GUserProcess up)
		{
			// A new reader loaded from the database each time. Tests call Detail again after a
			// write to see the stored state, not values held by an older instance.
			var det = new GDetailBaliku(up);
			det.ReadDetailBaliku(Balik);
			return det;
		}

		/// <summary>
		/// Assert.Throws demands exactly GNonFatalException. Another exception type, or none at
		/// all, fails the test. The message is returned so the caller can compare it with Text.
		/// </summary>
		static string Chyba(Action action) { return Assert.Throws<GNonFatalException>(action).Message; }

		/// <summary>
		/// The resource text is formatted with the given arguments, e.g. Text(23190604, vyl) puts
		/// the slip id into the message.
		/// </summary>
		static string Text(int id, params object[] args) { return GResources.GetResourceText(id, args); }

		static string TempDir()
		{
			// Format "N" gives 32 hex digits without hyphens, so parallel or repeated runs never
			// share a folder. The folder is left on disk afterwards.
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void LendPackageAndDocumentReadSlipReturnOneLoseTheOther()
		{
			var up = Start();
			var det = Detail(up);
			// The return date set here, Today + 14, is checked below as the slip's datum_termin.
			GString vylBalik = det.VypujcitBalik(new GVypujceniDto { dat_vrac = DateTime.Today.AddDays(14) });
			// Dok is lent on its own slip, independent of the package loan.
			GString vylDok = det.VypujcitDokSpis(Dok, new GVypujceniDto(), TypFormyDokumentu.Fyzicky);

			Assert.True(det.Vypujceno);
			// Lending the package marks its content too: DokB1 gets priz_vyp 3 here and is
			// expected back at 0 after the return.
			Assert.Equal((short)3, Col("wflspid", DokB1, "priz_vyp"));
			Assert.Equal(vylBalik, det.GetVypujcniListekBaliku().ixs_vyl);
			var listek = new GVypujcniListekDet(up).Detail(vylBalik);
			Assert.Equal(Balik, listek.ixs_obj.Value);
			Assert.Equal("Stavební řízení 2014", listek.nazev.Value);
			Assert.Equal(GExampleData.Archivar, listek.funkce.Value);
			Assert.Equal(GExampleData.Odbor, listek.subjekt.Value);
			Assert.Equal(Spa, listek.spisovna.Value);
			Assert.Equal((short)1, listek.stav.Value);
			Assert.Equal(DateTime.Today.AddDays(14), listek.datum_termin.Value);

			// The package is read again before asserting, so Vypujceno reflects the stored return.
			det.VratitZVypujcku();
			det.ReadDetailBaliku(Balik);
			Assert.False(det.Vypujceno);
			Assert.Equal((short)0, Col("wflspid", DokB1, "priz_vyp"));
			// The returned package slip is expected in stav 15.
			Assert.Equal((short)15, new GVypujcniListekDet(up).Detail(vylBalik).stav.Value);

			// Losing the separate document loan: Dok's priz_vyp becomes 5 and its slip stav
			// becomes 20.
			det.ZtratitVypujckuDokSpis(Dok);
			Assert.Equal((short)5, Col("wflspid", Dok, "priz_vyp"));
			Assert.Equal((short)20, new GVypujcniListekDet(up).Detail(vylDok).stav.Value);
		}

		[Fact]
		public void LendingWhatIsLentLostOrOutsideTheArchiveGivesTheRulesAnswer()
		{
			var up = Start();
			var akce = new GAkceVeSpisovne(up);
			var det = Detail(up);
			// The package is lent first, so the checks below see it as lent.
			det.VypujcitBalik(new GVypujceniDto());

			string info;
			Assert.False(akce.JeMozneVypujcitZeSpisovny(new GEntitaKVypujceniInfoDto { stav_sul = 20, priz_vyp = 1 }, out info));
			// The rule check and the action must agree: the message of the refused loan equals the
			// info returned by JeMozneVypujcitZeSpisovny.
			Assert.Equal(info, Chyba(() => akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = Balik })));
			// položka vypůjčeného balíku (priz_vyp 3) ani dokument mimo spisovnu vypůjčit nelze
			Assert.Equal(Text(23120189, SpicvypEnum.SpisVypujcenPoTerminu), Chyba(() => det.VypujcitDokSpis(DokB1, new GVypujceniDto(), TypFormyDokumentu.Fyzicky)));
			// Start moves only Dok into the archive, so Spis is refused with SpicsulEnum.Jinde in
			// the message.
			Assert.Equal(Text(23120189, SpicsulEnum.Jinde), Chyba(() => akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = GExampleData.Spis })));

			// ztracený ve spisovně: nelze půjčit, po nalezení ano
			det.ZtratitDokSpisZeSpisovny(Dok, GDateTime.Null);
			Assert.Equal((short)SpicsulEnum.Ztraceno, Col("wflspid", Dok, "stav_sul"));
			// A second loss of an entity already lost is refused.
			Chyba(() => det.ZtratitDokSpisZeSpisovny(Dok, GDateTime.Null));
			Assert.Equal(Text(23120189, SpicsulEnum.Ztraceno), Chyba(() => akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = Dok })));
			det.VratitZtracenyDokSpisZeSpisovny(Dok, GDateTime.Null);
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, Col("wflspid", Dok, "stav_sul"));
			// Finding an entity that is not lost gives a literal message naming Dok, not a
			// resource text.
			Assert.Equal("Entita " + Dok + " není ztracena ve spisovně.", Chyba(() => det.VratitZtracenyDokSpisZeSpisovny(Dok, GDateTime.Null)));

			// ztracený z výpůjčky: nelze půjčit ani znovu ztratit, vrátit ano
			GString vyl = akce.VypujcitZeSpisovny(TypRezimuPraceSeznamu.SpisovnaDokspis, Dok, new GVypujceniDto(), TypFormyDokumentu.Fyzicky);
			// Lost from a loan with the reason "nenalezen". Lending again then names
			// SpisStratilem, and a second Ztratit names the slip via 23190604.
			akce.AkceSVypujckou(vyl, TypAkceSVypujckami.Ztratit, "nenalezen");
			Assert.Equal(Text(23120189, SpicvypEnum.SpisStratilem), Chyba(() => akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = Dok })));
			Assert.Equal(Text(23190604, vyl), Chyba(() => akce.AkceSVypujckou(vyl, TypAkceSVypujckami.Ztratit)));
			// Returning the lost loan clears Dok's priz_vyp. A second return of the same slip is
			// refused with 23190603.
			akce.AkceSVypujckou(vyl, TypAkceSVypujckami.Vratit);
			Assert.Equal((short)0, Col("wflspid", Dok, "priz_vyp"));
			Assert.Equal(Text(23190603, vyl), Chyba(() => akce.AkceSVypujckou(vyl, TypAkceSVypujckami.Vratit)));

			// vrácení nevypůjčeného balíku a žádost o výpůjčku
			det.VratitZVypujcku();
			det.ReadDetailBaliku(Balik);
			// The package was returned just above, so a second return is refused with 23120028.
			Assert.Equal(Text(23120028), Chyba(() => det.VratitZVypujcku()));
			// A loan request creates a slip in stav 0 but leaves Dok unlent (priz_vyp stays 0).
			GString zadost = akce.PodatZadostOVypujceniZeSpisovny(new GEntitaKVypujceniInfoDto { ixs_obj = Dok });
			Assert.Equal((short)0, new GVypujcniListekDet(up).Detail(zadost).stav.Value);
			Assert.Equal((short)0, Col("wflspid", Dok, "priz_vyp"));
		}

		[Fact]
		public void LoanListFilterDueDateChangeAndFilterSettings()
		{
			var up = Start();
			var akce = new GAkceVeSpisovne(up);
			// An internal loan due yesterday, so it counts as overdue today.
			GString poTerminu = akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = Balik, dat_vrac = DateTime.Today.AddDays(-1) });
			// An external loan to subject ESU000000001 with licence L1 and order 1, due two days
			// ago. It is used below to tell internal from external and to filter by subject.
			GString externi = akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = Dok, ixs_esu = "ESU000000001", licence = "L1", poradi_v = new GInt32(1), dat_vrac = DateTime.Today.AddDays(-2) });
			var service = up.CreateObject<IGVypujckyList>();
			var lists = new GVypujckyLists(up);
			// Builds filters from the model with GetFiltersSeznamVypujcek and runs them through
			// the list service. The slip ids are sorted so that comparisons do not depend on row
			// order.
			Func<GPrehledVypujcekFilterDto, string[]> seznam = m => service.List(new GServiceListRequest<FilSpisvyl>(lists.GetFiltersSeznamVypujcek(m).ToArray()))
				.Data.Select(d => d.ixs_vyl.Value).OrderBy(s => s).ToArray();
			var model = new GPrehledVypujcekFilterDto
			{
				TypSeznamuVypujcek = TypSeznamuVypujcekEnum.seznamAktualnichVypujcek, StavVypujceni = StavVypujceniEnum.prekroeno, TypVypujceni = TypVypujceniEnum.vypujckaVnitrni,
				Datum = new WflDateIntervalDto { start = DateTime.Today, end = DateTime.Today }
			};
			// With type set to internal, only the package loan is listed; the external Dok loan is
			// left out.
			Assert.Equal(new[] { poTerminu.Value }, seznam(model));
			model.TypVypujceni = TypVypujceniEnum.vypujckaExterni;
			Assert.Equal(new[] { externi.Value }, seznam(model));
			Assert.Equal(new[] { externi.Value }, seznam(new GPrehledVypujcekFilterDto { IxsVyl = externi }));

			// Moving the due date to Today + 7 means the loan is no longer overdue, so the next
			// overdue query is empty.
			lists.ZmenaTerminu(poTerminu, DateTime.Today.AddDays(7));
			model.TypVypujceni = TypVypujceniEnum.vypujckaVnitrni;
			Assert.Empty(seznam(model));
			Assert.Equal(DateTime.Today.AddDays(7), new GVypujcniListekDet(up).Detail(poTerminu).datum_termin.Value);
			// evidence v oběhu: výpůjčky útvaru uživatele (externí subjekt nemá útvar)
			model.TypSeznamuVypujcek = TypSeznamuVypujcekEnum.seznamVypujcek;
			model.StavVypujceni = StavVypujceniEnum.aktualni;
			// Both "aktualni" and "vypujceno" list only the package loan; the external loan is
			// absent, as the comment above explains.
			Assert.Equal(new[] { poTerminu.Value }, seznam(model));
			model.StavVypujceni = StavVypujceniEnum.vypujceno;
			Assert.Equal(new[] { poTerminu.Value }, seznam(model));
			// vlastní výpůjčky bez vnitřního subjektu: funkce a útvar přihlášeného
			model.Vlastni = true;
			model.InterniSubjekt = null;
			// With Vlastni set and no internal subject, the signed-in user's own function and unit
			// still select the package loan.
			Assert.Equal(new[] { poTerminu.Value }, seznam(model));
			// pohled útvaru: výpůjčky jeho balíků i dokumentů, i externím subjektům
			Assert.Equal(new[] { poTerminu.Value, externi.Value }, lists.SeznamVypujcekPohledUSU(new GFilter<FilWflhpis>[0]).Select(r => r.ixs_vyl.Value).ToArray());
			// An interval with neither start nor end is refused with a non-fatal exception.
			Chyba(() => lists.GetFiltersSeznamVypujcek(new GPrehledVypujcekFilterDto { Datum = new WflDateIntervalDto() }));

			akce.AkceSVypujckou(poTerminu, TypAkceSVypujckami.Vratit);
			// After the return, the due date can no longer be changed.
			Chyba(() => lists.ZmenaTerminu(poTerminu, DateTime.Today));
			model.TypSeznamuVypujcek = TypSeznamuVypujcekEnum.seznamVypujcekDofiltrovane;
			model.StavVypujceni = StavVypujceniEnum.vraceno;
			// The returned loan shows up under the "vraceno" state of the post-filtered list.
			Assert.Equal(new[] { poTerminu.Value }, seznam(model));

			// The saved filter settings are read back under the same key "PrehledVypujcek"; all
			// three set fields must survive the round trip.
			lists.SaveSettingsFiltru(new GPrehledVypujcekFilterDto { Vlastni = true, StavVypujceni = StavVypujceniEnum.posesani, TypVypujceni = TypVypujceniEnum.vypujckaExterni }, "PrehledVypujcek");
			var nacteny = new GPrehledVypujcekFilterDto();
			lists.GetSettingsFiltru(ref nacteny, "PrehledVypujcek");
			Assert.True(nacteny.Vlastni);
			Assert.Equal(StavVypujceniEnum.posesani, nacteny.StavVypujceni);
			Assert.Equal(TypVypujceniEnum.vypujckaExterni, nacteny.TypVypujceni);

			// externí subjekt: licence a pořadí z výpůjčky, filtr podle subjektu, licence a pořadí
			foreach (string ixp in new[] { GExampleData.Spis, GExampleData.NeevidDokument })
				GSpiDatabase.Set(Row("wflspid", ixp), "stav_sul", 20, "ixs_spi", Spa);
			// A second loan to the same subject ESU000000001 with licence L2, plus a loan to a
			// different subject ESU000000002 that reuses licence L1 and order 1.
			GString externi2 = akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = GExampleData.Spis, ixs_esu = "ESU000000001", licence = "L2", poradi_v = new GInt32(2), dat_vrac = DateTime.Today.AddDays(-1) });
			akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = GExampleData.NeevidDokument, ixs_esu = "ESU000000002", licence = "L1", poradi_v = new GInt32(1), dat_vrac = DateTime.Today.AddDays(-1) });
			model = new GPrehledVypujcekFilterDto
			{
				TypSeznamuVypujcek = TypSeznamuVypujcekEnum.seznamAktualnichVypujcek, StavVypujceni = StavVypujceniEnum.prekroeno, TypVypujceni = TypVypujceniEnum.vypujckaExterni,
				Datum = model.Datum, ExterniSubject = new GEsuIxsStruktura { IxsEsu = "ESU000000001", Lic = "L1", Poradi = new GInt32(1) }
			};
			// The full triple of subject, licence and order matches only the first external loan.
			Assert.Equal(new[] { externi.Value }, seznam(model));
			model.ExterniSubject = new GEsuIxsStruktura { IxsEsu = "ESU000000001" };
			// The subject alone matches both ESU000000001 loans, while the ESU000000002 loan stays
			// out even though it shares L1 and order 1.
			Assert.Equal(new[] { externi.Value, externi2.Value }, seznam(model));
		}

		[Fact]
		public void CustodyActionsChangeWhatTheNextReadShows()
		{
			var up = Start();
			var akce = new GAkceVeSpisovne(up);
			var db = GSpiDatabase.Current;
			// Puts the package into stav 15 as the starting point for assigning it to the
			// department archive.
			GSpiDatabase.Set(Row("spizup", Balik), "stav_sul", 15);
			akce.PridelitBalikSpisovne(Balik, GExampleData.SpisovnaOdboru, GDateTime.Null);
			var det = Detail(up);
			Assert.Equal((short)SpicsulEnum.Pridelen, det.StavSul.Value);
			// The mark is expected as "SO/", the current year, and then 1. The assignment also
			// reaches the content (DokB2).
			Assert.Equal("SO/" + DateTime.Today.Year + "/1", det.ZnackaZup.Value);
			Assert.Equal((short)SpicsulEnum.Pridelen, Col("wflspid", DokB2, "stav_sul"));
			// Assigning an already assigned package is refused.
			Chyba(() => akce.PridelitBalikSpisovne(Balik, GExampleData.SpisovnaOdboru, GDateTime.Null));
			akce.ZrusitPrideleniBalikuSpisovne(Balik, det.DatZmena);
			Assert.Equal((short)SpicsulEnum.Predano, Col("spizup", Balik, "stav_sul"));
			// After the assignment is cancelled, changing the retention mark is refused with
			// 23190613 naming the package.
			Assert.Equal(Text(23190613, Balik), Chyba(() => akce.ZmenitSkartacniZnak(Balik, "S", det.DatZmena)));

			// Sets stav 20 and the active archive on the package, and inserts a storage place
			// directly into spisulm, so storage can be set.
			GSpiDatabase.Set(Row("spizup", Balik), "stav_sul", 20, "ixs_spi_akt", Spa);
			db.Insert("spisulm", "ixs_ulm", "ULM000000001", "popis", "Regál 1", "aktivita", 1, "ixs_spi", Spa);
			// The place is written to the package and to its content (DokB1). An unknown place id
			// is refused.
			akce.ZmenaUloznehoMista(Balik, new GUlozeniDto { ixs_ulm = "ULM000000001", police = "3" }, GDateTime.Null);
			Assert.Equal("ULM000000001", Detail(up).IxsUlm.Value);
			Assert.Equal("ULM000000001", Col("wflspid", DokB1, "ixs_ulm"));
			Chyba(() => akce.ZmenaUloznehoMista(Balik, new GUlozeniDto { ixs_ulm = "ULM000000999" }, GDateTime.Null));
			// Taking the package out of storage leaves IxsUlm empty on a fresh read.
			akce.VyjmutiZUloznehoMista(Balik, GDateTime.Null);
			Assert.True(Detail(up).IxsUlm.IsNullOrEmpty);

			det = Detail(up);
			det.ZtratitZeSpisovny();
			// Losing the package also marks its content as lost; finding it clears
			// ZtracenoZeSpisovny.
			Assert.True(det.ZtracenoZeSpisovny);
			Assert.Equal((short)SpicsulEnum.Ztraceno, Col("wflspid", DokB1, "stav_sul"));
			det.NaleztZtracenyVeSpisovne();
			Assert.False(det.ZtracenoZeSpisovny);

			db.Insert("spizup", "ixs_zup", "BALIK0000002", "ixs_spi_akt", Spa, "ixs_fun_akt", GExampleData.Archivar, "nazev", "Druhý", "stav_sul", 20, "priz_vyp", 0);
			// DokB2 moves to the second package. Repeating the move from Balik is refused because
			// DokB2 is no longer in it.
			akce.PremistitDokSpis(DokB2, Balik, "BALIK0000002");
			Assert.Equal("BALIK0000002", Col("wflspid", DokB2, "ixs_zup"));
			Chyba(() => akce.PremistitDokSpis(DokB2, Balik, "BALIK0000002"));
			// Removing the owner leaves ixs_fun_akt as DBNull.
			akce.OdebratVlastnika("BALIK0000002", GDateTime.Null);
			Assert.Equal(DBNull.Value, Col("spizup", "BALIK0000002", "ixs_fun_akt"));

			string file = Path.Combine(TempDir(), "obsah.txt");
			// The file holds one content ixp per line, package by package in the given order:
			// DokB1 from Balik, then DokB2 from BALIK0000002.
			akce.SaveSeznamIxpObsahuBalikuToFile(new GString[] { Balik, "BALIK0000002" }, file);
			Assert.Equal(new[] { DokB1, DokB2 }, File.ReadAllLines(file));
		}

		[Fact]
		public void BatchCheckBeforeHandOverMarksFailedRows()
		{
			var up = Start();
			var db = GSpiDatabase.Current;
			// Three packages: Balik with content in stav 10, an empty package in stav 10, and a
			// package in stav 20.
			GSpiDatabase.Set(Row("spizup", Balik), "stav_sul", 10);
			db.Insert("spizup", "ixs_zup", "BALIK0000002", "ixs_fun_akt", GExampleData.Archivar, "nazev", "Prázdný", "stav_sul", 10, "priz_vyp", 0);
			db.Insert("spizup", "ixs_zup", "BALIK0000003", "ixs_fun_akt", GExampleData.Archivar, "nazev", "Uložený", "stav_sul", 20, "priz_vyp", 0);
			var grid = new DataTable();
			grid.Columns.Add("ixs_zup");
			// The grid carries the marker column named by IGWflCommon. Each row starts marked 1,
			// and the check rewrites the marker.
			grid.Columns.Add(IGWflCommon.GetColumnNamePriznakuOznaceni(), typeof(int));
			foreach (string zup in new[] { Balik, "BALIK0000002", "BALIK0000003" })
				grid.Rows.Add(zup, 1);
			var akce = new GAkceVeSpisovne(up);

			Chyba(() => akce.KontrolaPredPredPredanimBaliku(grid.Rows.Cast<DataRow>().ToList(), GExampleData.Odbor, GExampleData.Archivar));
			// After the failed batch check, Balik's row holds marker 2 and the other two hold 3,
			// each with its RowError set below.
			Assert.Equal(new[] { 2, 3, 3 }, grid.Rows.Cast<DataRow>().Select(r => (int)r[1]).ToArray());
			Assert.Equal(Text(23120180), grid.Rows[1].RowError);
			// The package in stav 20 gets message 23190610 naming it.
			Assert.Equal(Text(23190610, "BALIK0000003"), grid.Rows[2].RowError);

			// cizí předávající a vypůjčený obsah
			Assert.Equal(Text(23190611, Balik, "FU0000000009"), Chyba(() => akce.KontrolaPredPredanim(Balik, GString.Null, "FU0000000009")));
			GSpiDatabase.Set(Row("wflspid", DokB2), "priz_vyp", 1);
			// Content on loan (DokB2 with priz_vyp 1) blocks the hand-over with 23190612, which
			// names the package and the item.
			Assert.Equal(Text(23190612, Balik, DokB2), Chyba(() => akce.KontrolaPredPredanim(Balik, GExampleData.Odbor, GExampleData.Archivar)));
		}

		[Fact]
		public void RetentionUpkeepTempListsAndLinkChecks()
		{
			var up = Start();
			var akce = new GAkceVeSpisovne(up);
			akce.ZmenitSkartacniZnak(Balik, "V", GDateTime.Null);
			// The retention mark "V" is stored on the package row.
			Assert.Equal("V", Col("spizup", Balik, "skar_znak"));
			akce.DoplnRokSpousteciUdalosti(DokB1, TypRezimuPraceSeznamu.SpisovnaDokspis, 2020, GDateTime.Null);
			akce.DoplnRokSpousteciUdalosti(DokB2, TypRezimuPraceSeznamu.SpisovnaDokspis, 2018, GDateTime.Null);
			GSpiDatabase.Set(Row("spizup", Balik), "skar_lhuta_spra", 5);
			int rokSkartace, rokSpra;
			string rozsah;
			akce.PrepoctiVse(Balik, GExampleData.Odbor, out rokSkartace, out rokSpra, out rozsah);
			// Content trigger years 2020 and 2018 and an administrative period of 5 are expected
			// to give shredding year 2031, administrative year 2026, and the range written lowest
			// year first even though 2018 was set second. The detail shows the same shredding
			// year.
			Assert.Equal((2031, 2026, "2018 - 2020"), (rokSkartace, rokSpra, rozsah));
			Assert.Equal((short)2031, Detail(up).RokSkartace.Value);
			akce.DoplnRokSpousteciUdalosti(Balik, TypRezimuPraceSeznamu.SpisovnaBalik, 2000, GDateTime.Null);
			akce.OdstranSpousteciUdalosti(Balik, GDateTime.Null);
			// Setting a trigger year on the package and then removing it leaves rok_spo_uda as
			// DBNull.
			Assert.Equal(DBNull.Value, Col("spizup", Balik, "rok_spo_uda"));

			akce.UpdatePoznamkyKeSkartRizeni(Balik, TypRezimuPraceSeznamu.SpisovnaBalik, "poškozeno vodou");
			// A note written for the package is expected on its content item DokB2.
			Assert.Equal("poškozeno vodou", Col("wflspid", DokB2, "poz_skar"));
			Assert.False(akce.JeEntitaVhodnaKNacteniDatZNDA(DokB1));
			GSpiDatabase.Set(Row("wflspid", DokB1), "stav_sul", 45);
			// DokB1 does not qualify in its seeded state but does after stav_sul is set to 45.
			Assert.True(akce.JeEntitaVhodnaKNacteniDatZNDA(DokB1));
			Assert.Equal(GExampleData.Organizace, akce.GetIxsIsu(Spa).Value);

			akce.InsertSpitspi(new GString[] { DokB1, DokB2, DokB1 });
			akce.InsertSsltprd(new GString[] { Dok });
			// Three inputs with DokB1 twice leave two rows in spitspi, so the duplicate is not
			// stored twice. VymazatTempTabulky then empties both temp tables.
			Assert.Equal(2, GSpiDatabase.Current["spitspi"].Rows.Count);
			akce.VymazatTempTabulky();
			Assert.Equal(0, GSpiDatabase.Current["spitspi"].Rows.Count + GSpiDatabase.Current["ssltprd"].Rows.Count);

			akce.SetZnackuBaliku(0);
			// Mark kind 0 is expected to give "SA/", the current year, and then 1.
			Assert.Equal("SA/" + DateTime.Today.Year + "/1", Detail(up).ZnackaZup.Value);

			string info;
			Assert.True(akce.KontrolaVazeb(out info));
			// A user signed in as "host" gets a new function pointing to unit SU0000000099. The
			// link check then fails with 23190616 naming that function.
			GSpiDatabase.Current.Insert("ginsfun", "ixs_fun", "FU0000000009", "ixs_su", "SU0000000099", "nazev", "Host", "aktivita", 1);
			GSpiDatabase.Current.Insert("uzivatel", "login", "host", "ixs_fun", "FU0000000009");
			Assert.False(new GAkceVeSpisovne(GExampleData.SignIn("host")).KontrolaVazeb(out info));
			Assert.Equal(Text(23190616, "FU0000000009"), info);
		}

		[Fact]
		public void MetadataOfAShreddedPackageDeletedOnlyWhenTheChecksAllow()
		{
			var up = Start();
			var akce = new GAkceVeSpisovne(up);
			string report;
			Assert.False((bool)akce.VymazatDataPoSkartRizenim(Balik, true, out report));
			// In their seeded state the content items block deletion, and the report names DokB1
			// via 23120179.
			Assert.Equal(Text(23120179, DokB1), report);

			foreach (string ixp in new[] { DokB1, DokB2 })
				GSpiDatabase.Set(Row("wflspid", ixp), "stav_sul", 40);
			Assert.True(akce.VymazatDataPoSkartRizenim(Balik, true, out report).IsNull);
			// With both items in stav 40, the result is null rather than true or false, and the
			// report contains 23120255.
			Assert.Contains(Text(23120255), report);
			// bez kontroly klienta odmítne server archivovanou entitu bez identifikátoru v archivu a označí ji (529)
			Assert.False((bool)akce.VymazatDataPoSkartRizenim(Balik, false, out report));
			Assert.Contains(Text(23190620, DokB1), report);
			Assert.Equal((short)529, Col("wflspid", DokB1, "vysl_maz"));
			akce.ResetVysledkyAkceMazani();
			// Resetting clears vysl_maz back to DBNull.
			Assert.Equal(DBNull.Value, Col("wflspid", DokB1, "vysl_maz"));

			GSpiDatabase.Current.Insert("wflsulo", "ixs_ulo", "ULO000000001", "ixp", DokB1, "nazev", "a.pdf", "cesta", "a.pdf");
			// A file record for DokB1 plus an external archive id on both items lets the deletion
			// succeed.
			foreach (string ixp in new[] { DokB1, DokB2 })
				GSpiDatabase.Set(Row("wflspid", ixp), "id_ext_arch", "NA-" + ixp);
			Assert.True((bool)akce.VymazatDataPoSkartRizenim(Balik, true, out report));
			// The deleted items leave wflspid, and a wflspidn row records the reason Archivovano.
			// Their file record is queued for deletion.
			Assert.Equal(0, GSpiDatabase.Current["wflspid"].Rows.Cast<DataRow>().Count(r => (string)r["ixp"] == DokB1 || (string)r["ixp"] == DokB2));
			Assert.Equal((short)WflctddEnum.Archivovano, Col("wflspidn", DokB1, "typ_duv_del"));
			Assert.Equal("ULO000000001", akce.GetDataAktualneKeSmazani().Data.Single().ixs_ulo.Value);
			// The package no longer has deletable content, so a second run returns false with
			// 23120180.
			Assert.False((bool)akce.VymazatDataPoSkartRizenim(Balik, true, out report));
			Assert.Equal(Text(23120180), report);

			var neaktivni = new GNeaktivniDokSpisDataSet.SeznamDataTable();
			var row = neaktivni.NewRow() as GNeaktivniDokSpisDataSet.SeznamRow;
			row.ixp = DokB1;
			row.typ_duv_del = (short)WflctddEnum.Skartovano;
			// Deleting again with reason Skartovano overwrites typ_duv_del in wflspidn.
			akce.ZnovuSmazatEntity(akce.GetDto(row), akce.GetGDbParamsZnovuSmazani());
			Assert.Equal((short)WflctddEnum.Skartovano, Col("wflspidn", DokB1, "typ_duv_del"));
			row.ixp = Dok;
			// Dok was never deleted, so re-deleting it is refused.
			Chyba(() => akce.ZnovuSmazatEntity(akce.GetDto(row), akce.GetGDbParamsZnovuSmazani()));

			// mazání podle seznamu: jedno smazáno, jedno odmítnuto
			GSpiDatabase.Set(Row("wflspid", Dok), "stav_sul", 50);
			GResultInfo vysledek = akce.MazaniMetadatDleTempTabulky(new GString[] { Dok, GExampleData.Spis }, default(TypOperaceMazaniMetadat));
			// One entity deleted and one refused gives SuccessWithWarnings, and the error text
			// names the refused Spis via 23190618.
			Assert.Equal(TypVysledkuOperace.SuccessWithWarnings, vysledek.Vysledek);
			Assert.Contains(Text(23190618, GExampleData.Spis), vysledek.ErrorText);
		}

		[Fact]
		public void DeletionQueueListsMarksAndDeletesFilesInAFolder()
		{
			var up = Start();
			var akce = new GAkceVeSpisovne(up);
			string dir = TempDir();
			// File paths are resolved under this folder. Only podani.pdf exists on disk;
			// priloha.pdf does not.
			GSpiDatabase.Current.SetParameter("spi_ulo_dir", dir);
			File.WriteAllText(Path.Combine(dir, "podani.pdf"), "obsah");
			// Both package files share the submission ELP000000001; the third file belongs to Dok,
			// which is outside the package.
			GSpiDatabase.Current.Insert("wflsulo", "ixs_ulo", "ULO000000001", "ixp", DokB1, "ixb", "ELP000000001", "nazev", "podani.pdf", "cesta", "podani.pdf");
			GSpiDatabase.Current.Insert("wflsulo", "ixs_ulo", "ULO000000002", "ixp", DokB2, "ixb", "ELP000000001", "nazev", "priloha.pdf", "cesta", "priloha.pdf");
			GSpiDatabase.Current.Insert("wflsulo", "ixs_ulo", "ULO000000003", "ixp", Dok, "nazev", "jiny.pdf", "cesta", "jiny.pdf");

			var pids = new GSbernyArchBalikDokSpisDataSet.SeznamDataTable();
			var pid = pids.NewSeznamRow();
			pid.ixs_zup = Balik;
			pids.AddSeznamRow(pid);
			// Only files of the package content are listed, so ULO000000003 of Dok is left out.
			Assert.Equal(new[] { "ULO000000001", "ULO000000002" }, akce.SeznamEleSouboruDokSpis(pids).Select(r => r.ixs_ulo.Value).ToArray());

			// Deleting the submission's data queues its two files. A second call for the same
			// submission is refused.
			akce.SmazDataElPodani("ELP000000001", GDateTime.Null);
			Chyba(() => akce.SmazDataElPodani("ELP000000001", GDateTime.Null));
			Assert.Equal(2, akce.GetFilesToDelete().Rows.Count);
			string report, error;
			// podani.pdf is removed and reported. priloha.pdf has no file on disk, so it lands in
			// error and in the list of earlier undeleted files.
			akce.SmazFilesDleSpitdel(out report, out error);
			Assert.False(File.Exists(Path.Combine(dir, "podani.pdf")));
			Assert.Contains("podani.pdf", report);
			Assert.Contains("priloha.pdf", error);
			Assert.Equal("ULO000000001", akce.GetDeletedFiles().Rows.Cast<DataRow>().Single()["ixs_ulo"]);
			GDeleteFileDto nesmazany = akce.GetDataDriveNesmazana().Data.Single();
			Assert.Equal("ULO000000002", nesmazany.ixs_ulo.Value);
			Assert.Empty(akce.GetDataAktualneKeSmazani().Data);
			// The queue filtered to ULO000000002 still holds its one record.
			Assert.Single(akce.GetSpitdelData(new GFilter<FilSpitdel>(FilSpitdel.ixs_ulo, new GOperatorValue(OperatorEnum.Equal, new GString("ULO000000002")))).Data);

			File.WriteAllText(Path.Combine(dir, "priloha.pdf"), "obsah");
			// Once the file exists, it is deleted physically and marked deleted, leaving nothing
			// in the queue.
			akce.SmazFileFyzicky(nesmazany);
			akce.OznacSouborJakoSmazany(nesmazany.ixs_ulo);
			Assert.False(File.Exists(Path.Combine(dir, "priloha.pdf")));
			Assert.Empty(akce.GetDataKeSmazani().Data);
			akce.ZapisDuvodChybyMazani(nesmazany, "zamčeno");
			// The stored failure reason is returned with the undeleted record.
			Assert.Equal("zamčeno", akce.GetDataDriveNesmazana().Data.Single().chyba.Value);
		}

		[Fact]
		public void SipAndDipPackagesAreWrittenIntoAFolderAndASecondSipIsAlreadyGenerated()
		{
			var up = Start();
			var akce = new GAkceVeSpisovne(up);
			string dir = TempDir(), name, hlaska;
			// The package is written into dir as SIP_<id>.zip with a metadata.xml entry holding
			// the package name and the document subject. The per-id log records Success.
			Assert.True(akce.GenerujSIPBalik(Balik, TypGenerovanehoBalickuDlePrijemce.UzivatelskePodleKonfigurace, dir, out name, out hlaska));
			string sip = Path.Combine(dir, "SIP_" + Balik + ".zip");
			using (ZipArchive zip = ZipFile.OpenRead(sip))
			using (StreamReader r = new StreamReader(zip.GetEntry("metadata.xml").Open()))
			{
				string xml = r.ReadToEnd();
				Assert.Contains("<nazev>Stavební řízení 2014</nazev>", xml);
				Assert.Contains("<vec>Kolaudační souhlas Lipová 12</vec>", xml);
			}
			Assert.Equal(TypVysledkuOperace.Success, GWflClientCommon.LogInfo[Balik].Vysledek);

			Assert.False(akce.GenerujSIPBalik(Balik, TypGenerovanehoBalickuDlePrijemce.UzivatelskePodleKonfigurace, dir, out name, out hlaska));
			// A second SIP for the same package returns false with 23120254 naming it. A SIP for
			// DokB1, an item inside the package, is also refused.
			Assert.Equal(Text(23120254, Balik), hlaska);
			Assert.False(akce.GenerujSIPBalik(DokB1, TypGenerovanehoBalickuDlePrijemce.UzivatelskePodleKonfigurace, dir, out name, out hlaska));

			// ruční režim (jen plocha): balíček se eviduje v úložišti a z něj uloží do složky
			Assert.True(akce.GenerujSIPBalik(GExampleData.Spis, TypGenerovanehoBalickuDlePrijemce.PouzePlocha, dir, out name, out hlaska));
			// In the desktop-only mode the zip still ends up in dir under the same naming.
			Assert.True(File.Exists(Path.Combine(dir, "SIP_" + GExampleData.Spis + ".zip")));
			// For Ostatni the folder is the full path of the temp directory, and the message
			// starts with 23120032.
			Assert.Equal(Path.GetFullPath(GTempFiles.GetTempDirectory()), GSpiClientCommon.GetSlozkaProGenerovaniSIPBaliku(TypGenerovanehoBalickuDlePrijemce.Ostatni, out hlaska));
			Assert.StartsWith(Text(23120032), hlaska);

			GSpiDatabase.Set(Row("wflspid", Dok), "skar_znak", null);
			// A null skar_znak makes generation fail with 23190625, naming the entity and the
			// column, and no zip is written.
			Assert.False(akce.GenerujSIPBalik(Dok, TypGenerovanehoBalickuDlePrijemce.UzivatelskePodleKonfigurace, dir, out name, out hlaska));
			Assert.Contains(Text(23190625, Dok, "skar_znak"), hlaska);
			Assert.False(File.Exists(Path.Combine(dir, "SIP_" + Dok + ".zip")));

			// The generated file name comes back through name and is created in dir.
			akce.GenerujDIPBalik(Dok, dir, out name, out hlaska);
			Assert.True(File.Exists(Path.Combine(dir, name)));
			GString vyl = akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = Dok });
			// For a loan, the DIP name adds the slip id, giving DIP_<ixp>_<vyl>.zip. The folder is
			// passed with a trailing separator here.
			GSpiClientCommon.GenerujDIPBalik(Dok, vyl, dir + Path.DirectorySeparatorChar, up, out name, out hlaska);
			Assert.Equal("DIP_" + Dok + "_" + vyl + ".zip", name);
			// The loan DIP's metadata carries a <vypujcka> element.
			using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dir, name)))
				Assert.Contains("<vypujcka>", new StreamReader(zip.GetEntry("metadata.xml").Open()).ReadToEnd());
			// The mail is written as a single .eml file into the folder named by the mail
			// parameter, with the zip attached under its own file name.
			string posta = TempDir();
			GSpiDatabase.Current.SetParameter(GWflClientCommon.SlozkaPostyParametr, posta);
			GSpiClientCommon.OdesliDIPBalicekMailem(Path.Combine(dir, name), "ctenar@example.org", up);
			Assert.Contains("filename=\"" + name + "\"", File.ReadAllText(Directory.GetFiles(posta, "*.eml").Single()));

			// generování na serveru do složky z parametru, podle stavu generování
			Assert.Equal(TypVysledkuOperace.Error, akce.KontrolaGenerovaniSIP().Vysledek);
			// Without spi_sip_dir the check gives Error; once it is set, Success.
			GSpiDatabase.Current.SetParameter("spi_sip_dir", TempDir());
			Assert.Equal(TypVysledkuOperace.Success, akce.KontrolaGenerovaniSIP().Vysledek);
			// The first call generates, a second call for the same item returns false, and the
			// status check reports Info. The zip lies in the folder from spi_sip_dir.
			Assert.True(akce.GenerovatSIPDleStavuGenerovani(DokB1));
			Assert.False(akce.GenerovatSIPDleStavuGenerovani(DokB1));
			Assert.Equal(TypVysledkuOperace.Info, akce.KontrolaStavuGenerovaniSIP(DokB1).Vysledek);
			Assert.True(File.Exists(Path.Combine(GSpiDatabase.Current.GetParameter("spi_sip_dir"), "SIP_" + DokB1 + ".zip")));
		}
	}
}
