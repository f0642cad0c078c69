/*
 * Tests for GUloznaMista and GReaderSpiSpisulm against seeded example data. Each test seeds the
 * database, adds the buildings, segments and rooms from Budovy, starts a session and creates
 * storage places through Nove. The tests then check the building tree in hierarchical and linear
 * form, reading and deactivating places, the nesting rules when places move, and the errors raised
 * for blank, null or unknown input.
 */
using System;
using System.Linq;
using Telvovio.General;
using Telvovio.Spi.Client;
using Telvovio.Spi.Example;
using Telvovio.Spi.Interface;
using Xunit;

namespace Telvovio.Spi.Tests
{
	/// <summary>Strom uložných míst, jejich seznamy, čtečka a správa.</summary>
	public class StoragePlacesTests
	{
		/// <summary>Budovy, segmenty a místnosti, jak by je zadal modul Gin: Radnice (B1) se dvěma segmenty, Sklad (B2) bez uložných míst.</summary>
		static void Budovy(Telvovio.Spi.Server.GSpiDatabase db)
		{
			// Only B1 gets ixs_su; the GetIco test depends on that. The leading spaces in "
			// Radnice" and the other padded names check that the trees trim them, since the tree
			// asserts expect "Radnice".
			db.Insert("ginsbud", "budova_kod", "B1", "budova_naz", "  Radnice", "aktivita", 1, "ixs_su", GExampleData.Odbor);
			db.Insert("ginsbud", "budova_kod", "B2", "budova_naz", "Sklad", "aktivita", 1);
			db.Insert("ginssbu", "budova_kod", "B1", "segment_kod", "S1", "segment_naz", "Přízemí ", "aktivita", 1);
			db.Insert("ginssbu", "budova_kod", "B1", "segment_kod", "S2", "segment_naz", "Sklep", "aktivita", 1);
			db.Insert("ginsmis", "budova_kod", "B1", "segment_kod", "S1", "mistnost_kod", "M101", "mistnost_naz", " Spisovna 101", "aktivita", 1);
			db.Insert("ginsmis", "budova_kod", "B1", "segment_kod", "S2", "mistnost_kod", "M001", "mistnost_naz", "Archiv", "aktivita", 1);
		}

		/// <summary>Nové uložné místo, jak ho zakládá obrazovka; s nadřízeným místem umístěné pod ně.</summary>
		static GString Nove(GUloznaMista ulm, string popis, string budova, string segment, string mistnost, GString nad = null)
		{
			// The new place is created without a parent and then moved under nad. Nested places
			// therefore pass null codes and take their building, segment and room from the parent.
			GString ixsUlm = ulm.GenerateIxsUlm();
			ulm.NoveUlozneMisto(new GUlozneMistoDto { ixs_ulm = ixsUlm, popis = popis, budova_kod = budova, segment_kod = segment, mistnost_kod = mistnost });
			if (nad != null)
				ulm.ZmenaUmisteni(new GUmisteniDto { ixs_ulm = ixsUlm, ixs_ulm_nad = nad });
			return ixsUlm;
		}

