/*
 * Tests the archive module's session setup and helpers against the seeded example database. Each
 * test seeds with GExampleData.Seed, edits the in-memory tables if it needs to, then signs in or
 * starts a session and checks the results. Sekvence drives the initial sequence, which picks the
 * active archive and fills the user menu's info entry and change action. Other tests cover
 * GSpiGlobal settings and rules, collective-sheet id gathering, loan counts, info panel text, ICO
 * lookup through parent units and the state predicates of GSpiClientCommon. Within a test the
 * order of seeding, editing rows and starting the session matters, because later calls read the
 * tables and session as they are at that point.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Client;
using Telvovio.Spi.Example;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;
using Xunit;

namespace Telvovio.Spi.Tests
{
	/// <summary>Aktivní spisovna, globální nastavení, sběrný arch, souhrn, infopanel, IČO a pravidla stavů.</summary>
	public class SessionTests
	{
		/// <summary>
		/// Adds ixs_spi to the parameters only when it is given, so a null argument runs the
		/// sequence with an empty dictionary. With two accessible archives this makes the sequence
		/// stop and wait for a choice.
		/// </summary>
		static GInitialSequenceResult Sekvence(GUserProcess up, string ixsSpi = null)
		{
			Dictionary<string, string> parametry = new Dictionary<string, string>();
			if (ixsSpi != null)
				parametry["ixs_spi"] = ixsSpi;
			return GInitialSequenceCommon.Start(new GInitialSequenceContext(up, parametry));
		}

		static void OdebratPristup(Telvovio.Spi.Server.GSpiDatabase db, string ixsSpi)
		{
			// Single throws unless exactly one access row exists for the archive. AcceptChanges is
			// needed because Delete on its own only marks the row as Deleted. Reading a value from
			// a Deleted row throws, so without it later Rows scans such as this one would fail.
			db["spisfun"].Rows.Cast<DataRow>().Single(r => (string)r["ixs_spi"] == ixsSpi).Delete();
			db["spisfun"].AcceptChanges();
		}

		[Fact]
		public void TwoArchivesGiveAChoiceThenTheGivenOneIsSetWithAChangeAction()
		{
			GExampleData.Seed();
			GUserProcess up = GExampleData.SignIn();

			// With no ixs_spi and two archives, the sequence returns the choice grid: its columns,
			// captions, key column and rows are checked. No active archive is set yet.
			GInitialSequenceResult volba = Sekvence(up);
			Assert.Equal(InitialSequenceResult.IsUserClicked, volba.Result);
			Assert.Equal(new[] { "nazev", "zkratka", "typ_spi_txt", "ixs_spi" }, volba.OutputData.GridFormat.Columns.Select(c => c.Name));
			Assert.Equal(new[] { "Název", "Zkratka", "Typ spisovny", "Obj. číslo spisovny" }, volba.OutputData.GridFormat.Columns.Select(c => c.Caption));
			Assert.Equal(new[] { "ixs_spi" }, volba.OutputData.KeyColumns);
			Assert.Equal(new[] { "SA Správní archiv", "SO Spisovna" }, volba.OutputData.Data.Cast<GSpisspiDto>().Select(s => s.zkratka + " " + s.typ_spi_txt));
			Assert.True(GSpiInitStep.GetIxsSpiAkt(up).IsNull);

			// Passing an id finishes the sequence. It sets the active archive, adds exactly one
			// menu info and one change action, and the action's ixs_spi parameter holds the
			// literal "_?_".
			Assert.Equal(InitialSequenceResult.Finished, Sekvence(up, GExampleData.SpisovnaOdboru).Result);
			Assert.Equal(GExampleData.SpisovnaOdboru, GSpiInitStep.GetIxsSpiAkt(up).Value);
			GUserMenuInfo info = Assert.Single(up.UserMenu.Infos);
			Assert.Equal("Aktivní spisovna: Spisovna odboru", info.Title + ": " + info.Value);
			Assert.Equal("_?_", Assert.Single(up.UserMenu.Actions).Parameters["ixs_spi"]);
			// TypSpisovny follows the active archive: 2 for the department archive here, 1 after
			// switching to the administrative archive below.
			Assert.Equal((short)2, new GSpiGlobal(up).TypSpisovny.Value);

			// Running the change action restarts the sequence, which again asks for a choice. The
			// second Sekvence call with the other id then completes the switch.
			Assert.Equal(InitialSequenceResult.IsUserClicked, up.UserMenu.Execute(up.UserMenu.Actions[0], up).Result);
			Assert.Equal(InitialSequenceResult.Finished, Sekvence(up, GExampleData.SpravniArchiv).Result);
			Assert.Equal("Správní archiv", Assert.Single(up.UserMenu.Infos).Value);
			Assert.Equal((short)1, new GSpiGlobal(up).TypSpisovny.Value);
		}

		[Fact]
		public void OneArchiveIsSetByItselfAndGivenHasNoChangeAction()
		{
			var db = GExampleData.Seed();
			// Access is removed before sign-in, so only the administrative archive remains. The
			// sequence finishes with no parameter and no change action is added.
			OdebratPristup(db, GExampleData.SpisovnaOdboru);
			GUserProcess up = GExampleData.SignIn();
			Assert.Equal(InitialSequenceResult.Finished, Sekvence(up).Result);
			Assert.Equal(GExampleData.SpravniArchiv, GSpiInitStep.GetIxsSpiAkt(up).Value);
			Assert.Equal("Aktivní spisovna: Správní archiv", up.UserMenu.Infos.Select(i => i.Title + ": " + i.Value).Single());
			Assert.Empty(up.UserMenu.Actions);
			GString ixsSpi;
			string nazev;
			// With true, IsPouzeJednaSpisovna reports the single archive and its name through the
			// out parameters. With false it returns false in this setup.
			Assert.True(new GSpiGlobal(up).IsPouzeJednaSpisovna(true, out ixsSpi, out nazev));
			Assert.Equal("Správní archiv", nazev);
			Assert.False(new GSpiGlobal(up).IsPouzeJednaSpisovna(false));
			Assert.Equal((short)1, new GSpiGlobal(up).TypSpisovny.Value);

			// Starting straight with the remaining archive's id still yields the info entry and no
			// change action.
			up = GExampleData.Start(GExampleData.SpravniArchiv);
			Assert.Single(up.UserMenu.Infos);
			Assert.Empty(up.UserMenu.Actions);
		}

		[Fact]
		public void UnknownArchiveNoArchiveOrNobodySignedInFailWithTheCodesMessages()
		{
			var db = GExampleData.Seed();
			// An id that cannot be set throws GNonFatalException. A bare GUserProcess and a
			// sign-in as "nikdo" both throw GException with the not-signed-in message.
			Assert.Equal("Nelze nastavit aktivní spisovnu.", Assert.Throws<GNonFatalException>(() => GExampleData.Start("SPI999999999")).Message);
			Assert.Equal("Uživatel není přihlášen.", Assert.Throws<GException>(() => Sekvence(new GUserProcess(), GExampleData.SpravniArchiv)).Message);
			Assert.Equal("Uživatel není přihlášen.", Assert.Throws<GException>(() => Sekvence(GExampleData.SignIn("nikdo"))).Message);

			// Neaktivní spisovna se nenabízí; bez přístupu k jiné nezbude žádná.
			OdebratPristup(db, GExampleData.SpisovnaOdboru);
			db["spisspi"].Rows.Cast<DataRow>().Single(r => (string)r["ixs_spi"] == GExampleData.SpravniArchiv)["aktivita"] = (short)0;
			GUserProcess up = GExampleData.SignIn();
			Assert.Equal("Nelze načíst žádnou spisovnu. Spisovna není funkční!", Assert.Throws<GNonFatalException>(() => Sekvence(up)).Message);
			string nazev, hlaska;
			// GetIxsSpiPrvni does not throw. It returns a null id and passes the same message out
			// through hlaska.
			Assert.True(new GSpiGlobal(up).GetIxsSpiPrvni(out nazev, out hlaska).IsNull);
			Assert.Equal("Nelze načíst žádnou spisovnu. Spisovna není funkční!", hlaska);
		}

		[Fact]
		public void ArchiveGlobalsAndRules()
		{
			var db = GExampleData.Seed();
			// Start with no argument leaves the administrative archive active, as the TypSpisovny
			// value of 1 at the end confirms.
			GUserProcess up = GExampleData.Start();
			GSpiGlobal global = new GSpiGlobal(up);

			string nazev;
			Assert.Equal(GExampleData.SpravniArchiv, global.GetIxsSpiPrvni(out nazev).Value);
			Assert.Equal("Správní archiv", nazev);
			// Both seeded archives are current and permitted. GetSpisovnaInfo throws
			// GArgumentNullException for a null id and GException for an id it cannot find.
			Assert.Equal(2, global.GetAktualniSpisovny().Rows.Count);
			Assert.True(global.IsPovolenaSpisovna(new GString(GExampleData.SpisovnaOdboru)));
			Assert.False(global.IsPovolenaSpisovna(new GString("SPI999999999")));
			Assert.Equal("SO", global.GetSpisovnaInfo(new GString(GExampleData.SpisovnaOdboru)).zkratka.Value);
			Assert.Throws<GArgumentNullException>(() => global.GetSpisovnaInfo(GString.Null));
			Assert.Throws<GException>(() => global.GetSpisovnaInfo(new GString("SPI999999999")));
			Assert.Equal("Stavební řízení 2014", global.GetNazevBaliku(new GString(GExampleData.Balik)).Value);
			Assert.Equal((short)1, global.TypSpisovny.Value);

			// Rule predicates: the shredding sign can change only when it is set. Preparing for
			// handover needs a first argument of 0 and the VPriprave state. Cancelling a handover
			// needs the KPredani state.
			Assert.True(global.LzeMenitSkartZnak(new GString("S")));
			Assert.False(global.LzeMenitSkartZnak(GString.Null));
			Assert.True(global.LzePripravitKPredani(new GInt16(0), new GInt16((short)TypStavu.VPriprave)));
			Assert.False(global.LzePripravitKPredani(new GInt16(1), new GInt16((short)TypStavu.VPriprave)));
			Assert.True(global.LzeZrusitPredani(new GInt16(0), new GInt16((short)TypStavu.KPredani)));
			Assert.False(global.LzeZrusitPredani(new GInt16(0), new GInt16((short)TypStavu.VPriprave)));

			// The same global instance returns a different answer after SetParameter, so the
			// parameter is read at call time, not at construction.
			Assert.False(global.IsPovolenoMazaniSkartovanychDokSpis());
			db.SetParameter("spi_del_skart", 1);
			Assert.True(global.IsPovolenoMazaniSkartovanychDokSpis());

			// The overview rule is false for SS and true for value 2, until gin_n23_vedd is set to
			// 1.
			Assert.False(global.IfPrehledySkartacniRizeni(SpictspEnum.SS));
			Assert.True(global.IfPrehledySkartacniRizeni((SpictspEnum)2));
			db.SetParameter("gin_n23_vedd", 1);
			Assert.False(global.IfPrehledySkartacniRizeni((SpictspEnum)2));

			// A value set through one instance is read back by a new instance, so it is kept with
			// the session rather than in the GSpiGlobal object.
			Assert.True(global.GetIfVlozitDoBalikuIParovyDokument().IsNull);
			global.SetIfVlozitDoBalikuIParovyDokument(new GBoolean(true));
			Assert.True(new GSpiGlobal(up).GetIfVlozitDoBalikuIParovyDokument().Value);

			// SIP packages are saved locally for the Esspras recipient type but not for Ostatni.
			Assert.True(global.UkladatSIPBalickyNaLocal(TypGenerovanehoBalickuDlePrijemce.Esspras));
			Assert.False(global.UkladatSIPBalickyNaLocal(TypGenerovanehoBalickuDlePrijemce.Ostatni));
		}

		[Fact]
		public void CollectiveSheetIdsOfDocumentFilePackageAndUnregistered()
		{
			GExampleData.Seed();
			GUserProcess up = GExampleData.Start();
			string hlaska;
			// Each id is paired with the mode it is gathered in: document, file, processing
			// package, and an unregistered document.
			var pids = new Dictionary<GString, TypRezimuPraceSeznamu>
			{
				{ new GString(GExampleData.Dokument), TypRezimuPraceSeznamu.ZarazeniDleDokumentu },
				{ new GString(GExampleData.Spis), TypRezimuPraceSeznamu.ZarazeniDleSpisu },
				{ new GString(GExampleData.Balik), TypRezimuPraceSeznamu.ZarazeniDleZpracovatelskehoBalicku },
				{ new GString(GExampleData.NeevidDokument), TypRezimuPraceSeznamu.ZarazeniDokumentuDoSpisu },
			};
			// With false as the second argument and all inputs valid, hlaska stays empty. Each
			// result is joined as ixs_zup/ixp/ixp_spis, and unset parts come out empty. A file
			// yields itself and its document, and the package yields its two documents tagged with
			// the package id.
			var ids = new GSpiGlobal(up).GetIDsISbernyArchDokSpisBalik(pids, false, out hlaska);
			Assert.Equal(string.Empty, hlaska);
			Assert.Equal(new[]
			{
				"/" + GExampleData.Dokument + "/", "/" + GExampleData.Spis + "/" + GExampleData.Spis, "/" + GExampleData.DokumentVeSpisu + "/" + GExampleData.Spis,
				GExampleData.Balik + "/" + GExampleData.DokumentVBaliku + "/", GExampleData.Balik + "/" + GExampleData.DokumentVBaliku2 + "/",
				"/" + GExampleData.NeevidDokument + "/"
			}, ids.Select(r => r.ixs_zup + "/" + r.ixp + "/" + r.ixp_spis));

			GNeevidDokSpisDto detail;
			// Only the unregistered document is reported as unregistered.
			Assert.True(new GSpiGlobal(up).IsNeevidovDokSpis(new GString(GExampleData.NeevidDokument), out detail));
			Assert.False(new GSpiGlobal(up).IsNeevidovDokSpis(new GString(GExampleData.Dokument), out detail));
		}

		[Fact]
		public void OnlyElectronicAndFailuresGoToTheMessage()
		{
			var db = GExampleData.Seed();
			// Adds a second file, SPIS00000002, with no documents, so gathering it produces
			// nothing.
			db.Insert("wflspid", "ixp", "SPIS00000002", "priz_spis", 1, "typ_spis", 2, "vec", "Spojený spis", "ixs_su", GExampleData.Odbor, "priz_neevid", 0);
			// Every document row gets s_ele set, but only two get 1.
			foreach (DataRow r in db["wflspid"].Rows)
				r["s_ele"] = (string)r["ixp"] == GExampleData.DokumentVBaliku2 || (string)r["ixp"] == GExampleData.DokumentVeSpisu ? (short)1 : (short)0;
			GUserProcess up = GExampleData.Start();
			string hlaska;
			var pids = new Dictionary<GString, TypRezimuPraceSeznamu>
			{
				{ new GString(GExampleData.Spis), TypRezimuPraceSeznamu.ZarazeniDleSpisu },
				{ new GString(GExampleData.Balik), TypRezimuPraceSeznamu.ZarazeniDleZpracovatelskehoBalicku },
				{ new GString(GExampleData.NeevidDokument), TypRezimuPraceSeznamu.ZarazeniDleDokumentu },
				{ new GString("SPIS00000002"), TypRezimuPraceSeznamu.ZarazeniDleSpisu },
				{ new GString("DOK999999999"), TypRezimuPraceSeznamu.ZarazeniDleDokumentu },
			};
			// With true, only those two electronic documents come back. Ids that produce nothing,
			// here the new empty file and an unknown document id, are listed in hlaska after its
			// prefix.
			var ids = new GSpiGlobal(up).GetIDsISbernyArchDokSpisBalik(pids, true, out hlaska);
			Assert.Equal(new[] { GExampleData.DokumentVeSpisu, GExampleData.DokumentVBaliku2 }, ids.Select(r => r.ixp.Value));
			Assert.StartsWith("Nepodařilo se načíst identifikátory:", hlaska);
			Assert.Contains("SPIS00000002", hlaska);
			Assert.Contains("DOK999999999", hlaska);
		}

		[Fact]
		public void SummaryCountsLoansToReturnOfTheActiveArchive()
		{
			var db = GExampleData.Seed();
			// Adds two more documents stored in the administrative archive, giving four loanable
			// documents.
			foreach (string ixp in new[] { "DOKB00000003", "DOKB00000004" })
				db.Insert("wflspid", "ixp", ixp, "priz_spis", 0, "vec", "Výkres Lipová 12", "ixs_su", GExampleData.Odbor, "ixs_spi", GExampleData.SpravniArchiv,
					"stav_sul", 20, "priz_vyp", 0, "priz_neevid", 0);
			GUserProcess up = GExampleData.Start();
			GAkceVeSpisovne akce = new GAkceVeSpisovne(up);
			// Return dates: two days ago (overdue), today 15:00, today midnight, and three days
			// ahead. The expected counts are 1 overdue, 2 today (both same-day times count) and 1
			// within three days.
			akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = new GString(GExampleData.DokumentVBaliku), dat_vrac = new GDateTime(DateTime.Today.AddDays(-2)) });
			akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = new GString(GExampleData.DokumentVBaliku2), dat_vrac = new GDateTime(DateTime.Today.AddHours(15)) });
			akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = new GString("DOKB00000003"), dat_vrac = new GDateTime(DateTime.Today) });
			akce.VypujcitZeSpisovny(new GVypujceniDto { ixs_obj = new GString("DOKB00000004"), dat_vrac = new GDateTime(DateTime.Today.AddDays(3)) });

			GSpiSouhrnInfoDto souhrn = new GInfoSouhrn(up).GetSouhrn();
			Assert.Equal(GExampleData.Archivar, souhrn.LoginInfoDto.ixs_fun.Value);
			Assert.Equal(GExampleData.Organizace, souhrn.LoginInfoDto.ixs_isu.Value);
			Assert.Equal(new[] { 1, 2, 1 }, new[] { souhrn.PocetPoTerminu, souhrn.PocetDnes, souhrn.PocetDoTriDnu });

			// The return check stays empty until spi_kon_vyp is "ANO". The message then reports
			// the overdue and today counts, but not the three-day count.
			Assert.Equal(string.Empty, GSpiClientCommon.KontrolaVraceniVypujcek(up));
			db.SetParameter("spi_kon_vyp", "ANO");
			Assert.Equal("Po termínu vrácení je 1 výpůjčka." + Environment.NewLine + "Dnes je k vrácení 2 výpůjčky.", GSpiClientCommon.KontrolaVraceniVypujcek(up));

			int poTerminu, dnes, doTriDnu;
			// A session on the department archive counts none of these loans, so the counts depend
			// on the active archive.
			new GInfoSouhrn(GExampleData.Start(GExampleData.SpisovnaOdboru)).GetPocetVypujcekKVraceni(out poTerminu, out dnes, out doTriDnu);
			Assert.Equal(0, poTerminu + dnes + doTriDnu);
		}

		[Fact]
		public void InfoPanelTextOfDocumentFileUnregisteredPackageAndUnknown()
		{
			GExampleData.Seed();
			GExampleData.Start();
			string nl = Environment.NewLine;
			// A document in a package lists PID, kind, file, package, state and owner, with an
			// empty file name here. An unregistered document lists only PID, kind and owner. An
			// unknown id gives the fallback line.
			Assert.Equal("PID: DOKB00000001" + nl + "Vybrán dokument." + nl + "Spis: ." + nl + "Je uložen v balíku BALIK0000001." + nl
				+ "Stav: Stav písemnosti 3." + nl + "Vlastník: Jana Nováková, Archivář.", GSpiClientCommon.GetInfoODokSpisBalik(new GString(GExampleData.DokumentVBaliku), false));
			Assert.StartsWith("PID: SPIS00000001" + nl + "Vybrán spis." + nl + "Stav: ." + nl + "Vlastník: Jana Nováková",
				GSpiClientCommon.GetInfoODokSpisBalik(new GString(GExampleData.Spis), false));
			Assert.Equal("PID: DOK000000003" + nl + "Vybrán dokument." + nl + "Vlastník: Jana Nováková, Archivář.",
				GSpiClientCommon.GetInfoODokSpisBalik(new GString(GExampleData.NeevidDokument), false));
			string balik = GSpiClientCommon.GetInfoODokSpisBalik(new GString(GExampleData.Balik), false);
			Assert.StartsWith("PID: BALIK0000001" + nl + "Balík." + nl + "Stav: Uloženo ve spisovně", balik);
			Assert.EndsWith("Vlastník: Jana Nováková, Archivář.", balik);
			Assert.Equal("PID: XYZ000000001" + nl + "Informace se nepodařilo načíst.", GSpiClientCommon.GetInfoODokSpisBalik(new GString("XYZ000000001"), false));
		}

		[Fact]
		public void IcoWalksUpFromAUnitWithoutIco()
		{
			var db = GExampleData.Seed();
			GUserProcess up = GExampleData.Start(GExampleData.SpisovnaOdboru);
			// GetIcoByISU and the static AktualniIco agree for the freshly started session.
			Assert.Equal("00231456", GSpiClientCommon.GetIcoByISU(up).Value);
			Assert.Equal("00231456", GSpiClientCommon.AktualniIco.Value);

			// spisovna oddělení, jehož IČO má až nadřízený jeho nadřízeného; zvolena akcí změny spisovny
			db.Insert("ginsesu", "ixs_su", "SU0000000008", "nazev", "Provoz", "ixs_su_nad", GExampleData.Prispevkova, "ixs_isu", GExampleData.Prispevkova);
			db.Insert("ginsesu", "ixs_su", "SU0000000009", "nazev", "Údržba zeleně", "ixs_su_nad", "SU0000000008", "ixs_isu", GExampleData.Prispevkova);
			DataRow spravniArchiv = db["spisspi"].Rows.Cast<DataRow>().Single(r => (string)r["ixs_spi"] == GExampleData.SpravniArchiv);
			spravniArchiv["ixs_isu"] = "SU0000000009";
			// The change action and a new sequence with the administrative archive make
			// AktualniIco follow the newly active archive's unit chain.
			up.UserMenu.Execute(up.UserMenu.Actions[0], up);
			Assert.Equal(InitialSequenceResult.Finished, Sekvence(up, GExampleData.SpravniArchiv).Result);
			Assert.Equal("70891234", GSpiClientCommon.AktualniIco.Value);
			// Restores the archive's unit so the following steps resolve through the organization
			// again.
			spravniArchiv["ixs_isu"] = GExampleData.Organizace;

			// Once the organization has no ICO, the lookup fails with a message naming the
			// starting unit id.
			db["ginsesu"].Rows.Cast<DataRow>().Single(r => (string)r["ixs_su"] == GExampleData.Organizace)["ico"] = DBNull.Value;
			up = GExampleData.Start(GExampleData.SpravniArchiv);
			Assert.Equal("Subjekt SU0000000001 ani žádný z jeho nadřízených subjektů nemá vyplněno IČO.", Assert.Throws<GNonFatalException>(() => GSpiClientCommon.AktualniIco).Message);

			up = GExampleData.SignIn();
			// A null unit id in the session fails with its own message before any unit is looked
			// up.
			up.SessionInfo.IxsIsu = GString.Null;
			Assert.Equal("Není zadán identifikátor subjektu.", Assert.Throws<GNonFatalException>(() => GSpiClientCommon.GetIcoByISU(up)).Message);
		}

		[Fact]
		public void StateRules()
		{
			var db = GExampleData.Seed();
			GUserProcess up = GExampleData.Start();
			// Shorthand that wraps an int as GInt16 for the predicate calls.
			Func<int, GInt16> g = v => new GInt16((short)v);
			// 55 counts as extraordinary shredding and 50 does not. A null state throws instead of
			// returning false.
			Assert.True(GSpiClientCommon.MimoradneSkartovano(g(55)));
			Assert.False(GSpiClientCommon.MimoradneSkartovano(g(50)));
			Assert.Throws<GArgumentNullException>(() => GSpiClientCommon.MimoradneSkartovano(GInt16.Null));
			Assert.True(GSpiClientCommon.PridelenoDoSpisovny(g(17)));
			Assert.True(GSpiClientCommon.Archivovano(40) && GSpiClientCommon.Archivovano(54) && !GSpiClientCommon.Archivovano(20));

			// Lending is refused until wfl_faze is "Spisovna". After that it is allowed for state
			// 20 with 0 as the second argument, and refused for a second argument of 1 or state
			// 30.
			Assert.False(GSpiClientCommon.LzeVypujcitZeSpisovny(g(20), g(0)));
			db.SetParameter("wfl_faze", "Spisovna");
			Assert.True(GSpiClientCommon.LzeVypujcitZeSpisovny(g(20), g(0)));
			Assert.False(GSpiClientCommon.LzeVypujcitZeSpisovny(g(20), g(1)));
			Assert.False(GSpiClientCommon.LzeVypujcitZeSpisovny(g(30), g(0)));
			Assert.True(GSpiClientCommon.LzeVratitVypujcku(g(1)) && !GSpiClientCommon.LzeVratitVypujcku(g(0)));
			Assert.True(GSpiClientCommon.LzeZtratitVypujcku(g(1)) && !GSpiClientCommon.LzeZtratitVypujcku(g(5)));
			Assert.True(GSpiClientCommon.LzeZtratitZeSpisovny(g(20), g(0)) && !GSpiClientCommon.LzeZtratitZeSpisovny(g(30), g(0)));
			Assert.True(GSpiClientCommon.LzeVratitZtracenyZeSpisovny(g(30), g(0)) && !GSpiClientCommon.LzeVratitZtracenyZeSpisovny(g(20), g(0)));
			Assert.Throws<GArgumentNullException>(() => GSpiClientCommon.LzeZtratitZeSpisovny(g(20), GInt16.Null));

			// The DataRow overload is given a table with only stav_sul: 1 gives true and DBNull
			// gives false. The DTO overload reads priz_neevid.
			DataTable t = new DataTable();
			t.Columns.Add("stav_sul");
			Assert.True(GSpiClientCommon.IsNeevidovDokSpisVBaliku(t.Rows.Add(1)));
			Assert.False(GSpiClientCommon.IsNeevidovDokSpisVBaliku(t.Rows.Add(DBNull.Value)));
			Assert.True(GSpiClientCommon.IsNeevidovDokSpisVBaliku(new GObsahBalikuDto { priz_neevid = g(1) }));
			Assert.False(GSpiClientCommon.IsNeevidovDokSpisVBaliku(new GObsahBalikuDto { priz_neevid = GInt16.Null }));

			GUlozeniDto ulozeni = new GUlozeniDto { police = new GString("P3") };
			// ResolveUlozeni keeps fields that are set and turns an unset paprsek into an empty
			// string. A null reference throws.
			GSpiClientCommon.ResolveUlozeni(ref ulozeni);
			Assert.Equal("P3", ulozeni.police.Value);
			Assert.Equal(string.Empty, ulozeni.paprsek.Value);
			GUlozeniDto zadne = null;
			Assert.Throws<GArgumentNullException>(() => GSpiClientCommon.ResolveUlozeni(ref zadne));

			// A filter saved under "SpiPrehled" is read back with Vlastni true. Reading an unsaved
			// key leaves jiny with Vlastni false even though it started true.
			GSpiClientCommon.SaveSettingsFiltru(new GSpiPrehledFilterDto { Vlastni = true }, "SpiPrehled", up);
			GSpiPrehledFilterDto filtr = new GSpiPrehledFilterDto(), jiny = new GSpiPrehledFilterDto { Vlastni = true };
			GSpiClientCommon.GetSettingsFiltru(ref filtr, "SpiPrehled", up);
			GSpiClientCommon.GetSettingsFiltru(ref jiny, "JinyPrehled", up);
			Assert.True(filtr.Vlastni);
			Assert.False(jiny.Vlastni);
		}
	}
}
