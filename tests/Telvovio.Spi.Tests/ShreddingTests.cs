/*
 * Drives the shredding workflow of GSkartNavrhyLists against the example database held in
 * GSpiDatabase.Current. Each test first calls GExampleData.Seed and starts a session, then inserts
 * packages with documents through Balik. It then runs proposals, checks, batch loads and
 * executions through GSkartNavrhyLists, GSpiskab, GSpisska, GReaderSpisska and
 * GArchivniKnihaLists, and reads the outcome back from table rows. Helpers build filters, turn
 * packages into proposals through the work list, write temporary XML batch files and prepare batch
 * inputs. The proposal identifier returned by Akce links the later calls of a test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Client;
using Telvovio.Spi.Example;
using Telvovio.Spi.Interface;
using GSpiDatabase = Telvovio.Spi.Server.GSpiDatabase;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using Xunit;

namespace Telvovio.Spi.Tests
{
	/// <summary>Skartační řízení - nabídka a kontrola roku, návrh a jeho akce, delimitace, mimořádná skartace, dávky NDA, konflikty a archivní kniha.</summary>
	public class ShreddingTests
	{
		/// <summary>
		/// Package and document identifiers used as row keys; the tests refer to them only by these
		/// short names.
		/// </summary>
		const string B1 = "BAL000000001", B2 = "BAL000000002", B3 = "BAL000000003", D1 = "DOK000000011", D2 = "DOK000000012", D3 = "DOK000000013", D4 = "DOK000000014";
		/// <summary>
		/// Due-year rules are relative to the current year, so tests place packages before or after
		/// Rok to make them due or not yet due.
		/// </summary>
		static readonly short Rok = (short)DateTime.Now.Year;

		/// <summary>Balík uložený ve Správním archivu s dokumenty (jak by ho uložil modul spisovny).</summary>
		static void Balik(string zup, int rok, string znak, params string[] ixps)
		{
			var db = GSpiDatabase.Current;
			// dat_vzniku is set ten years before the shredding year; for example, year 2020 gives
			// a creation year of 2010. The archive book date filter depends on this.
			db.Insert("spizup", "ixs_zup", zup, "ixs_spi_akt", GExampleData.SpravniArchiv, "ixs_fun_akt", GExampleData.Archivar, "nazev", "Balík " + zup, "stav_sul", 20,
				"priz_vyp", 0, "priz_skn", 0, "skar_znak", znak, "rok_skartace", rok, "dat_vzniku", new DateTime(rok - 10, 3, 1), "dat_zmena", DateTime.Now.AddDays(-1));
			for (int i = 0; i < ixps.Length; i++)
			{
				// The third document of a package (i == 2) gets file mark 202 and the others
				// 101.1, so a 101.1 filter in the delimitation test lists only the first two.
				db.Insert("wflspid", "ixp", ixps[i], "priz_spis", 0, "vec", "Věc " + ixps[i], "ixs_su", GExampleData.Odbor, "ixs_fun", GExampleData.Archivar, "ixs_spi", GExampleData.SpravniArchiv,
					"ixs_zup", zup, "stav_sul", 20, "priz_vyp", 0, "priz_neevid", 0, "spis_znak", i == 2 ? "202" : "101.1", "skar_znak", znak, "dat_zmena", DateTime.Now.AddDays(-2));
				// spivzup links each document to its package with a 1-based poradi.
				db.Insert("spivzup", "ixs_zup", zup, "ixp", ixps[i], "poradi", i + 1, "priz_neevid", 0);
			}
		}

		static object Sloupec(string table, string key, string id, string column)
		{
			// Builds the row filter by string concatenation and takes the first match; indexing
			// [0] throws when no row matches.
			return GSpiDatabase.Current[table].Select(key + "='" + id + "'")[0][column];
		}

		/// <summary>
		/// Returns the state as short so it can be compared with SpicsulEnum values cast to short.
		/// </summary>
		static short Stav(string ixp) { return Convert.ToInt16(Sloupec("wflspid", "ixp", ixp, "stav_sul")); }

		static GSkartRizeniFiltrBaseDto Filtr(TypZobrazeniSeznamuSpi typ = TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik)
		{
			// Uses physical documents and the package view by default; the entity test passes the
			// entity view instead.
			return new GSkartRizeniFiltrBaseDto { TypSkartDokladu = TypSkartacnihoDokladu.Fyzicky, TypZobrazeniSeznamu = typ };
		}

		/// <summary>Návrh ze zadaných balíků přes pracovní seznam.</summary>
		static GString Navrh(GSkartNavrhyLists gsn, TypAkceSkartacnihoRizeni akce, params string[] baliky)
		{
			// Each package is put on the work list before Akce turns the given IDs into a
			// proposal. Akce returns the new proposal identifier.
			foreach (string zup in baliky)
				gsn.AddBalikDoSkartNavrhu(zup, Filtr());
			return gsn.Akce(new GSkartRizeniAkceInputDto { TypAkce = akce, IDs = baliky.Select(b => new GString(b)).ToArray() });
		}

		static string Soubor(string obsah)
		{
			// A GUID file name in the temp folder keeps the files of different tests apart.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, obsah);
			return path;
		}

		static string Davka(string id, string typ, string polozky, string koren = "identifikatorArchivu=\"NA-CZ\" datumVytvoreni=\"2024-05-02\"")
		{
			// Decision batches get a shredding procedure identifier and every other type gets an
			// acceptance identifier, so typ selects the root attribute.
			string atribut = typ == "SkartRozhodnuti" ? "identifikatorSkartacnihoRizeni=\"SR-7\"" : "identifikatorPrejimky=\"PR-3\"";
			// koren supplies the archive id and the creation date; BadBatchesGiveTheCodesMessages
			// passes only one of them to trigger the missing-attribute errors.
			return "<Davka ID=\"" + id + "\" identifikatorPuvodce=\"MUV\" " + atribut + " " + koren + ">" + polozky + "</Davka>";
		}

		/// <summary>
		/// One decision item: Tagy holds the document id and DatumExtAG holds the decision wording,
		/// which loading maps to a shredding mark.
		/// </summary>
		static string Rozhodnuti(string ixp, string text) { return "<SkartRozhodnuti><Tagy>" + ixp + "</Tagy><DatumExtAG>" + text + "</DatumExtAG></SkartRozhodnuti>"; }

		static GNacteniDatNDAImputDto Vstup(GSkartNavrhyLists gsn, string path, GString ska)
		{
			var dto = new GNacteniDatNDAImputDto { filePath = path, ixsSka = ska };
			// The batch data is the content list of proposal ska in the dto's own list view,
			// converted by GetSeznamProZpracovaniDavky.
			dto.data = IGSpiCommon.GetSeznamProZpracovaniDavky(gsn.SkartacniRizeni(new GSkartRizeniFiltrDto { IxsSka = ska, TypZobrazeniSeznamu = dto.typSeznamu }), false);
			// GetTypDavku reads the file and sets typDavky, which is why dto is passed by ref.
			gsn.GetTypDavku(ref dto);
			return dto;
		}

		[Fact]
		public void OfferedProceduresAndYearCheckFollowParametersVersionAndCulture()
		{
			var db = GExampleData.Seed();
			var up = GExampleData.Start();
			var gsn = new GSkartNavrhyLists(up);

			// The second save, with year 1999, is expected not to replace 2019, so
			// GetSettingsFiltru still returns 2019 with Vlastni set.
			gsn.SaveSettingsFiltru(new GPripravaSkartNavrhuFiltrDto { Vlastni = true, RokSkartace = new GInt16(2019) });
			gsn.SaveSettingsFiltru(new GPripravaSkartNavrhuFiltrDto { Vlastni = true, RokSkartace = new GInt16(1999) });
			var dto = new GPripravaSkartNavrhuFiltrDto();
			gsn.GetSettingsFiltru(ref dto);
			Assert.True(dto.Vlastni);
			Assert.Equal(2019, dto.RokSkartace.Value);

			// With no parameters set, exactly these four procedure types are offered, in this
			// order.
			Assert.Equal(new[] { TypSkartacnihoRizeni.VyraditZeSkartNavrhu, TypSkartacnihoRizeni.Pretridit, TypSkartacnihoRizeni.ObsahSpisu, TypSkartacnihoRizeni.Skartace },
				gsn.GetPripravaSkartRizeniList());
			// wfl_faze Ginis8 widens the list to eleven types. Ginis12 drops Delimitace but keeps
			// DefinitivniNavrh.
			db.SetParameter("wfl_faze", "Ginis8");
			Assert.Equal(11, gsn.GetPripravaSkartRizeniList().Count);
			db.SetParameter("wfl_faze", "Ginis12");
			Assert.DoesNotContain(TypSkartacnihoRizeni.Delimitace, gsn.GetPripravaSkartRizeniList());
			Assert.Contains(TypSkartacnihoRizeni.DefinitivniNavrh, gsn.GetPripravaSkartRizeniList());
			// db_culture sk-SK narrows the list to two types while wfl_faze is still Ginis12.
			db.SetParameter("db_culture", "sk-SK");
			Assert.Equal(new[] { TypSkartacnihoRizeni.ObsahSpisu, TypSkartacnihoRizeni.Skartace }, gsn.GetPripravaSkartRizeniList());

			string info;
			// For physical documents the year may not exceed Rok, and Rok + 1 fails with the given
			// message. For electronic documents Rok + 1 passes and Rok + 2 fails. A null year
			// fails.
			Assert.True(gsn.GetEnabledAkceSkartRizeni(TypSkartacnihoDokladu.Fyzicky, new GInt16(Rok), out info));
			Assert.False(gsn.GetEnabledAkceSkartRizeni(TypSkartacnihoDokladu.Fyzicky, new GInt16((short)(Rok + 1)), out info));
			Assert.Equal("Rok skartace je větší než aktuální rok.", info);
			Assert.True(gsn.GetEnabledAkceSkartRizeni(TypSkartacnihoDokladu.Elektronicky, new GInt16((short)(Rok + 1)), out info));
			Assert.False(gsn.GetEnabledAkceSkartRizeni(TypSkartacnihoDokladu.Elektronicky, new GInt16((short)(Rok + 2)), out info));
			Assert.False(gsn.GetEnabledAkceSkartRizeni(TypSkartacnihoDokladu.Fyzicky, GInt16.Null, out info));
			// vyvoj_db 1 lifts the year limit, so even Rok + 5 is accepted.
			db.SetParameter("vyvoj_db", 1);
			Assert.True(gsn.GetEnabledAkceSkartRizeni(TypSkartacnihoDokladu.Fyzicky, new GInt16((short)(Rok + 5)), out info));
		}

		[Fact]
		public void EntityModeMetadataCheckAndVersionRules()
		{
			var db = GExampleData.Seed();
			var gsn = new GSkartNavrhyLists(GExampleData.Start());
			// With gin_n23_spis_sk at 1, entity mode depends on db_verze: unset gives false,
			// 525.2.6 gives true and 525.3.0 gives false again. MazatSpitkonPredKontrolouMetadat
			// returns the opposite value in the first two cases.
			db.SetParameter("gin_n23_spis_sk", 1);
			Assert.False(gsn.IfSkartRizeniPoEntitach());
			Assert.True(gsn.MazatSpitkonPredKontrolouMetadat());
			db.SetParameter("db_verze", "525.2.6");
			Assert.True(gsn.IfSkartRizeniPoEntitach());
			Assert.False(gsn.MazatSpitkonPredKontrolouMetadat());
			db.SetParameter("db_verze", "525.3.0");
			Assert.False(gsn.IfSkartRizeniPoEntitach());
			// With the parameter at 0, entity mode stays off even on 525.3.1.
			db.SetParameter("gin_n23_spis_sk", 0);
			db.SetParameter("db_verze", "525.3.1");
			Assert.False(gsn.IfSkartRizeniPoEntitach());

			string dotaz;
			// Kontrola requires the metadata check while Skartace does not and returns an empty
			// question. After spi_konmet_sr is set to 0, NavrhFyzicky returns false but still
			// yields a question text.
			Assert.True(gsn.KontrolavatMetadataPredSkartacnimRizenim(TypSkartacnihoRizeni.Kontrola, out dotaz));
			Assert.False(gsn.KontrolavatMetadataPredSkartacnimRizenim(TypSkartacnihoRizeni.Skartace, out dotaz));
			Assert.Equal(string.Empty, dotaz);
			db.SetParameter("spi_konmet_sr", 0);
			Assert.False(gsn.KontrolavatMetadataPredSkartacnimRizenim(TypSkartacnihoRizeni.NavrhFyzicky, out dotaz));
			Assert.NotEqual(string.Empty, dotaz);
		}

		[Fact]
		public void ProposalFromDuePackagesIsNumberedCheckedExecutedAndFound()
		{
			GExampleData.Seed();
			var up = GExampleData.Start();
			// B1 and B2 are due one and two years back and B3 is three years ahead, so the due
			// filter lists only B1 and B2.
			Balik(B1, Rok - 1, "S", D1, D2);
			Balik(B2, Rok - 2, "S", D3);
			Balik(B3, Rok + 3, "S", D4);
			var gsn = new GSkartNavrhyLists(up);

			var due = gsn.SeznamPripravaSkartNavrhu(TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik, null, TypFormyDokumentu.Null, true, true, true, true,
				new GFilter<FilSpitska>(FilSpitska.RokSkartace, OperatorEnum.lessEqual, new GInt16(Rok)), new GFilter<FilSpitska>(FilSpitska.SkarZnak, new GString("S")));
			Assert.Equal(new[] { B1, B2 }, due.Select(r => r.ixs_zup.Value));
			gsn.AddBalikDoSkartNavrhu(B1, Filtr());
			// The work list returned after adding B2 holds both packages.
			Assert.Equal(2, gsn.AddBalikDoSkartNavrhu(B2, Filtr()).Rows.Count);
			// Predlozit turns both listed packages into a proposal and empties the work list. The
			// entity listing of the proposal is expected in the order D3, D1, D2.
			GString ska = gsn.Akce(new GSkartRizeniAkceInputDto { TypAkce = TypAkceSkartacnihoRizeni.Predlozit, IDs = new GString[] { B2, B1 } });
			Assert.Equal(0, gsn.GetAktualSpitskaData(TypSkartacnihoDokladu.Fyzicky, TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik, null).Rows.Count);
			var obsah = gsn.SkartacniRizeni(new GSkartRizeniFiltrDto { IxsSka = ska, TypZobrazeniSeznamu = TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity });
			Assert.Equal(new[] { D3, D1, D2 }, obsah.Select(r => r.ixp.Value));
			// Documents move to NaSkartaci and the package's priz_skn moves to ZarazenDoAskNAV_S.
			Assert.Equal((short)SpicsulEnum.NaSkartaci, Stav(D1));
			Assert.Equal((short)SpicsknEnum.ZarazenDoAskNAV_S, Convert.ToInt16(Sloupec("spizup", "ixs_zup", B1, "priz_skn")));

			// Setting priz_vyp on D2 directly in the table makes Kontrola record a conflict for D2
			// only. While that conflict stands, execution throws.
			GSpiDatabase.Current["wflspid"].Select("ixp='" + D2 + "'")[0]["priz_vyp"] = (short)1;
			gsn.Kontrola(new GSkartRizeniKontrolaInputDto { IxsSka = ska });
			var konflikty = new GSpiskab(up).SeznamKonfliktu(new GFilter<GFilterSpiskab>(GFilterSpiskab.IxsSka, ska));
			Assert.Equal(D2, konflikty.Single().ixp.Value);
			var provest = new GProvedeniSkartRizeniInputBaseDto { IxsSka = ska };
			Assert.Throws<GNonFatalException>(() => gsn.ProvestSkartacniRizeni(provest));
			// Taking D2 out of the proposal clears the conflicts and returns D2 to
			// UlozenoVeSpisovne.
			gsn.VyraditZeSkartNavrhu(new GVyrazeniZeSkartRizeniInputDto { IxsSka = ska, IDs = new GString[] { D2 } });
			Assert.Equal(0, new GSpiskab(up).SeznamKonfliktu().Rows.Count);
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, Stav(D2));
			gsn.UpdateNazevSkartNavrhu(ska, "Skartace matriky");
			// After execution B1, which still holds D2, stays UlozenoVeSpisovne, while B2, whose
			// only document was shredded, becomes SkartovanoSpisy.
			gsn.ProvestSkartacniRizeni(provest);
			Assert.Equal((short)SpicsulEnum.SkartovanoSpisy, Stav(D1));
			Assert.Equal((short)SpicsulEnum.SkartovanoSpisy, Stav(D3));
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, Convert.ToInt16(Sloupec("spizup", "ixs_zup", B1, "stav_sul")));
			Assert.Equal((short)SpicsulEnum.SkartovanoSpisy, Convert.ToInt16(Sloupec("spizup", "ixs_zup", B2, "stav_sul")));

			var reader = new GReaderSpisska(up);
			// priz_skar 2 finds the executed proposal. SetValidData loads it so that Nazev shows
			// the new title and RokSkartace shows Rok - 1, the later of the two package years.
			var provedene = reader.ReadData(new GFilter<FilterSpisska>(FilterSpisska.FilterPrizSkar, new GInt16(2)));
			Assert.Equal(ska, provedene.Single().ixs_ska);
			Assert.Equal("Jana Nováková", provedene[0].nazev_rf.Value);
			Assert.True(reader.SetValidData(ska));
			Assert.Equal("Skartace matriky", reader.Nazev.Value);
			Assert.Equal((short)(Rok - 1), reader.RokSkartace.Value);
			var spisska = new GSpisska(up);
			Assert.Single(spisska.SkartacniNavrhy(new GFilter<FilterSpisska>(FilterSpisska.FilterNazev, OperatorEnum.Obsahuje, new GString("%matriky"))));
			Assert.Empty(spisska.SkartacniNavrhy(new GFilter<FilterSpisska>(FilterSpisska.FilterPrizSkar, new GInt16(0))));
			// Executing the same proposal a second time is expected to throw.
			Assert.Throws<GNonFatalException>(() => gsn.ProvestSkartacniRizeni(provest));
		}

		[Fact]
		public void DelimitationFromListToProtocol()
		{
			var db = GExampleData.Seed();
			var up = GExampleData.Start();
			Balik(B1, Rok + 5, "A", D1, D2, D3);
			// A successor unit is inserted to serve as the target of the delimitation proposal.
			db.Insert("ginsesu", "ixs_su", "SU0000000009", "nazev", "Nástupnický úřad", "ixs_isu", "SU0000000009");
			var gsn = new GSkartNavrhyLists(up);

			// Filtering by file mark 101.1 within B1 lists D1 and D2, because Balik gave D3 mark
			// 202.
			gsn.AddDoSeznamuProDelimitaci(new GFilter<FilSpitspi>(FilSpitspi.SpZnak, new GString("101.1")), new GFilter<FilSpitspi>(FilSpitspi.IxsZup, new GString(B1)));
			Assert.Equal(new[] { D1, D2 }, gsn.GetAktualSpitixpData().Select(r => r.ixp.Value));
			// D1 is added with no proposal yet. PripravDelimitacniNavrh then creates one for D1
			// and D2 toward the successor, empties the work list and sets the documents to
			// NaDelimitaci.
			gsn.AddDoDelimitacnihoNavrhu(D1, GString.Null, true);
			GString del = gsn.PripravDelimitacniNavrh(new GString[] { D1, D2 }, "SU0000000009");
			Assert.Empty(gsn.GetAktualSpitixpData());
			Assert.Equal((short)SpicsulEnum.NaDelimitaci, Stav(D2));
			// D3 joins the existing proposal directly, while removing D2 returns it to
			// UlozenoVeSpisovne.
			gsn.AddDoDelimitacnihoNavrhu(D3, del, false);
			gsn.VyraditZDelimitacnihoNavrhu(new GString[] { D2 }, del);
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, Stav(D2));
			// Execution sets D1 to Predano and moves D3's ixs_su to the successor. The protocol
			// lists D1 and D3, or only D1 when the flag is true, and the proposal row gets mark D,
			// the successor in ixs_esu and priz_skar 2.
			gsn.ProvestDelimitaci(del, null);

			Assert.Equal((short)SpicsulEnum.Predano, Stav(D1));
			Assert.Equal("SU0000000009", Sloupec("wflspid", "ixp", D3, "ixs_su"));
			Assert.Equal(new[] { D1, D3 }, gsn.DelimitacniProtokol(del, false).Select(r => r.ixp.Value));
			Assert.Equal(D1, gsn.DelimitacniProtokol(del, true).Single().ixp.Value);
			var navrh = new GSpisska(up).SkartacniNavrhy(new GFilter<FilterSpisska>(FilterSpisska.IxsSka, del)).Single();
			Assert.Equal("D", navrh.skar_znak.Value);
			Assert.Equal("SU0000000009", navrh.ixs_esu.Value);
			Assert.Equal(2, navrh.priz_skar.Value);
		}

		[Fact]
		public void ExtraordinaryShreddingFromAFileOfIds()
		{
			GExampleData.Seed();
			var up = GExampleData.Start();
			Balik(B1, Rok + 5, "A", D1);
			Balik(B2, Rok + 5, "S", D2);
			var gsn = new GSkartNavrhyLists(up);
			// The file holds B1, B2, B1 again and an unknown id, so 2 of 4 lines load and the
			// result is a warning.
			string path = Soubor(B1 + "\r\n" + B2 + "\r\n" + B1 + "\r\nBAL999999999\r\n");
			var ids = new List<GString>();
			string info;
			TypVysledkuOperace vysledek;

			gsn.NactiDataZeSouboru(path, TypRezimuPraceSeznamu.Spisovna, ids, out info, out vysledek);
			Assert.Equal(TypVysledkuOperace.TypVysledkuOperaceVarovani, vysledek);
			Assert.Equal("Ze souboru bylo načteno 2 z 4 položek.", info);
			Assert.Equal(new[] { B1, B2 }, gsn.SeznamPripravaNavrhuMimoradSkart().Select(r => r.ixs_zup.Value));
			Assert.Equal(new[] { B2 }, gsn.SeznamPripravaNavrhuMimoradSkart(new GFilter<FilSpitska>(FilSpitska.SkarZnak, new GString("S"))).Select(r => r.ixs_zup.Value));
			// Loading the same file again, with B1 and B2 already listed, is expected to end with
			// an error result.
			gsn.NactiDataZeSouboru(path, TypRezimuPraceSeznamu.Spisovna, new List<GString>(), out info, out vysledek);
			Assert.Equal(TypVysledkuOperace.TypVysledkuOperaceChyba, vysledek);
			// B2 is removed so that the extraordinary proposal covers only B1 and D2 stays stored.
			gsn.SmazZTempTable(new GString[] { B2 }, false);

			// MimoradnyNavrhS is applied to B1 even though its mark is A. D1 ends as
			// extraordinarily shredded and the proposal gets priz_mimskr 1.
			GString ska = gsn.Akce(new GSkartRizeniAkceInputDto { TypAkce = TypAkceSkartacnihoRizeni.MimoradnyNavrhS, IDs = new GString[] { B1 } });
			gsn.ProvestSkartacniRizeni(new GProvedeniSkartRizeniInputBaseDto { IxsSka = ska });
			Assert.True(GSpiClientCommon.MimoradneSkartovano(new GInt16(Stav(D1))));
			Assert.Equal(1, new GReaderSpisska(up).ReadData(new GFilter<FilterSpisska>(FilterSpisska.FilterPrizMimskr, new GInt16(1))).Single().priz_mimskr.Value);
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, Stav(D2));
		}

		[Fact]
		public void ArchiveDecisionAndAcceptanceBatches()
		{
			GExampleData.Seed();
			var up = GExampleData.Start();
			// Both packages carry mark V, so the NavrhV proposal waits for a decision batch to set
			// each document's mark.
			Balik(B1, Rok - 1, "V", D1, D2);
			Balik(B2, Rok - 1, "V", D3);
			var gsn = new GSkartNavrhyLists(up);
			GString ska = Navrh(gsn, TypAkceSkartacnihoRizeni.NavrhV, B1, B2);
			// The decision selects D1 as archival and marks D2 and D3 for destruction.
			string path = Soubor(Davka("ROZ-1", "SkartRozhodnuti", Rozhodnuti(D1, "vybrat za archiválii") + Rozhodnuti(D2, "zničit") + Rozhodnuti(D3, "zničit")));

			var dto = Vstup(gsn, path, ska);
			Assert.Equal(TypDavkyZNDA.SkartRozhodnuti, dto.typDavky);
			// VyzadatIxsDokTssProNacetebiDatNDA returns true for B1 before the decision is loaded
			// and throws for the same call afterwards.
			Assert.True(gsn.VyzadatIxsDokTssProNacetebiDatNDA(B1, dto.typDavky));
			Assert.True(gsn.NacteniInformaciZNDA(dto, out string hlaska, out GGroupResult gr, out _));
			Assert.Equal(string.Empty, hlaska);
			// Group results carry one item per document, keyed by package: B1 twice and B2 once.
			Assert.Equal(new[] { B1, B1, B2 }, gr.Items.Select(i => i.Key.Value));
			Assert.Equal("A", Sloupec("wflspid", "ixp", D1, "skar_znak"));
			Assert.Equal("S", Sloupec("wflspid", "ixp", D2, "skar_znak"));
			Assert.Equal("S", Sloupec("wflspid", "ixp", D3, "skar_znak"));
			// The loaded batch file is stored as an electronic document under IxbNDA_4 with its
			// file name, and its stream must match the file byte for byte.
			using (var s = new GWflEle(up).OtevriEDokument(gsn.IxbNDA_4, GInt32.Null, out GString nazev))
			{
				Assert.Equal(Path.GetFileName(path), nazev.Value);
				Assert.Equal(File.ReadAllBytes(path), new BinaryReader(s).ReadBytes((int)s.Length));
			}
			var navrh = new GSpisska(up).SkartacniNavrhy(new GFilter<FilterSpisska>(FilterSpisska.IxsSka, ska)).Single();
			// Loading the decision sets the proposal's priz_skar to 1.
			Assert.Equal(1, navrh.priz_skar.Value);
			Assert.Throws<GNonFatalException>(() => gsn.VyzadatIxsDokTssProNacetebiDatNDA(B1, TypDavkyZNDA.SkartRozhodnuti));

			// The acceptance batch names D1 and D2 with external ids. D1's item has an empty
			// message, while D2, which was not selected, gets a message. D1 becomes Archivovano
			// and receives id_ext_arch.
			path = Soubor(Davka("PRE-1", "Prejimka", "<Prejimka><Tagy>" + D1 + "</Tagy><ExtIDDA>NA-11</ExtIDDA></Prejimka><Prejimka><Tagy>" + D2 + "</Tagy><ExtIDDA>NA-12</ExtIDDA></Prejimka>"));
			dto = Vstup(gsn, path, ska);
			Assert.Equal(TypDavkyZNDA.Prejimka, dto.typDavky);
			Assert.False(gsn.VyzadatIxsDokTssProNacetebiDatNDA(B1, dto.typDavky));
			Assert.True(gsn.NacteniInformaciZNDA(dto, out hlaska, out gr, out _));
			Assert.Equal("", gr.Items[0].Message);
			Assert.Contains("nebyl vybrán za archiválii", gr.Items[1].Message);
			Assert.Equal((short)SpicsulEnum.Archivovano, Stav(D1));
			Assert.Equal("NA-11", Sloupec("wflspid", "ixp", D1, "id_ext_arch"));

			// Execution shreds D2, and B1, which holds the archived D1, becomes Archivovano.
			gsn.ProvestSkartacniRizeni(new GProvedeniSkartRizeniInputBaseDto { IxsSka = ska });
			Assert.Equal((short)SpicsulEnum.SkartovanoSpisy, Stav(D2));
			Assert.Equal((short)SpicsulEnum.Archivovano, Convert.ToInt16(Sloupec("spizup", "ixs_zup", B1, "stav_sul")));
		}

		[Fact]
		public void BadBatchesGiveTheCodesMessages()
		{
			GExampleData.Seed();
			var up = GExampleData.Start();
			Balik(B1, Rok - 1, "V", D1);
			var gsn = new GSkartNavrhyLists(up);
			GString ska = Navrh(gsn, TypAkceSkartacnihoRizeni.NavrhV, B1);
			// Three faulty batches: one without an archive id, one without a creation date and one
			// with an unknown decision wording. Each must throw its own message and leave D1 in
			// NaSkartaci.
			string bezArchivu = Soubor(Davka("X-1", "SkartRozhodnuti", Rozhodnuti(D1, "zničit"), "datumVytvoreni=\"2024-05-02\""));
			string bezData = Soubor(Davka("X-2", "SkartRozhodnuti", Rozhodnuti(D1, "zničit"), "identifikatorArchivu=\"NA-CZ\""));
			string neznama = Soubor(Davka("X-3", "SkartRozhodnuti", Rozhodnuti(D1, "odložit")));
			// A hand-built data list bypasses Vstup for the first two files, so their errors come
			// from reading the batch root.
			var data = new List<GSkartRizeniDleNDAStru> { new GSkartRizeniDleNDAStru { IxsBaliku = B1 } };

			var e = Assert.Throws<GNonFatalException>(() => gsn.NacteniInformaciZNDA(new GNacteniDatNDAImputDto { filePath = bezArchivu, ixsSka = ska, data = data }, out _, out _, out _));
			Assert.Equal("Soubor " + Path.GetFileName(bezArchivu) + " nelze načíst.", e.Message);
			e = Assert.Throws<GNonFatalException>(() => gsn.NacteniInformaciZNDA(new GNacteniDatNDAImputDto { filePath = bezData, ixsSka = ska, data = data }, out _, out _, out _));
			Assert.Equal("V dávce chybí datum vytvoření.", e.Message);
			e = Assert.Throws<GNonFatalException>(() => gsn.NacteniInformaciZNDA(Vstup(gsn, neznama, ska), out _, out _, out _));
			Assert.Equal("Neznámá operace" + Environment.NewLine + "odložit", e.Message);
			// Declaring the decision file as Prejimka makes the batch type check fail.
			e = Assert.Throws<GNonFatalException>(() => gsn.NacteniInformaciZNDA(new GNacteniDatNDAImputDto { filePath = neznama, typDavky = TypDavkyZNDA.Prejimka, data = data }, out _, out _, out _));
			Assert.Equal("Dávka není přejímka.", e.Message);
			Assert.Equal((short)SpicsulEnum.NaSkartaci, Stav(D1));
		}

		[Fact]
		public void AnonymousBatchOnAnEntityProposalReportsEachEntityOnce()
		{
			GExampleData.Seed();
			var up = GExampleData.Start();
			Balik(B1, Rok - 1, "V", D1, D2);
			var gsn = new GSkartNavrhyLists(up);
			// The entity view adds B1's documents one by one, so the work list shows two rows and
			// the proposal is made from D1 and D2.
			gsn.AddBalikDoSkartNavrhu(B1, Filtr(TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity));
			Assert.Equal(2, gsn.GetAktualSpitskeData(TypSkartacnihoDokladu.Fyzicky, new GInt64(), null, false).Rows.Count);
			GString ska = gsn.Akce(new GSkartRizeniAkceInputDto { TypAkce = TypAkceSkartacnihoRizeni.NavrhV, IDs = new GString[] { D1, D2 } });
			string path = Soubor(Davka("ROZ-2", "SkartRozhodnuti", Rozhodnuti(D1, "vybrat za archiválii") + Rozhodnuti(D2, "zničit")));

			// Neither ixsSka nor data is given. With the last argument true, loading finds the
			// proposal through the batch items and returns its id through ixsSka.
			var dto = new GNacteniDatNDAImputDto { filePath = path, data = null };
			gsn.GetTypDavku(ref dto);
			Assert.True(gsn.NacteniInformaciZNDA(dto, out string hlaska, out GGroupResult gr, out GString ixsSka, true));
			Assert.Equal(ska, ixsSka);
			Assert.Equal(string.Empty, hlaska);
			Assert.Equal(new[] { D1, D2 }, gr.Items.Select(i => i.Key.Value));
			Assert.Equal("A", Sloupec("wflspid", "ixp", D1, "skar_znak"));
			Assert.Equal("S", Sloupec("wflspid", "ixp", D2, "skar_znak"));

			// Loading the same batch again still returns true but reports that it was already
			// loaded. Two wflele rows with id_seznamu ROZ-2 exist after the two loads.
			Assert.True(gsn.NacteniInformaciZNDA(new GNacteniDatNDAImputDto { filePath = path }, out hlaska, out gr, out _, true));
			Assert.Equal(2, GSpiDatabase.Current["wflele"].Select("id_seznamu='ROZ-2'").Length);
			Assert.Contains("již bylo načteno", hlaska);
		}

		[Fact]
		public void ConflictsAndArchiveBookListWhatTheDatabaseHolds()
		{
			var db = GExampleData.Seed();
			var up = GExampleData.Start();
			// B1's documents get year 2020. D1 is then marked with priz_vyp and D2 gets mark A, so
			// checking the S proposal raises conflicts for both. B3 gets a different ixs_fun_akt,
			// and BAL000000004 belongs to another registry.
			Balik(B1, 2020, "S", D1, D2, D3);
			Balik(B2, 2016, "S");
			Balik(B3, 2030, "S");
			db.Insert("spizup", "ixs_zup", "BAL000000004", "ixs_spi_akt", GExampleData.SpisovnaOdboru, "nazev", "Jiná spisovna", "stav_sul", 20, "dat_vzniku", new DateTime(2018, 1, 1));
			GSpiDatabase.Current["spizup"].Select("ixs_zup='" + B3 + "'")[0]["ixs_fun_akt"] = "FU0000000002";
			GSpiDatabase.Current["wflspid"].Select("ixp='" + D1 + "'")[0]["priz_vyp"] = (short)1;
			GSpiDatabase.Current["wflspid"].Select("ixp='" + D2 + "'")[0]["skar_znak"] = "A";
			var gsn = new GSkartNavrhyLists(up);
			GString ska = Navrh(gsn, TypAkceSkartacnihoRizeni.NavrhS, B1);

			gsn.Kontrola(new GSkartRizeniKontrolaInputDto { IxsSka = ska });
			var spiskab = new GSpiskab(up);
			Assert.Equal(new[] { D1, D2 }, spiskab.SeznamKonfliktu(new GFilter<GFilterSpiskab>(GFilterSpiskab.IxsSka, ska)).Select(r => r.ixp.Value));
			Assert.Equal("Skartační znak A neodpovídá návrhu S.", spiskab.SeznamKonfliktu(new GFilter<GFilterSpiskab>(GFilterSpiskab.Ixp, new GString(D2))).Single().popis.Value);
			// Clearing priz_vyp and checking again leaves only D2's conflict, with the mark
			// mismatch text.
			GSpiDatabase.Current["wflspid"].Select("ixp='" + D1 + "'")[0]["priz_vyp"] = (short)0;
			gsn.Kontrola(new GSkartRizeniKontrolaInputDto { IxsSka = ska });
			Assert.Equal(D2, spiskab.SeznamKonfliktu().Single().ixp.Value);

			var kniha = new GArchivniKnihaLists(up);
			// The expected order is B2, B1, the seeded BALIK0000001, then B3. B2, B1 and B3 were
			// created in 2006, 2010 and 2020, ten years before their shredding years.
			Assert.Equal(new[] { B2, B1, "BALIK0000001", B3 }, kniha.Seznam(GExampleData.SpravniArchiv, GDateTime.Null, GDateTime.Null, false).Select(r => r.ixs_zup.Value));
			// A range of 2009 to 2012 with no registry keeps only B1, created in 2010.
			Assert.Equal(new[] { B1 }, kniha.Seznam(GString.Null, new DateTime(2009, 1, 1), new DateTime(2012, 12, 31), false).Select(r => r.ixs_zup.Value));
			// With the last argument true, B3, whose ixs_fun_akt was changed above, is left out.
			Assert.DoesNotContain(B3, kniha.Seznam(GExampleData.SpravniArchiv, GDateTime.Null, GDateTime.Null, true).Select(r => r.ixs_zup.Value));
			Assert.Equal("BAL000000004", kniha.Seznam(GExampleData.SpisovnaOdboru, GDateTime.Null, GDateTime.Null, false).Single().ixs_zup.Value);
		}

		[Fact]
		public void WorkListAndProposalRules()
		{
			var db = GExampleData.Seed();
			var up = GExampleData.Start();
			Balik(B1, Rok - 1, "S", D1, D2);
			Balik(B2, Rok - 3, "S", D3);
			var gsn = new GSkartNavrhyLists(up);

			// An unknown package throws, and so does adding B1 a second time.
			Assert.Throws<GNonFatalException>(() => gsn.AddBalikDoSkartNavrhu("BAL999999999", Filtr()));
			gsn.AddBalikDoSkartNavrhu(B1, Filtr());
			Assert.Throws<GNonFatalException>(() => gsn.AddBalikDoSkartNavrhu(B1, Filtr()));
			// With s_ele set to 1, B2 appears in the electronic listing, and the physical listing
			// with the last flag false is expected to hold only GExampleData.Balik.
			db["spizup"].Select("ixs_zup='" + B2 + "'")[0]["s_ele"] = (short)1;
			Assert.Equal(new[] { GExampleData.Balik }, gsn.SeznamPripravaSkartNavrhu(TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik, null, TypFormyDokumentu.Null, true, true, true, false).Select(r => r.ixs_zup.Value));
			Assert.Equal(B2, gsn.SeznamPripravaSkartNavrhu(TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik, null, TypFormyDokumentu.Elektronicky, true, true, true, true).Single().ixs_zup.Value);
			// An S proposal from B2 alone is expected to throw, while one from B1 succeeds. Once
			// B1 sits in a proposal, adding it to the work list throws.
			Assert.Throws<GNonFatalException>(() => gsn.Akce(new GSkartRizeniAkceInputDto { TypAkce = TypAkceSkartacnihoRizeni.NavrhS, IDs = new GString[] { B2 } }));
			GString ska = gsn.Akce(new GSkartRizeniAkceInputDto { TypAkce = TypAkceSkartacnihoRizeni.NavrhS, IDs = new GString[] { B1 } });
			Assert.Equal(ska, gsn.GetIxsSka(D1, false, out GString ixsSpi, out GInt16 prizSke));
			Assert.Equal(GExampleData.SpravniArchiv, ixsSpi.Value);
			Assert.Throws<GNonFatalException>(() => gsn.AddBalikDoSkartNavrhu(B1, Filtr()));

			gsn.AddBalikDoSkartNavrhu(B2, Filtr());
			// Passing IxsSka adds B2 to the existing proposal, whose year stays Rok - 1, the later
			// of the two package years.
			gsn.Akce(new GSkartRizeniAkceInputDto { IxsSka = ska, TypAkce = TypAkceSkartacnihoRizeni.NavrhS, IDs = new GString[] { B2 } });
			Assert.Equal(Rok - 1, new GSpisska(up).SkartacniNavrhy(new GFilter<FilterSpisska>(FilterSpisska.IxsSka, ska)).Single().rok_skartace.Value);
			// Preradit moves B1 into a new proposal, and the old proposal's year drops to B2's Rok
			// - 3.
			gsn.Preradit(new GString[] { B1 }, ska, GString.Null, new GInt16(0), true);
			GString nova = gsn.GetIxsSka(D1, false, out ixsSpi, out prizSke);
			Assert.NotEqual(ska, nova);
			Assert.Equal(Rok - 3, new GReaderSpisska(up).ReadData(new GFilter<FilterSpisska>(FilterSpisska.IxsSka, ska)).Single().rok_skartace.Value);

			var obsah = gsn.SkartacniRizeni(new GSkartRizeniFiltrDto { IxsSka = nova, TypZobrazeniSeznamu = TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity });
			GString novejsi = GString.Null;
			// With false and an old change time the call throws. With true and the row's current
			// dat_zmena, D1 moves to a newer proposal returned through novejsi. With false and a
			// null time, D2 is taken out and stored again.
			Assert.Throws<GNonFatalException>(() => gsn.VyjmoutNeboPreradit(D1, nova, ref novejsi, false, new DateTime(2001, 1, 1), new GInt16(1)));
			gsn.VyjmoutNeboPreradit(D1, nova, ref novejsi, true, obsah[0].dat_zmena, new GInt16(1));
			Assert.Equal(novejsi, gsn.GetIxsSka(D1, false, out ixsSpi, out prizSke));
			GString zadny = GString.Null;
			gsn.VyjmoutNeboPreradit(D2, nova, ref zadny, false, GDateTime.Null, new GInt16(1));
			Assert.Equal((short)SpicsulEnum.UlozenoVeSpisovne, Stav(D2));

			// Three proposals exist at this point. After D1's row is deleted and accepted,
			// FilterPouzeSNesmazanymObsahem leaves only ska, which still holds D3.
			Assert.Equal(3, new GReaderSpisska(up).ReadData().Rows.Count);
			db["wflspid"].Select("ixp='" + D1 + "'")[0].Delete();
			db["wflspid"].AcceptChanges();
			Assert.Equal(new[] { ska }, new GReaderSpisska(up) { FilterPouzeSNesmazanymObsahem = new GValueFilter<GBoolean>(true) }.ReadData().Select(r => r.ixs_ska));

			// Pretridit sets B2's priz_skn back to 0 and returns B2 to the work list.
			gsn.Pretridit(new GProvedeniSkartRizeniInputBaseDto { IxsSka = ska, IDs = new GString[] { B2 } });
			Assert.Equal(0, Convert.ToInt16(Sloupec("spizup", "ixs_zup", B2, "priz_skn")));
			Assert.Equal(new[] { B2 }, gsn.GetAktualSpitskaData(TypSkartacnihoDokladu.Fyzicky, TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik, null).Select(r => r.ixs_zup.Value));
		}
	}
}