		[Fact]
		public void TreeOfBuildingsSegmentsRoomsAndNestedPlaces()
		{
			var db = GExampleData.Seed();
			Budovy(db);
			var up = GExampleData.Start();
			var ulm = new GUloznaMista(up);
			GString regal = Nove(ulm, "Regál 1", "B1", "S1", "M101");
			GString police = Nove(ulm, " Police 1 ", null, null, null, regal);
			GString krabice = Nove(ulm, "Krabice A", null, null, null, police);
			GString regal2 = Nove(ulm, "Regál 2", "B1", "S2", "M001");

			// With true, only buildings that hold a place are returned, so Sklad (B2) is left out.
			// ImageIndex is 1 for a building, 2 for a segment, 3 for a room and 4 for a place.
			var strom = ulm.GetDataStromuULM(true);
			var budova = Assert.Single(strom);
			Assert.Equal(("B1", "Radnice", 1), (budova.ID.Value, budova.Text.Value, (int)budova.ImageIndex.Value));
			Assert.Equal(new[] { "B1|S1", "B1|S2" }, budova.Nodes.Select(s => s.ID.Value));
			Assert.Equal(("Přízemí", 2), (budova.Nodes[0].Text.Value, (int)budova.Nodes[0].ImageIndex.Value));
			var mistnost = Assert.Single(budova.Nodes[0].Nodes);
			Assert.Equal(("B1|S1|M101", "Spisovna 101", 3), (mistnost.ID.Value, mistnost.Text.Value, (int)mistnost.ImageIndex.Value));
			// In the hierarchical tree, nested places are not nested. All three sit directly under
			// the room, each with the ID room|ixs_ulm.
			Assert.Equal(new[] { "B1|S1|M101|" + regal.Value, "B1|S1|M101|" + police.Value, "B1|S1|M101|" + krabice.Value }, mistnost.Nodes.Select(n => n.ID.Value));
			Assert.Equal(new[] { "Regál 1", "Police 1", "Krabice A" }, mistnost.Nodes.Select(n => n.Text.Value));
			Assert.All(mistnost.Nodes, n => Assert.Equal(4, n.ImageIndex.Value));
			Assert.Equal(regal2.Value, budova.Nodes[1].Nodes.Single().Nodes.Single().ulozneMisto_kod.ixs_ulm.Value);

			var linearne = ulm.GetDataStromuULMLinearne(true);
			string m101 = "B1|S1|M101", r = m101 + "|" + regal.Value, p = r + "|" + police.Value;
			// The linear tree does chain the IDs through the parents, so Krabice A ends up as
			// B1|S1|M101|regal|police|krabice.
			Assert.Equal(new[] { "B1", "B1|S1", m101, r, p, p + "|" + krabice.Value, "B1|S2", "B1|S2|M001", "B1|S2|M001|" + regal2.Value },
				linearne.Select(n => n.ID.Value));
			// A building has an empty IDParent. Each other node's parent is the ID of the node
			// before it in the chain.
			Assert.Equal(new[] { "", "B1", "B1|S1", m101, r, p, "B1", "B1|S2", "B1|S2|M001" }, linearne.Select(n => n.IDParent.Value));
			Assert.Equal(new short[] { 1, 2, 3, 4, 4, 4, 2, 3, 4 }, linearne.Select(n => n.ImageIndex.Value));
			Assert.Equal("Police 1", linearne[4].Text.Value);
			var kod = linearne[5].ulozneMisto_kod;
			// Krabice A was created with null codes, yet its key carries B1/S1/M101, which shows
			// the location was inherited through the nesting.
			Assert.Equal(("B1", "S1", "M101", krabice.Value), (kod.budova_kod.Value, kod.segment_kod.Value, kod.mistnost_kod.Value, kod.ixs_ulm.Value));

			// Bez omezení na budovy s uložným místem i Sklad bez segmentů; bez omezení na aktivní i neaktivní místo s aktivitou a kódy místnosti.
			Assert.Equal(new[] { "B1", "B2" }, ulm.GetDataStromuULM(false).Select(b => b.ID.Value));
			// Sets Regál 2's activity to 0 with the subordinate flag off, so only this place is
			// affected.
			ulm.ZmenaAktivityUloznehoMista(regal2, 0, 0, GDateTime.Null);
			strom = ulm.GetDataStromuULM(true, false);
			// The Regál 1 node is still active while its sibling room's place below is not.
			Assert.Equal(1, strom[0].Nodes[0].Nodes[0].Nodes[0].aktivita.Value);
			var neaktivni = strom[0].Nodes[1].Nodes.Single().Nodes.Single();
			kod = neaktivni.ulozneMisto_kod;
			Assert.Equal((0, "B1", "S2", "M001", regal2.Value), (neaktivni.aktivita.Value, kod.budova_kod.Value, kod.segment_kod.Value, kod.mistnost_kod.Value, kod.ixs_ulm.Value));
		}

