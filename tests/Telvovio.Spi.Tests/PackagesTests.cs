/*
 * Tests the package detail GDetailBaliku and the helpers around it: creating and editing packages,
 * which actions are enabled, package content, assignment to an archive with its history,
 * searching, unregistered documents and package item details. Each test calls the local Start,
 * which seeds the example database and adds a file plan, a building with two rooms, a second
 * function and three documents. Start also creates two storage places in the administrative
 * archive through GUloznaMista. Novy then creates a package through one long positional call.
 * Results are checked through the detail object, through GSpiClientCommon, or by reading table
 * rows directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.ControlsLogic.Interface;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Client;
using Telvovio.Spi.Example;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;
using Xunit;

namespace Telvovio.Spi.Tests
{
	/// <summary>Balíky - založení a úpravy, povolené akce, obsah, přidělení spisovně, hledání, neevidované dokumenty, položky balíku.</summary>
	public class PackagesTests
	{
		/// <summary>
		/// Short names for the two archive ids used throughout.
		/// </summary>
		const string Spa = GExampleData.SpravniArchiv, So = GExampleData.SpisovnaOdboru;

		/// <summary>Spisový plán (modul Ssl), budova se dvěma místnostmi (modul Gin), druhá funkce a dokumenty se znakem 101.1 (A 10) a 102.3 (S 5).</summary>
		static GUserProcess Start()
		{
			// Seed returns the database the extra rows are inserted into; these rows must exist
			// before Start creates the user process and the storage places.
			var db = GExampleData.Seed();
			db.Insert("sslsspl", "spis_pl", "SP2024", "nazev", "Spisový plán 2024");
			db.Insert("sslsspz", "spis_pl", "SP2024", "spis_znak", "101.1", "nazev", "Stavební řízení", "skar_znak", "A", "skar_lhuta", 10);
			db.Insert("sslsspz", "spis_pl", "SP2024", "spis_znak", "102.3", "nazev", "Matrika", "skar_znak", "S", "skar_lhuta", 5);
			db.Insert("ginsbud", "budova_kod", "B1", "budova_naz", "Radnice", "aktivita", 1);
			db.Insert("ginssbu", "budova_kod", "B1", "segment_kod", "S1", "segment_naz", "Křídlo A", "aktivita", 1);
			db.Insert("ginsmis", "budova_kod", "B1", "segment_kod", "S1", "mistnost_kod", "M101", "mistnost_naz", "Sklep", "aktivita", 1);
			db.Insert("ginsmis", "budova_kod", "B1", "segment_kod", "S1", "mistnost_kod", "M102", "mistnost_naz", "Půda", "aktivita", 1);
			// A second function belonging to the organisation, used later as the new package
			// owner.
			db.Insert("ginsfun", "ixs_fun", "FU0000000002", "ixs_su", GExampleData.Organizace, "nazev", "Tajemník", "jmeno", "Petr Svoboda", "aktivita", 1);
			// DOK000000004 has mark 102.3 with S 5, unlike the A 10 of 101.1, so it serves as the
			// document that does not fit a 101.1 package.
			foreach (var d in new[] { ("DOK000000004", "102.3", "S", 5), ("DOK000000005", "101.1", "A", 10), ("DOK000000006", "101.1", "A", 10) })
				db.Insert("wflspid", "ixp", d.Item1, "priz_spis", 0, "vec", "Věc " + d.Item1, "ixs_su", GExampleData.Odbor, "ixs_fun", GExampleData.Archivar,
					"stav_sul", 0, "priz_vyp", 0, "priz_neevid", 0, "spis_pl", "SP2024", "spis_znak", d.Item2, "skar_znak", d.Item3, "skar_lhuta", d.Item4);
			var up = GExampleData.Start();
			var ulm = new GUloznaMista(up);
			// Created through the storage-place class so that each place carries its building,
			// segment and room codes: ULM000000101 in room M101, ULM000000102 in M102.
			ulm.NoveUlozneMisto(new GUlozneMistoDto { ixs_ulm = "ULM000000101", popis = "Regál 1", budova_kod = "B1", segment_kod = "S1", mistnost_kod = "M101", ixs_spi = Spa });
			ulm.NoveUlozneMisto(new GUlozneMistoDto { ixs_ulm = "ULM000000102", popis = "Regál 2", budova_kod = "B1", segment_kod = "S1", mistnost_kod = "M102", ixs_spi = Spa });
			return up;
		}

		/// <summary>Nový balík (ve spisovně ixsSpi, jinak u uživatele) s rokem vzniku 2024, znaky ze spisového plánu a rokem skartace dopočteným.</summary>
		static GDetailBaliku Novy(GUserProcess up, string ixsSpi, string nazev, string spisZnak = "101.1", string ixsUlm = null, short typ = 40,
			string spisPl = "SP2024", string ixsFun = GExampleData.Archivar)
		{
			// The id from GenerateIxsZup is passed straight into creation. The arguments are
			// positional, so their order must match the method exactly; this call fixes the date
			// as 1 March 2024 and leaves the year of shredding null, so it is derived.
			var d = new GDetailBaliku(up);
			d.ZalozeniNovehoBaliku(d.GenerateIxsZup(), ixsSpi, ixsFun, nazev, "popis", "poznámka", "Regál", "P1", "3", new GDecimal(), new GDecimal(0.5m), new GDecimal(), new GDecimal(),
				ixsUlm, spisPl, spisZnak, GInt16.Null, GInt16.Null, new GInt16(1), new GInt16(typ), new GInt32(0), new GInt32(0), new GInt32(0), new DateTime(2024, 3, 1),
				GInt16.Null, GInt16.Null, GInt16.Null, new GInt32(2), GString.Null, GString.Null, GInt32.Null, GInt32.Null, new GInt16(1), new GInt16(1), GString.Null, GInt16.Null, GInt16.Null, new GInt16(0));
			return d;
		}

		/// <summary>
		/// Passes back the current detail values except the name, the box count and the change
		/// flag, so only those differ in each edit.
		/// </summary>
		static void Oprava(GDetailBaliku d, string nazev, short pocKrabic, short zmena)
		{
			d.OpravaBaliku(d.IxsSpiAkt, d.IxsFunAkt, nazev, d.Popis, d.Poznamka, d.Umisteni, d.Police, d.Paprsek, d.BmPos, d.Bm, d.Kubatura, d.Vaha, d.IxsUlm, d.SpisPl, d.SpisZnak,
				d.RokSkartace, d.RokPredaniSpra, new GInt16(0), d.KodTyz, d.RokOd, d.RokDo, d.PrizRokPrep, new GInt32(pocKrabic), d.IxsSuOd, GString.Null, d.PrizPocPrep, new GInt16(1),
				d.SkarZnak, d.SkarLhuta, d.SkarLhutaSpra, new GInt16(zmena), new GInt16(0), new GInt16(0));
		}

		/// <summary>
		/// Reads the texts from the assembly that holds GDetailBaliku, unlike the single-argument
		/// GetResourceText used elsewhere.
		/// </summary>
		static string Text(int id) { return GResources.GetResourceText(typeof(GDetailBaliku).Assembly, id); }

		[Fact]
		public void PackageIsCreatedReadAndEdited()
		{
			var up = Start();
			var d = Novy(up, Spa, "Stavební řízení 2024", ixsUlm: "ULM000000101");
			var b = GSpiClientCommon.SetDetailBaliku(d.IxsZup, up);
			Assert.Equal("Stavební řízení 2024", b.Nazev.Value);
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, b.StavSul.Value);
			Assert.Equal("Uloženo ve spisovně", b.StavSulTxt.Value.Trim());
			// The derived year of shredding is 2035, which matches 2024 plus the period of 10 plus
			// 1.
			Assert.Equal(("A", (short)10, (short)2035), (b.SkarZnak.Value, b.SkarLhuta.Value, b.RokSkartace.Value));
			Assert.Equal(("Jana Nováková", "Archivář", "Odbor vnitřních věcí"), (b.NazevRefAkt.Value.Trim(), b.NazevFunAkt.Value.Trim(), b.NazevSuAkt.Value.Trim()));
			Assert.Equal(("Správní archiv", "SA"), (b.NazevSpisovnyAkt.Value.Trim(), b.ZkratkaSpisovnyAkt.Value.Trim()));
			// The mark is the archive abbreviation, the current year and sequence number 1.
			Assert.Equal("SA/" + DateTime.Now.Year + "/1", b.ZnackaZup.Value);
			Assert.Equal(("Sklep", "Radnice", "Křídlo A"), (b.NazevMistnosti.Value.Trim(), b.NazevBudovy.Value.Trim(), b.NazevSegmentuBudovy.Value.Trim()));
			// GetDetailBaliku is expected to return the very instance that SetDetailBaliku loaded,
			// so changes through b show up there too.
			Assert.Same(b, GSpiClientCommon.GetDetailBaliku(d.IxsZup, up));
			Assert.True(GSpiClientCommon.ExistujeBalik(d.IxsZup, up));
			Assert.False(GSpiClientCommon.ExistujeBalik("ZUP999999999", up));

			// With flag 0 the saved box count is expected to be 5 rather than the 3 passed; with
			// flag 1 the passed 1 is kept.
			Oprava(b, "Stavební řízení 2024/I", 3, 0);
			Assert.Equal(("Stavební řízení 2024/I", 5), (b.Nazev.Value, b.PocetKrabic.Value));
			Oprava(b, b.Nazev, 1, 1);
			Assert.Equal(1, b.PocetKrabic.Value);

			// The new mark brings its S 5, and the year 2030 given explicitly is kept.
			b.ZmenaSpisovehoZnakuBaliku(b.IxsZup, Spa, "SP2024", "102.3", new GInt16(2030), new GInt16(1), GString.Null, GInt16.Null, GInt16.Null, new GInt16(0));
			Assert.Equal(("102.3", "S", (short)5, (short)2030), (b.SpisZnak.Value, b.SkarZnak.Value, b.SkarLhuta.Value, b.RokSkartace.Value));
			GInt16 rok = GInt16.Null, rokSpra = GInt16.Null;
			Assert.True(b.RokSkartaceASpraBaliku(ref rok, ref rokSpra));
			Assert.Equal(2030, rok.Value);

			// Moving to ULM000000102 changes the room to the one that place lies in and updates
			// the shelf.
			b.ZmenaUloznehoMistaBaliku(Spa, "ULM000000102", "Regál 2", "P2", "1", b.BmPos, b.Bm, b.Kubatura, b.Vaha);
			Assert.Equal(("Půda", "P2"), (b.NazevMistnosti.Value.Trim(), b.Police.Value));

			// The new owner's name and unit come from the second function, which belongs to the
			// organisation.
			b.ZmenaVlastnikaBaliku(Spa, "FU0000000002");
			Assert.Equal(("Petr Svoboda", "Městský úřad Vzorov"), (b.NazevRefAkt.Value.Trim(), b.NazevSuAkt.Value.Trim()));

			Assert.False(b.JeStornovanyVPriprave());
			b.StornovaniBaliku(Spa);
			Assert.Equal((short)TypStavu.Storno, b.StavSul.Value);
			Assert.True(b.JeStornovanyVPriprave());

			// týž detail čte balík bez uložného místa, pak začíná nový záznam
			var bez = Novy(up, Spa, "Bez uložného místa");
			// Sets the shredding flag directly in the table through a DataTable filter expression
			// before re-reading.
			Telvovio.Spi.Server.GSpiDatabase.Set(Telvovio.Spi.Server.GSpiDatabase.Current["spizup"].Select("ixs_zup = '" + bez.IxsZup.Value + "'")[0], "priz_skar", 1);
			// The same detail object reads a package without a storage place; the building and
			// room fields are expected to be cleared, not kept from before, and SetDefaults then
			// nulls the rest.
			b.ReadDetailBaliku(bez.IxsZup);
			Assert.True(b.MistnostKod.IsNullOrEmpty && b.BudovaKod.IsNullOrEmpty && b.NazevMistnosti.IsNullOrEmpty && b.NazevSegmentuBudovy.IsNullOrEmpty);
			Assert.Equal(((short)1, "poznámka"), (b.PrizSkar.Value, b.Poznamka.Value));
			b.SetDefaults();
			Assert.True(b.PrizSkar.IsNull && b.Poznamka.IsNull);
		}

		[Fact]
		public void EmptyFilePlanMarkOrFunctionAndMissingPackageGiveTheCodesMessages()
		{
			var up = Start();
			// A null plan, an empty mark and an empty function each fail with their own resource
			// text, and an edit with a null mark fails the same way as creation.
			Assert.Equal(Text(23120115), Assert.Throws<GNonFatalException>(() => Novy(up, Spa, "X", spisPl: null)).Message);
			Assert.Equal(Text(23120116), Assert.Throws<GNonFatalException>(() => Novy(up, Spa, "X", spisZnak: "")).Message);
			Assert.Equal(Text(23120150), Assert.Throws<GNonFatalException>(() => Novy(up, Spa, "X", ixsFun: "")).Message);
			var d = Novy(up, Spa, "Balík");
			Assert.Equal(Text(23120116), Assert.Throws<GNonFatalException>(() =>
				d.OpravaBaliku(Spa, d.IxsFunAkt, d.Nazev, d.Popis, d.Poznamka, d.Umisteni, d.Police, d.Paprsek, d.BmPos, d.Bm, d.Kubatura, d.Vaha, d.IxsUlm, d.SpisPl, GString.Null,
					d.RokSkartace, d.RokPredaniSpra, d.PrizRokSkPre, d.KodTyz, d.RokOd, d.RokDo, d.PrizRokPrep, d.PocetKrabic, d.IxsSuOd, GString.Null, d.PrizPocPrep, d.PrizSkznPrep,
					d.SkarZnak, d.SkarLhuta, d.SkarLhutaSpra, new GInt16(1), new GInt16(0), new GInt16(0))).Message);
			// IsType checks that the exception is exactly the argument-null one, a subtype of
			// GException.
			Assert.IsType<GArgumentNullException>(Assert.ThrowsAny<GException>(() => d.ReadDetailBaliku(GString.Null)));
			Assert.Equal(Text(23120258), Assert.Throws<GException>(() => GSpiClientCommon.SetDetailBaliku("ZUP999999999", up)).Message);
			// Cancelling through a detail that has loaded nothing is expected to fail with this
			// fixed message.
			Assert.Equal("Detail balíku není načten.", Assert.Throws<GException>(() => new GDetailBaliku(up).StornovaniBaliku(Spa)).Message);
		}

		[Fact]
		public void EnabledActionsFollowStateLoanAndShreddingMark()
		{
			var up = Start();
			// The phase parameter enables the archive actions; at the end it is switched to
			// another phase to show they turn off.
			Telvovio.Spi.Server.GSpiDatabase.Current.SetParameter("wfl_faze", "Spisovna");
			var uUzivatele = Novy(up, null, "U uživatele");
			// A package kept by the user is editable. Passing true means an edit is in progress,
			// which enables save and cancel and disables edit and print.
			Assert.Equal(TypZobrazeniDetailuObecneho.Editace, uUzivatele.SetEnabledActions(false, TypZobrazeniDetailuObecneho.Editace));
			Assert.Equal(LzeEditacniRezimEnum.Lze, uUzivatele.LzeEditovat);
			Assert.True(uUzivatele.ActionEditovatEnabled && uUzivatele.ActionVlozitDokSpisEnabled && uUzivatele.ActionStornovatEnabled && uUzivatele.ActionTiskObsahuEnabled);
			Assert.False(uUzivatele.ActionVypujcitBalikEnabled || uUzivatele.ActionZtratitZeSpisovnyEnabled || uUzivatele.ActionZmenitNa_SEnabled || uUzivatele.ActionPripravitKPredaniEnabled);
			uUzivatele.SetEnabledActions(true, TypZobrazeniDetailuObecneho.Editace);
			Assert.True(uUzivatele.ActionUlozitEnabled && uUzivatele.ActionZrusitZmenyEnabled);
			Assert.False(uUzivatele.ActionEditovatEnabled || uUzivatele.ActionTiskObsahuEnabled);

			var veSpisovne = Novy(up, Spa, "Ve spisovně");
			// A stored package is expected to allow loan, loss and change to S, but not change to
			// A, inserting items, return of a loan or cancelling changes.
			Assert.Equal(TypZobrazeniDetailuObecneho.Detail, veSpisovne.SetEnabledActions(false, TypZobrazeniDetailuObecneho.Detail));
			Assert.True(veSpisovne.ActionVypujcitBalikEnabled && veSpisovne.ActionZtratitZeSpisovnyEnabled && veSpisovne.ActionZmenitNa_SEnabled && veSpisovne.ActionEditovatEnabled);
			Assert.False(veSpisovne.ActionZmenitNa_AEnabled || veSpisovne.ActionVlozitDokSpisEnabled || veSpisovne.ActionVratitVypujckuEnabled || veSpisovne.ActionZrusitZmenyEnabled);

			var vypujceny = Novy(up, Spa, "Vypůjčený");
			Telvovio.Spi.Server.GSpiDatabase.Set(Telvovio.Spi.Server.GSpiDatabase.Current["spizup"].Select("ixs_zup = '" + vypujceny.IxsZup.Value + "'")[0], "priz_vyp", 1);
			vypujceny.ReadDetailBaliku(vypujceny.IxsZup);
			// A package on loan downgrades the requested Editace to Cteni and allows only return
			// or loss from the loan.
			Assert.Equal(TypZobrazeniDetailuObecneho.Cteni, vypujceny.SetEnabledActions(false, TypZobrazeniDetailuObecneho.Editace));
			Assert.True(vypujceny.ActionVratitVypujckuEnabled && vypujceny.ActionZtratitZVypujckyEnabled && vypujceny.LzeVratitVypujcku);
			Assert.False(vypujceny.ActionVypujcitBalikEnabled || vypujceny.ActionEditovatEnabled || vypujceny.ActionStornovatEnabled || vypujceny.LzeVypujcitZeSpisovny);

			var skartovany = Novy(up, Spa, "Se skartačním příznakem");
			Telvovio.Spi.Server.GSpiDatabase.Set(Telvovio.Spi.Server.GSpiDatabase.Current["spizup"].Select("ixs_zup = '" + skartovany.IxsZup.Value + "'")[0], "priz_skar", 1);
			skartovany.ReadDetailBaliku(skartovany.IxsZup);
			// The shredding flag also forces read-only, yet the loan stays allowed until the
			// package is cancelled.
			Assert.Equal(TypZobrazeniDetailuObecneho.Cteni, skartovany.SetEnabledActions(false, TypZobrazeniDetailuObecneho.Editace));
			Assert.True(!skartovany.ActionEditovatEnabled && !skartovany.ActionStornovatEnabled && skartovany.ActionVypujcitBalikEnabled);

			skartovany.StornovaniBaliku(Spa);
			skartovany.SetEnabledActions(false, TypZobrazeniDetailuObecneho.Detail);
			Assert.False(skartovany.ActionVypujcitBalikEnabled || skartovany.LzeVypujcitZeSpisovny);
			var ztraceny = Novy(up, Spa, "Ztracený");
			ztraceny.ZtratitZeSpisovny();
			// Re-read after being marked lost so that the enabled actions reflect the stored
			// state.
			ztraceny = GSpiClientCommon.SetDetailBaliku(ztraceny.IxsZup, up);
			ztraceny.SetEnabledActions(false, TypZobrazeniDetailuObecneho.Detail);
			Assert.True(ztraceny.ActionVratitZtracenyZeSpisovnyEnabled);
			ztraceny.NaleztZtracenyVeSpisovne();
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, ztraceny.StavSul.Value);

			Telvovio.Spi.Server.GSpiDatabase.Current.SetParameter("wfl_faze", "Podatelna");
			veSpisovne.SetEnabledActions(false, TypZobrazeniDetailuObecneho.Detail);
			Assert.False(veSpisovne.LzeAkceSpisovny || veSpisovne.ActionVypujcitBalikEnabled || veSpisovne.ActionZmenitNa_SEnabled);
		}

		/// <summary>
		/// The rows of the package's content table, ordered by poradi.
		/// </summary>
		static IEnumerable<string> Obsah(GUserProcess up, GString ixsZup)
		{
			return Telvovio.Spi.Server.GSpiDatabase.Current["spivzup"].Select("ixs_zup = '" + ixsZup.Value + "'", "poradi").Select(r => (string)r["ixp"]);
		}

		[Fact]
		public void DocumentsGoInAndOutWithCountOrderAndChecks()
		{
			var up = Start();
			var d = Novy(up, Spa, "Obsah");
			d.VlozeniPisemnostiDoBaliku(GExampleData.Dokument, GString.Null);
			d.VlozeniPisemnostiDoBaliku(GExampleData.Spis, GString.Null);
			// Each of the two inserted items is counted once in both PocetJ and PocetPis.
			Assert.Equal((2, 2), (d.PocetJ.Value, d.PocetPis.Value));
			// Only the file is given an order; it is expected first, with the unlisted document
			// after it.
			d.UlozPoradiObsahuBaliku(d.IxsZup, new List<GString> { GExampleData.Spis });
			Assert.Equal(new[] { GExampleData.Spis, GExampleData.Dokument }, Obsah(up, d.IxsZup));
			Assert.Equal(GExampleData.DokumentVeSpisu, d.ObsahTypovehoSpisu(GExampleData.Spis).Single().ixp.Value.Trim());

			// A document inside a file cannot go in on its own, and DOK000000004 does not match
			// the package's 101.1 profile.
			Assert.Equal(Text(23120262), Assert.Throws<GNonFatalException>(() => d.VlozeniPisemnostiDoBaliku(GExampleData.DokumentVeSpisu, GString.Null)).Message);
			Assert.Equal(Text(23120184), Assert.Throws<GNonFatalException>(() => d.VlozeniPisemnostiDoBaliku("DOK000000004", GString.Null)).Message);
			// The check returns the rejection text instead of throwing; for the fitting
			// DOK000000005 it asks for a takeover.
			d.KontrolaMoznostiVlozeni(d.IxsZup, "DOK000000004", out string dotaz, out bool prevzit);
			Assert.Equal((Text(23120184), false), (dotaz, prevzit));
			d.KontrolaMoznostiVlozeni(d.IxsZup, "DOK000000005", out dotaz, out prevzit);
			Assert.True(prevzit);
			Assert.True(d.LzeVlozitSeznamIxpDoBaliku(new GString[] { GExampleData.Dokument, "DOK000000005" }, out string hlaska));
			Assert.False(d.LzeVlozitSeznamIxpDoBaliku(new GString[] { GExampleData.Dokument, "DOK000000004" }, out hlaska));
			Assert.Equal(Text(23120184), hlaska);
			// Rows with the same plan, mark and shredding mark fit one package and give the 101.1
			// profile; a third row of 102.3 makes them not fit.
			var t = new DataTable();
			foreach (var c in new[] { "spis_pl", "spis_znak", "skar_znak" })
				t.Columns.Add(c);
			t.Rows.Add("SP2024", "101.1", "A");
			t.Rows.Add("SP2024", "101.1", "A");
			Assert.True(d.JeMozneVlozitDoJednohoBaliku(t.Rows.Cast<DataRow>().ToList(), out GSslProfilStruktura profil));
			Assert.Equal("101.1", profil.SpZnak.Value);
			t.Rows.Add("SP2024", "102.3", "S");
			Assert.False(d.JeMozneVlozitDoJednohoBaliku(t.Rows.Cast<DataRow>().ToList(), out profil));

			// A bulk insert reports only the failed items, here DOK000000004, and adds
			// DOK000000005.
			var vysledek = d.HromadneVlozeniPisemnostiDoBaliku(new GString[] { "DOK000000005", "DOK000000004" }, d.IxsZup, false, Spa);
			Assert.Equal(("DOK000000004", Text(23120184)), (vysledek.Items.Single().Key.Value, vysledek.Items.Single().Message));
			d.VlozeniNeevidPisemnostiDoBaliku(new GNeevidDokSpisDto { vec = "Stará korespondence" });
			// 4 in all: the document, the file, DOK000000005 and the one unregistered item.
			Assert.Equal((4, 1), (d.PocetDokSpisVBaliku(d.IxsZup, TypObsahuBaliku.Vse), d.PocetDokSpisVBaliku(d.IxsZup, TypObsahuBaliku.Neevidovane)));

			d.VyjmutiPisemnostiZBaliku(GExampleData.Spis);
			Assert.Equal(GExampleData.Dokument, Obsah(up, d.IxsZup).First());
			// Taking the file out leaves 3; the bulk removal reports DOK000000004, which is not in
			// the package, and removes DOK000000005, leaving 2.
			Assert.Equal((3, 3), (d.PocetJ.Value, d.PocetPis.Value));
			vysledek = d.HromadneVyjmoutPisemnostiZBaliku(new GString[] { "DOK000000005", "DOK000000004" });
			Assert.Equal("DOK000000004", vysledek.Items.Single().Key.Value);
			Assert.Equal(2, Obsah(up, d.IxsZup).Count());

			var db = Telvovio.Spi.Server.GSpiDatabase.Current;
			// DOK000000005 is given DOK000000006 as its pair. With the pair flag true the bulk
			// insert adds both, after the two existing items, and reports no failures.
			Telvovio.Spi.Server.GSpiDatabase.Set(db["wflspid"].Select("ixp = 'DOK000000005'")[0], "priz_cj", 1, "ixp_vyriz", "DOK000000006");
			Assert.True(d.IfDotazVlozitIParovyDokument("DOK000000005", out GString parovy, out dotaz));
			Assert.Equal(("DOK000000006", Text(23120103) + " " + Text(23120101) + " " + Text(23120082) + "?"), (parovy.Value, dotaz));
			Assert.Empty(d.HromadneVlozeniPisemnostiDoBaliku(new GString[] { "DOK000000005" }, d.IxsZup, true, Spa).Items);
			Assert.Equal(new[] { "DOK000000005", "DOK000000006" }, Obsah(up, d.IxsZup).Skip(2));

			// With mark checking off, DOK000000004 fails with another text. A limit of 4 then
			// rejects a fifth item, because the package already holds 4.
			db.SetParameter("spi_kon_spz_zup", 0);
			Assert.Equal(Text(23120183), Assert.Throws<GNonFatalException>(() => d.VlozeniPisemnostiDoBaliku("DOK000000004", GString.Null)).Message);
			db.SetParameter("spi_max_dok_zup", 4);
			Assert.Equal(Text(23120175), Assert.Throws<GNonFatalException>(() => d.VlozeniPisemnostiDoBaliku(GExampleData.NeevidDokument, GString.Null)).Message);
			Assert.Equal(GResources.GetResourceText(23190627, GExampleData.Dokument, d.IxsZup), Assert.Throws<GNonFatalException>(() => d.KontrolaPoctuEntitVBaliku(d.IxsZup, new GString[] { GExampleData.Dokument })).Message);
		}

		[Fact]
		public void AssignmentInPreparationItsCancellationsAndHistory()
		{
			var up = Start();
			var d = Novy(up, null, "K předání");
			// Created without an archive it stays with the user. Assigning with flag 0 leaves it
			// in preparation with a target, and with flag 1 resolves it and gives it a mark.
			Assert.Equal((short)TypStavu.U_uzivatele, d.StavSul.Value);
			d.PrideleniBalikuVPriprave(So, new GInt16(0));
			Assert.Equal(((short)TypStavu.VPriprave, So), (d.StavSul.Value, d.IxsSpiDo.Value));
			d.PrideleniBalikuVPriprave(So, new GInt16(1));
			Assert.Equal((short)TypStavu.Vyrizeno, d.StavSul.Value);
			Assert.Equal(("Spisovna odboru", "SO/" + DateTime.Now.Year + "/1"), (d.NazevSpisovnyAkt.Value.Trim(), d.ZnackaZup.Value));
			d.StornoPrideleniSpisovne();
			// Cancelling the archive assignment goes back to preparation and clears the mark, so
			// the number check gives 0.
			Assert.True(d.StavSul.Value == (short)TypStavu.VPriprave && d.ZnackaZup.IsNull);
			Assert.Equal(0, d.ExistujeCisloBaliku(d.IxsZup, So).Value);
			// The change date is passed so the cancellation matches the current record; re-reading
			// shows the package back with the user and no target.
			d.StornoPrideleniBalikuVPriprave(d.IxsZup, d.DatZmena);
			d.ReadDetailBaliku(d.IxsZup);
			Assert.True(d.StavSul.Value == (short)TypStavu.U_uzivatele && d.IxsSpiDo.IsNull);

			// Seven entries in order, all under the archivist's function; the check result text is
			// prefixed with a resource text.
			d.ZapisDoHistorieBaliku(d.IxsZup, SpictyaEnum.ZapFajl, "Poznámka archiváře");
			d.InsertVysledekKontrolyObsahuDoHistorie(d.IxsZup, "bez závad");
			var historie = Telvovio.Spi.Server.GSpiDatabase.Current["spihist"].Select("ixs_zup = '" + d.IxsZup.Value + "'")
				.Select(r => ((SpictyaEnum)(short)r["typ"], (string)r["text"], (string)r["ixs_fun"])).ToList();
			Assert.Equal(new[] { SpictyaEnum.Zalozeni, SpictyaEnum.Prideleni, SpictyaEnum.Prideleni, SpictyaEnum.StornoPrideleni, SpictyaEnum.StornoPrideleni,
				SpictyaEnum.ZapFajl, SpictyaEnum.ZapFajl }, historie.Select(h => h.Item1));
			Assert.Equal(Text(23120163) + " bez závad", historie.Last().Item2);
			Assert.All(historie, h => Assert.Equal(GExampleData.Archivar, h.Item3));

			// After resolving, the archive assignment takes the change date; re-read, it is
			// Pridelen with a mark, and undoing it gives Predano with no mark.
			d.PrideleniBalikuVPriprave(So, new GInt16(1));
			new GAkceVeSpisovne(up).PridelitBalikSpisovne(d.IxsZup, So, d.DatZmena);
			d = GSpiClientCommon.SetDetailBaliku(d.IxsZup, up);
			Assert.Equal(((short)SpicsulEnum.Pridelen, "SO/" + DateTime.Now.Year + "/1"), (d.StavSul.Value, d.ZnackaZup.Value));
			d.ZrusitPrideleniBalikuSpisovne();
			Assert.True(d.StavSul.Value == (short)SpicsulEnum.Predano && d.ZnackaZup.IsNull);

			// A package already in the archive cannot be assigned in preparation, and the message
			// names its id.
			var veSpisovne = Novy(up, Spa, "Ve spisovně");
			Assert.Equal(GResources.GetResourceText(23190629, veSpisovne.IxsZup), Assert.Throws<GNonFatalException>(() => veSpisovne.PrideleniBalikuVPriprave(So, new GInt16(1))).Message);
			Assert.Throws<GException>(() => new GDetailBaliku(up).StornoPrideleniSpisovne());
		}

		[Fact]
		public void SearchFindsTheMatchingPackagesOnly()
		{
			var up = Start();
			// a, b and z stay with the user, c is in the archive, and z has type 70; a gets the
			// seeded document.
			var a = Novy(up, null, "Stavební řízení Na Výsluní", ixsUlm: "ULM000000101").IxsZup.Value;
			var b = Novy(up, null, "Matrika 2024", spisZnak: "102.3").IxsZup.Value;
			var c = Novy(up, Spa, "Stavební archiv").IxsZup.Value;
			var z = Novy(up, null, "Jiný typ", typ: 70).IxsZup.Value;
			GSpiClientCommon.SetDetailBaliku(a, up).VlozeniPisemnostiDoBaliku(GExampleData.Dokument, GString.Null);
			var h = new GSpiHledani(up);
			Func<GHledaniBalikuDto, IEnumerable<string>> najdi = m => h.SeznamBaliku(m).Select(x => x.ixs_zup.Value).OrderBy(x => x);

			Assert.Equal(TypOblastHledani.Registratura, h.GetOblastHledaniByFaze());
			// The default search expects a and b only, without c in the archive and without z.
			Assert.Equal(new[] { a, b }, najdi(new GHledaniBalikuDto()));
			// Name search ignores case unless CaseSensitive is set.
			Assert.Equal(new[] { a }, najdi(new GHledaniBalikuDto { nazev = "stavební" }));
			Assert.Empty(najdi(new GHledaniBalikuDto { nazev = "stavební", CaseSensitive = true }));
			// Finds a through the subject of the document put into it above.
			Assert.Equal(new[] { a }, najdi(new GHledaniBalikuDto { vecVlozenehoDokumentu = "stavební povolení" }));
			Assert.Equal(new[] { b }, najdi(new GHledaniBalikuDto { spis_znak = "102.3" }));
			Assert.Equal(new[] { a }, najdi(new GHledaniBalikuDto { budova_kod = "B1", ixs_ulm = "ULM000000101" }));
			// For inserting under 101.1, a and z are offered in the registry area, and only c in
			// the archive area.
			Assert.Equal(new[] { a, z }, h.SeznamBalikuKVlozeni(TypOblastHledani.Registratura, new GSslProfilStruktura { SpPlan = "SP2024", SpZnak = "101.1" })
				.Select(r => r.ixs_zup.Value).OrderBy(x => x));
			Assert.Equal(new[] { c }, h.SeznamBalikuKVlozeni(TypOblastHledani.SpisovnaUloznaCinnostni, new GSslProfilStruktura { SpPlan = "SP2024", SpZnak = "101.1" })
				.Select(r => r.ixs_zup.Value));
			var db = Telvovio.Spi.Server.GSpiDatabase.Current;
			// spisový plán se skartační lhůtou: balík jiného spisového plánu nevyhovuje
			db.SetParameter("spi_kon_spz_zup", 1);
			// With mark checking on, a profile of another plan matches no package.
			Assert.Empty(h.SeznamBalikuKVlozeni(TypOblastHledani.Registratura, new GSslProfilStruktura { SpPlan = "SP2023", SpZnak = "101.1", SkartLhuta = 10 }));
			// útvar uživatele a jeho podřízené útvary, i při opakovaném hledání
			db.Insert("ginsesu", "ixs_su", "SU0000000009", "nazev", "Oddělení matriky", "ixs_su_nad", GExampleData.Odbor, "ixs_isu", GExampleData.Organizace);
			db.SetParameter("usu_spi_vlo_zup", 1);
			Func<IEnumerable<string>> utvary = () => h.GetFiltersHledaniBaliku(new GHledaniBalikuDto()).First(f => f.Field == ColHledaniBaliku.ixs_su_akt).Values.Select(v => v.Value.ToString());
			for (int i = 0; i < 20; i++)
				utvary();
			Assert.Equal(new[] { GExampleData.Odbor, "SU0000000009" }, utvary());

			// In the archive phase the area changes, and the seeded package and c are found there.
			Telvovio.Spi.Server.GSpiDatabase.Current.SetParameter("wfl_faze", "Spisovna");
			Assert.Equal(TypOblastHledani.SpisovnaUloznaCinnostni, h.GetOblastHledaniByFaze());
			Assert.Equal(new[] { GExampleData.Balik, c }, najdi(new GHledaniBalikuDto { oblastHledani = TypOblastHledani.SpisovnaUloznaCinnostni }));
			Assert.Equal(new[] { c }, najdi(new GHledaniBalikuDto { oblastHledani = TypOblastHledani.SpisovnaUloznaCinnostni, ixs_spi_akt = Spa, nazev = "archiv" }));
			Assert.Empty(najdi(new GHledaniBalikuDto { oblastHledani = TypOblastHledani.SpisovnaUloznaCinnostni, ixs_spi_akt = So }));

			// Number 1 of this year in the administrative archive is c; number 2 is not found.
			Assert.Equal(c, h.HledatBalik(new GInt32(1), (short)DateTime.Now.Year, Spa).Value);
			Assert.True(h.HledatBalik(new GInt32(2), (short)DateTime.Now.Year, Spa).IsNull);
			// A found id gives true and an empty message; an unknown id gives false and a resource
			// text.
			Assert.True(h.HledejBalikDlePID(c, out string hlaska) && hlaska == string.Empty);
			Assert.False(h.HledejBalikDlePID("ZUP999999999", out hlaska));
			Assert.Equal(Text(23120258), hlaska);
		}

		[Fact]
		public void UnregisteredDocumentIsCreatedReadAndEdited()
		{
			var up = Start();
			var n = new GDetailNeevidDokSpis(up);
			GString ixp = n.GenerateIxpDokSpis();
			// The id from GenerateIxpDokSpis is passed into creation; the detail then shows the
			// unregistered flag and the user's function and unit, with no package.
			n.Novy(new GNeevidDokSpisDto { ixp = ixp, vec = "Pozvánka", priz_spis = 0, spis_pl = "SP2024", spis_znak = "101.1", skar_znak = "S", skar_lhuta = 5 });
			var det = n.Detail(ixp);
			Assert.Equal(("Pozvánka", (short)1, GExampleData.Archivar, GExampleData.Odbor), (det.vec.Value, det.priz_neevid.Value, det.ixs_fun.Value, det.ixs_su.Value));
			Assert.True(det.ixs_zup.IsNull);
			det.vec = "Pozvánka na jednání";
			n.Oprava(det);
			Assert.Equal("Pozvánka na jednání", n.Detail(ixp).vec.Value);
			n.SetIxbElPrilohy(ixp, "ELE000000001");
			Assert.Equal("ELE000000001", n.GetIxbElPrilohy(ixp).Value);
			Assert.Equal((short)1, n.Detail(GExampleData.NeevidDokument).priz_neevid.Value);
			// Reading a registered document as unregistered throws, as does setting the attachment
			// of an unknown id.
			Assert.Throws<GNonFatalException>(() => n.Detail(GExampleData.Dokument));
			Assert.Throws<GNonFatalException>(() => n.SetIxbElPrilohy("NEV999999999", "ELE000000001"));
		}

		[Fact]
		public void PackageItemDetail()
		{
			var up = Start();
			var d = Novy(up, Spa, "Položky");
			d.VlozeniPisemnostiDoBaliku(GExampleData.Spis, GString.Null);
			var v = new GDetSpivzup(up);
			v.ReadSpivzupDetail(GExampleData.Spis);
			// The item detail for the file shows its package, the package flag, the file flag, the
			// name, the package mark, and its origin unit and owner.
			Assert.Equal((d.IxsZup.Value, (short)1, (short)1, "Položky", "SA/" + DateTime.Now.Year + "/1"), (v.IxsZup.Value, v.PrizZup.Value, v.PrizSpis.Value, v.Nazev.Value, v.AktZnacka.Value));
			Assert.Equal(("101.1", "Odbor vnitřních věcí", "Jana Nováková"), (v.SpisZnak.Value, v.NazevSuOd.Value, v.NazevRefOd.Value));
			var row = v.GetDetailSpivzup(GExampleData.Spis).Single();
			Assert.Equal((d.IxsZup.Value, 1, "Položky", (short)SpicsulEnum.UlozenoVeSpisovne), (row.ixs_zup.Value, row.poradi.Value, row.nazev.Value, row.stav_sul.Value));
			v.ReadSpivzupDetail(GExampleData.Dokument);
			// A document in no package reads with flag 0 and no package id and has no rows; an
			// unknown id throws.
			Assert.True(v.PrizZup.Value == 0 && v.IxsZup.IsNull);
			Assert.Empty(v.GetDetailSpivzup(GExampleData.Dokument));
			Assert.Throws<GNonFatalException>(() => v.ReadSpivzupDetail("DOK999999999"));
		}
	}
}