		[Fact]
		public void NewPlaceIsReadChangedAndDeactivated()
		{
			var db = GExampleData.Seed();
			Budovy(db);
			var up = GExampleData.Start();
			var ulm = new GUloznaMista(up);
			GString ixsUlm = ulm.GenerateIxsUlm();
			// kod_tyu 2 is passed through so the reader assert can check that it round-trips.
			ulm.NoveUlozneMisto(new GUlozneMistoDto { ixs_ulm = ixsUlm, popis = "Regál 7", kod_tyu = 2, budova_kod = "B1", segment_kod = "S1", mistnost_kod = "M101" });

			var reader = new GReaderSpiSpisulm(up);
			Assert.True(reader.SetValidData(ixsUlm));
			// IxsSpi comes from the seeded example data rather than from the DTO, so the reader
			// fills it itself.
			Assert.Equal(("Regál 7", "Radnice", "Přízemí", "Spisovna 101", GExampleData.SpravniArchiv, (short)1, (short)2),
				(reader.Popis.Value, reader.BudovaNaz.Value, reader.SegmentNaz.Value, reader.MistnostNaz.Value, reader.IxsSpi.Value, reader.Aktivita.Value, reader.KodTyu.Value));
			var seznam = ulm.GetSeznamUloznychMist(new GUloznaMistaFilterDto { budova_kod = "B1", mistnost_kod = "M101", pouzeAktivni = true });
			Assert.Equal("Regál 7", Assert.Single(seznam).popis.Value);
			Assert.Equal((short)1, ulm.DetailUmisteni(ixsUlm, true).uroven.Value);
			Assert.Equal("B1", ulm.SeznamBudov(true, true).Single().budova_kod.Value);

			var detail = ulm.DetailUloznehoMista(ixsUlm);
			detail.popis = "Regál 7A";
			ulm.ZmenaUloznehoMista(detail);
			reader = new GReaderSpiSpisulm(up);
			// The value is given with a leading % to the Obsahuje operator. The match on "Regál
			// 7A" shows that the change was saved.
			Assert.Equal("Regál 7A", reader.ReadData(new GFilter<FilterSpisulm>(FilterSpisulm.Popis, OperatorEnum.Obsahuje, (GString)"%7A")).Single().popis.Value);

			// Deactivates the place with a date. After this, the three "active only" queries
			// return nothing, and the unfiltered list shows activity 0.
			ulm.ZmenaAktivityUloznehoMista(ixsUlm, 0, 0, new GDateTime(DateTime.Now));
			Assert.Empty(ulm.SeznamUloznychMist("B1", "S1", "M101", GString.Null, true, true));
			Assert.Null(ulm.DetailUmisteni(ixsUlm, true));
			Assert.Empty(ulm.SeznamBudov(true, true));
			Assert.Equal((short)0, ulm.SeznamUloznychMist("B1", "S1", "M101", GString.Null, false, true).Single().aktivita.Value);
			// Výchozí filtr čtečky (aktivita 100) najde i neaktivní místo, filtr aktivita 1 ne.
			Assert.True(reader.SetValidData(ixsUlm));
			Assert.Equal((short)0, reader.Aktivita.Value);
			// Narrows the reader's activity filter to 1, so the now inactive place is no longer
			// found.
			reader.FilterAktivita = GBaseFilter<GInt16>.In((GInt16)1);
			Assert.Empty(reader.ReadData());
		}

		[Fact]
		public void NestingMovesSubtreesAndKeepsItsRules()
		{
			var db = GExampleData.Seed();
			Budovy(db);
			var up = GExampleData.Start();
			var ulm = new GUloznaMista(up);
			GString regal = Nove(ulm, "Regál 1", "B1", "S1", "M101");
			GString police = Nove(ulm, "Police 1", null, null, null, regal);
			GString krabice = Nove(ulm, "Krabice A", null, null, null, police);
			GString regal2 = Nove(ulm, "Regál 2", "B1", "S2", "M001");

			// Úroveň a předci z vnoření, ne od volajícího; podstrom jde s přesunutým místem do jiné místnosti.
			ulm.ZmenaUmisteni(new GUmisteniDto { ixs_ulm = police, ixs_ulm_nad = regal2, uroven = 5 });
			var k = ulm.DetailUmisteni(krabice, false);
			// For Krabice A at level 3: nad_2 is the level 1 ancestor (Regál 2), nad_3 is the
			// level 2 parent (Police 1), and segment and room now come from Regál 2.
			Assert.Equal((3, regal2.Value, police.Value, "S2", "M001"), ((int)k.uroven.Value, k.ixs_ulm_nad_2.Value, k.ixs_ulm_nad_3.Value, k.segment_kod.Value, k.mistnost_kod.Value));
			// Filtering by a parent returns that parent first, followed by its whole subtree.
			Assert.Equal(new[] { regal2.Value, police.Value, krabice.Value }, ulm.SeznamUloznychMist(GString.Null, GString.Null, GString.Null, regal2, false, true).Select(r => r.ixs_ulm.Value));
			// The last argument false leaves out nested places, so only the two top-level shelves
			// remain.
			Assert.Equal(new[] { regal.Value, regal2.Value }, ulm.SeznamUloznychMist(GString.Null, GString.Null, GString.Null, GString.Null, false, false).Select(r => r.ixs_ulm.Value));

			// Do sebe ani do podřízeného, pod místo v jiné místnosti, nejvýše 5 úrovní.
			Assert.Throws<GNonFatalException>(() => ulm.ZmenaUmisteni(new GUmisteniDto { ixs_ulm = regal2, ixs_ulm_nad = krabice }));
			// Police 1 is now in room M001, while the explicit codes say M101.
			Assert.Throws<GNonFatalException>(() => ulm.ZmenaUmisteni(new GUmisteniDto { ixs_ulm = regal, budova_kod = "B1", segment_kod = "S1", mistnost_kod = "M101", ixs_ulm_nad = police }));
			// Složka lands at level 4 under Krabice A, and Obal at level 5.
			GString dno = Nove(ulm, "Obal", null, null, null, Nove(ulm, "Složka", null, null, null, krabice));
			Assert.Equal((short)5, ulm.DetailUmisteni(dno, true).uroven.Value);
			Assert.Throws<GNonFatalException>(() => Nove(ulm, "Šestá", null, null, null, dno));
			// Regál 2's subtree already reaches level 5 and Regál 1 is in another room, so either
			// rule rejects the move.
			Assert.Throws<GNonFatalException>(() => ulm.ZmenaUmisteni(new GUmisteniDto { ixs_ulm = regal2, ixs_ulm_nad = regal }));

			// Odpojení vrací místo na úroveň 1; změna aktivity s příznakem nadřízeného i pro podřízená místa.
			ulm.ZmenaUmisteni(new GUmisteniDto { ixs_ulm = krabice, budova_kod = "B1", segment_kod = "S2", mistnost_kod = "M001" });
			Assert.Equal((short)3, ulm.DetailUmisteni(dno, true).uroven.Value);
			// The second argument turns on the subordinate flag, so Regál 2 and its child Police 1
			// are both set to activity 0.
			ulm.ZmenaAktivityUloznehoMista(regal2, 1, 0, GDateTime.Null);
			// The active places left in M001 are Krabice A, Složka (Obal's level 2 parent, read
			// through nad_3) and Obal.
			Assert.Equal(new[] { krabice.Value, ulm.DetailUmisteni(dno, true).ixs_ulm_nad_3.Value, dno.Value },
				ulm.SeznamUmisteni("B1", "S2", "M001", true).Select(r => r.ixs_ulm.Value));
		}

		[Fact]
		public void EmptyNamesNullArgumentsAndWrongInput()
		{
			var db = GExampleData.Seed();
			Budovy(db);
			// The room code contains a space and the room name is empty; the tree asserts below
			// depend on both.
			db.Insert("ginsmis", "budova_kod", "B1", "segment_kod", "S2", "mistnost_kod", "M 002", "mistnost_naz", "", "aktivita", 1);
			var up = GExampleData.Start();
			var ulm = new GUloznaMista(up);
			GString skrin = Nove(ulm, "Skříň", "B1", "S2", "M 002");

			// Místnost bez názvu: lineární strom ji i s jejím místem vynechá, hierarchický ji ukáže s ID bez mezer.
			Assert.DoesNotContain(ulm.GetDataStromuULMLinearne(false), n => n.ID.Value.Contains("M_002"));
			// The hierarchical tree keeps that room and writes the space in its code as an
			// underscore in the ID.
			var mistnost = ulm.GetDataStromuULM(false)[0].Nodes[1].Nodes.Single(m => m.ID.Value == "B1|S2|M_002");
			Assert.Equal(("", "B1|S2|M_002|" + skrin.Value), (mistnost.Text.Value, mistnost.Nodes.Single().ID.Value));

			Assert.Throws<GArgumentNullException>(() => ulm.GetBudovatTreeDto(null));
			Assert.Throws<GArgumentNullException>(() => ulm.GetSegmentTreeDto(null, "B1"));
			Assert.Throws<GArgumentNullException>(() => ulm.GetMistnostTreeDto(null, "B1|S1"));
			Assert.Throws<GArgumentNullException>(() => ulm.GetUlozneMistoTreeDto(null, "B1|S1|M101"));
			Assert.Throws<GArgumentNullException>(() => ulm.NoveUlozneMisto(null));
			Assert.Throws<GArgumentNullException>(() => ulm.DetailUloznehoMista(GString.Null));
			// An identifier that does not exist raises a non-fatal error rather than returning
			// null.
			Assert.Throws<GNonFatalException>(() => ulm.DetailUloznehoMista("ULM999999999"));
			// A description that is only a space counts as blank and is rejected.
			Assert.Throws<GNonFatalException>(() => Nove(ulm, " ", "B1", "S1", "M101"));
			Assert.Throws<GNonFatalException>(() => Nove(ulm, "Regál", "B1", "S1", "M999"));
			// Reuses the identifier of Skříň, which already exists, so the duplicate is refused.
			Assert.Throws<GNonFatalException>(() => ulm.NoveUlozneMisto(new GUlozneMistoDto { ixs_ulm = skrin, popis = "Druhá" }));

			// IČO správce budovy z nadřízeného útvaru; kontrola volného místa podle parametru databáze.
			Assert.Equal("00231456", ulm.GetIco("B1").Value);
			Assert.True(ulm.GetIco("B2").IsNull);
			// Stays false until the database parameter spi_kon_vol_ulm is set to 1.
			Assert.False(GUloznaMista.IfKontrolaVolnehoMista());
			db.SetParameter("spi_kon_vol_ulm", 1);
			Assert.True(GUloznaMista.IfKontrolaVolnehoMista());
		}
	}
}
