/*
 * Drives the digital-archive client GDigitalniSpisovna against seeded example data in every
 * connection mode. Each scenario calls Start to seed the data, write the archive parameters and
 * log in. It then creates packages with Balik, which also generates a SIP, and runs archive
 * operations through Akce. Results are checked on the package detail, on stored files and on the
 * tables of GSpiDatabase.Current. GDigitalniSpisovna reads its parameters when it is constructed,
 * so a test that changes a parameter creates a new instance before relying on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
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
	/// <summary>Digitální spisovna - nastavení, odeslání SIP, AIP a stavy, DIP, spisový plán a typy, kontrola AIP, transakční log, uživatelé DESA.</summary>
	public class DigitalArchiveTests
	{
		/// <summary>
		/// Short aliases for the four operation kinds that most scenarios pass to Akce.
		/// </summary>
		const TypOperaceProDigitSpi Vypravit = TypOperaceProDigitSpi.VypravitSIPBalicky, Odeslat = TypOperaceProDigitSpi.OdeslatSIPBalicky,
			ZiskatAIP = TypOperaceProDigitSpi.ZiskatAIPBalicky, Aktualizovat = TypOperaceProDigitSpi.AktualizovatStav;

		/// <summary>
		/// Returns a new, unique folder under the temp path. The Guid "N" format is 32 hex digits
		/// with no hyphens, so no two calls share a folder.
		/// </summary>
		static string Slozka()
		{
			string d = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			return d;
		}

		/// <summary>Spisový plán, přihlášení a parametry digitální spisovny: napojení, složka serveru (FTP/WsDms), disk a adresář, typ úložiště, DESA.</summary>
		static GUserProcess Start(int napojeni, int typSrv = 10, bool desa = false, string server = null)
		{
			// The inserted filing plan SP2024 with mark 101.1 is the plan and mark that Balik
			// assigns to every new package.
			GSpiDatabase db = GExampleData.Seed();
			db.Insert("sslsspz", "spis_pl", "SP2024", "spis_znak", "101.1", "nazev", "Stavební řízení", "skar_znak", "A", "skar_lhuta", 10);
			// In these tests, value 0 means not connected and 2 means the standalone service; 1
			// and 3 are the FTP network variants. typSrv 90 selects the storage-folder layout, and
			// 42 is rejected as unsupported in the last test.
			db.SetParameter("spi_napoj_gdu", napojeni);
			db.SetParameter("gdu_ele_typ_srv", typSrv);
			// When no server is given, a fresh temp folder is used, so SIP files of different
			// scenarios never mix. A nonexistent path is passed to test an unavailable storage
			// folder.
			db.SetParameter("gdu_ele_srvname", server ?? Slozka());
			db.SetParameter("gdu_ele_dskname", "disk");
			db.SetParameter("gdu_ele_pthname", "sip");
			// Only the login is set here. The password parameter gdu_ele_pdb stays unset, so
			// FTPUsrPwd is empty unless a test sets it.
			db.SetParameter("gdu_ele_ldb", "archivar");
			if (desa)
				db.SetParameter("spi_ext_system", "DESA");
			// The login happens after every parameter is written, so the process starts with the
			// full configuration.
			return GExampleData.Start();
		}

		/// <summary>Nový balík ve správním archivu s vygenerovaným SIP, jako řádek seznamu pro akce s digitální spisovnou.</summary>
		static GSpiUniversalListDto Balik(GUserProcess up, string nazev)
		{
			var d = new GDetailBaliku(up);
			// The key comes from GenerateIxsZup. The long positional argument list follows the
			// ZalozeniNovehoBaliku signature, and the plan code and mark match the row inserted in
			// Start.
			GString zup = d.ZalozeniNovehoBaliku(d.GenerateIxsZup(), GExampleData.SpravniArchiv, GExampleData.Archivar, nazev, "popis", "", "", "", "", new GDecimal(), new GDecimal(), new GDecimal(), new GDecimal(),
				GString.Null, "SP2024", "101.1", GInt16.Null, GInt16.Null, new GInt16(1), new GInt16(40), new GInt32(0), new GInt32(0), new GInt32(0), new DateTime(2024, 3, 1),
				GInt16.Null, GInt16.Null, GInt16.Null, new GInt32(1), GString.Null, GString.Null, GInt32.Null, GInt32.Null, new GInt16(1), new GInt16(1), GString.Null, GInt16.Null, GInt16.Null, new GInt16(0));
			// The SIP is generated into a throwaway folder and the out values are ignored. The
			// package only needs its stored SIP key, which Radek reads back.
			GSpiClientCommon.GenerujIPBalik(up, TypGenerovanehoBalicku.SIP, zup, Slozka(), out string soubor, out string hlaska);
			return Radek(up, zup);
		}

		static GSpiUniversalListDto Radek(GUserProcess up, GString zup)
		{
			// The detail is re-read from the database, so callers call Radek again after an action
			// to see a newly assigned id_ext_spi.
			var r = new GDetailBaliku(up).Detail(zup);
			return new GSpiUniversalListDto { ixp = zup, ixb_sip = r.ixb_sip, id_ext_spi = r.id_ext_spi };
		}

		/// <summary>Obsah souboru v úložišti (revize 0 = poslední).</summary>
		static byte[] Obsah(GUserProcess up, GString ixb, int revize = 0)
		{
			// A revision of 0 becomes GInt32.Null, which asks for the latest revision. The cast
			// assumes the storage returns a MemoryStream and throws InvalidCastException for any
			// other stream type.
			using (var s = new GWflEle(up).OtevriEDokument(ixb, revize == 0 ? GInt32.Null : new GInt32(revize), out GString nazev))
				return ((MemoryStream)s).ToArray();
		}

		/// <summary>
		/// Reads .Value directly, so it assumes the package already has an external state.
		/// </summary>
		static short StavExt(GUserProcess up, GString zup) { return new GDetailBaliku(up).Detail(zup).stav_ext.Value; }

		static bool Akce(GDigitalniSpisovna ds, GSpiUniversalListDto row, TypOperaceProDigitSpi typ, out string info, Dictionary<GString, string> sipy = null)
		{
			// DoAkceSeSIP takes the dictionary by ref, so a fresh one is supplied when the caller
			// does not need it. Callers that pass their own get a map from package key to SIP file
			// name after Vypravit.
			sipy = sipy ?? new Dictionary<GString, string>();
			return ds.DoAkceSeSIP(row, typ, ref sipy, out info);
		}

		static string SipSlozka(GUserProcess up, bool ftp = true)
		{
			// Path.Combine skips the empty segment. With srvname "/tmp/x", the FTP layout gives
			// "/tmp/x/disk/sip" and the storage layout gives "/tmp/x/sip".
			return Path.Combine(up.Configuration.GetDatabaseParameter("gdu_ele_srvname", ""), ftp ? "disk" : "", "sip");
		}

		[Fact]
		public void NastaveniZParametruANenapojeno()
		{
			var up = Start(0);
			// The password is set after login but before the client is built, and the constructor
			// still picks it up.
			GSpiDatabase.Current.SetParameter("gdu_ele_pdb", "tajne");
			var ds = new GDigitalniSpisovna(up);
			Assert.Equal(up.Configuration.GetDatabaseParameter("gdu_ele_srvname", ""), ds.FTPServerName);
			Assert.Equal(("disk", "sip", "archivar", "tajne"), (ds.FTPDiskName, ds.FTPServerDir, ds.FTPUsrLogin, ds.FTPUsrPwd));
			Assert.Equal(TypNapojeniNaDigitSpi.Nenapojeno, ds.TypNapojeni);
			Assert.Equal("Odeslat SIP balíčky do digitální spisovny", ds.GetTextAkce(Odeslat));
			// An operation value outside the enum falls back to the generic action text.
			Assert.Equal("Jiná akce v digitální spisovně", ds.GetTextAkce((TypOperaceProDigitSpi)99));
			var ex = Assert.Throws<GNonFatalException>(() => ds.TestNapojeni());
			Assert.Contains("není vybráno napojení", ex.Message);
			// A failed action does not throw. It returns false and puts the error code into info.
			Assert.False(Akce(ds, new GSpiUniversalListDto { ixp = "ZUP000000001", ixb_sip = "ELE000000001" }, Odeslat, out string info));
			Assert.Equal("ERROR 23100161", info);
			// heslo, které v parametrech není, je prázdné; napojení z parametru
			GSpiDatabase.Current.SetParameter("spi_napoj_gdu", 2);
			// A parameter that is set to null reads back as an empty password.
			GSpiDatabase.Current.SetParameter("gdu_ele_pdb", null);
			var ds2 = new GDigitalniSpisovna(up);
			Assert.Equal(("", TypNapojeniNaDigitSpi.PristupSamostatny), (ds2.FTPUsrPwd, ds2.TypNapojeni));
			// With the standalone connection the test finishes without an exception.
			ds2.TestNapojeni();
		}

		[Fact]
		public void OdeslaniSIPKazdymNapojenim()
		{
			// do sítě (FTP): SIP balíčky na FTP, pak převzetí digitální spisovnou
			var up = Start(1);
			var ds = new GDigitalniSpisovna(up);
			var sipy = new Dictionary<GString, string>();
			var rows = new[] { Balik(up, "Stavby 2024"), Balik(up, "Stavby 2025") };
			foreach (var row in rows)
			{
				// In FTP mode Vypravit copies the file and moves the package to PredatZPodatelny
				// at once. The file name lands in sipy under the package key.
				Assert.True(Akce(ds, row, Vypravit, out string info, sipy), info);
				Assert.True(File.Exists(Path.Combine(SipSlozka(up), sipy[row.ixp])));
				Assert.Equal((short)SpicsexEnum.PredatZPodatelny, StavExt(up, row.ixp));
			}
			// The takeover registers every file in sipy, which gives one spidigi row per package:
			// two here.
			ds.UlozDoDigitSpiZFTP(sipy);
			Assert.Equal(2, GSpiDatabase.Current["spidigi"].Rows.Count);

			// do sítě, FTP out přes úložiště WsDms: stav až po převzetí, id z aktualizace stavu
			up = Start(3, 90);
			ds = new GDigitalniSpisovna(up);
			sipy = new Dictionary<GString, string>();
			rows = new[] { Balik(up, "Stavby 2024"), Balik(up, "Stavby 2025") };
			foreach (var row in rows)
			{
				Assert.True(Akce(ds, row, Vypravit, out string info, sipy), info);
				Assert.True(File.Exists(Path.Combine(SipSlozka(up, false), sipy[row.ixp])));
				// In the storage-folder layout the state stays PlatnyPackageSIP until the takeover
				// on the next step.
				Assert.Equal((short)SpicsexEnum.PlatnyPackageSIP, StavExt(up, row.ixp));
			}
			ds.UlozDoDigitSpiZFTP(sipy);
			foreach (var row in rows)
			{
				Assert.Equal((short)SpicsexEnum.PredatZPodatelny, StavExt(up, row.ixp));
				// In this mode the archive id appears only after a state update, not at takeover.
				Assert.True(Akce(ds, row, Aktualizovat, out string info), info);
				Assert.False(Radek(up, row.ixp).id_ext_spi.IsNullOrEmpty);
			}

			// samostatná digitální spisovna (webová služba): id a stav hned
			up = Start(2);
			ds = new GDigitalniSpisovna(up);
			foreach (var row in new[] { Balik(up, "Stavby 2024"), Balik(up, "Stavby 2025") })
			{
				Assert.True(Akce(ds, row, Odeslat, out string info), info);
				var r = Radek(up, row.ixp);
				// Single fails unless exactly one spidigi record carries the package's archive id,
				// and that record must be in state Archivovano.
				Assert.Equal((short)SpicinbEnum.Archivovano, GSpiDatabase.Current["spidigi"].Select("id_ext = '" + r.id_ext_spi + "'").Single()["stav"]);
				Assert.Equal((short)SpicsexEnum.PredatZPodatelny, StavExt(up, row.ixp));
			}

			// DESA: SIP jako <id>.sip na FTP, id a stav u balíku
			up = Start(2, 10, true);
			ds = new GDigitalniSpisovna(up);
			foreach (var row in new[] { Balik(up, "Stavby 2024"), Balik(up, "Stavby 2025") })
			{
				Assert.True(Akce(ds, row, Odeslat, out string info), info);
				var r = Radek(up, row.ixp);
				// In external mode the uploaded SIP is named after the archive id with the ".sip"
				// extension.
				Assert.True(File.Exists(Path.Combine(SipSlozka(up), r.id_ext_spi + ".sip")));
				Assert.Equal((short)SpicsexEnum.PredatZPodatelny, StavExt(up, row.ixp));
			}

			// prázdný SIP (nevygenerovaný nebo nulák) se neodešle
			Assert.False(Akce(ds, new GSpiUniversalListDto { ixp = "ZUP000000001", ixb_sip = "000000000000" }, Odeslat, out string chyba));
			// The error message names the package whose SIP is missing.
			Assert.Equal("Entita ZUP000000001 nemá vygenerovaný SIP balíček.", chyba);
			GSpiDatabase.Current.SetParameter("spi_ext_system", "");
			// After clearing the external mode a new client is needed. A null SIP key then fails
			// argument validation, so the message differs.
			Assert.False(Akce(new GDigitalniSpisovna(up), new GSpiUniversalListDto { ixp = "ZUP000000001", ixb_sip = GString.Null }, Odeslat, out chyba));
			Assert.StartsWith("Chybí hodnota argumentu", chyba);
		}

		[Fact]
		public void AIPAStavMeniExterniStav()
		{
			var up = Start(2);
			var ds = new GDigitalniSpisovna(up);
			var row = Balik(up, "Stavby 2024");
			// A freshly generated SIP leaves the package in PlatnyPackageSIP.
			Assert.Equal((short)SpicsexEnum.PlatnyPackageSIP, StavExt(up, row.ixp));
			Assert.True(Akce(ds, row, Odeslat, out string info), info);
			row = Radek(up, row.ixp);
			GString id = row.id_ext_spi;
			// The id goes by ref, so the call can return a different id to the caller.
			Assert.Equal(SpicinbEnum.Archivovano, ds.GetStavSIPVDigitSpi(row.ixb_sip, ref id));
			Assert.True(Akce(ds, row, Aktualizovat, out info), info);
			// Once the archive reports Archivovano, the update returns the package to
			// PlatnyPackageSIP.
			Assert.Equal((short)SpicsexEnum.PlatnyPackageSIP, StavExt(up, row.ixp));
			// Fetching the AIP stores it as a new document named from the archive id. Example: id
			// 42 gives "AIP_42.zip", and the package moves to DokumentyPripravenePrejiti.
			Assert.True(Akce(ds, row, ZiskatAIP, out info), info);
			var detail = new GDetailBaliku(up).Detail(row.ixp);
			Assert.Equal((short)SpicsexEnum.DokumentyPripravenePrejiti, detail.stav_ext.Value);
			new GWflEle(up).OtevriEDokument(detail.ixb_aip, GInt32.Null, out GString nazev);
			Assert.Equal("AIP_" + row.id_ext_spi + ".zip", nazev.Value);

			// do sítě: převzetí smaže SIP z FTP; stav jinak než v samostatné spisovně aktualizovat nelze
			up = Start(1);
			ds = new GDigitalniSpisovna(up);
			row = Balik(up, "Stavby 2024");
			var sipy = new Dictionary<GString, string>();
			Assert.True(Akce(ds, row, Vypravit, out info, sipy), info);
			Assert.True(Akce(ds, row, ZiskatAIP, out info), info);
			// In FTP mode the AIP fetch deletes the SIP file that Vypravit left on FTP.
			Assert.False(File.Exists(Path.Combine(SipSlozka(up), sipy[row.ixp])));
			Assert.Equal((short)SpicsexEnum.DokumentyPripravenePrejiti, StavExt(up, row.ixp));
			// State updates are refused in FTP mode; the action returns false with an error code.
			Assert.False(Akce(ds, row, Aktualizovat, out info));
			Assert.Equal("ERROR 23100172", info);

			// DESA: stav s textem kódu DESA, nebo hromadně všech odeslaných
			up = Start(2, 10, true);
			ds = new GDigitalniSpisovna(up);
			var rows = new[] { Balik(up, "Stavby 2024"), Balik(up, "Stavby 2025") };
			foreach (var r in rows)
				Assert.True(Akce(ds, r, Odeslat, out info), info);
			Assert.True(Akce(ds, Radek(up, rows[0].ixp), Aktualizovat, out info), info);
			// In external mode the info text carries the archive's own state code. Only the
			// updated package changes state; the second one waits for the bulk update.
			Assert.Equal("Stav v digitální spisovně DESA: Archivovano", info);
			Assert.Equal((short)SpicsexEnum.PlatnyPackageSIP, StavExt(up, rows[0].ixp));
			Assert.Equal((short)SpicsexEnum.PredatZPodatelny, StavExt(up, rows[1].ixp));
			ds.UpdateStavArchivaceHromadne();
			Assert.Equal((short)SpicsexEnum.PlatnyPackageSIP, StavExt(up, rows[1].ixp));
		}

		[Fact]
		public void DIPDoSlozkyUzivatele()
		{
			var up = Start(2, 10, true);
			string slozka = Slozka();
			// The trailing separator makes the setting a folder. The DIP path checked below must
			// sit directly in it.
			up.UserSettings.SetUserSetting("GDEV00N0B30T", "vypujckyDIP", slozka + Path.DirectorySeparatorChar);
			var ds = new GDigitalniSpisovna(up);
			var row = Balik(up, "Stavby 2024");
			Assert.True(Akce(ds, row, Odeslat, out string info), info);
			row = Radek(up, row.ixp);
			Assert.True(Akce(ds, row, TypOperaceProDigitSpi.ZapujciDIP, out info), info);
			// The saved DIP path is read back from the process context, not from a return value.
			string path = (string)up.Context.GetParam("ZapujceniDIP", "DIPPath");
			Assert.Equal(slozka, Path.GetDirectoryName(path));
			Assert.EndsWith("DIP_" + row.id_ext_spi + ".zip", path);
			// In this setup the DIP content matches the stored SIP byte for byte.
			Assert.Equal(Obsah(up, row.ixb_sip), File.ReadAllBytes(path));
		}

		[Fact]
		public void SpisovyPlanATypyDokumentu()
		{
			var up = Start(2);
			string plan = Path.Combine(Slozka(), "plan.xml");
			File.WriteAllText(plan, "<spisovy_plan nazev=\"Spisový plán 2024\"><znak kod=\"101.1\"/></spisovy_plan>");
			// The standalone mode returns the plan name taken from the XML attribute and stores
			// the file content in spidigicis.
			Assert.Equal("Spisový plán 2024", new GDigitalniSpisovna(up).ImportSpisPlanuDoDigitSpi("SP2024", plan, out string errors).Value);
			Assert.Contains("101.1", (string)GSpiDatabase.Current["spidigicis"].Rows[0]["obsah"]);

			up = Start(2, 10, true);
			var db = GSpiDatabase.Current;
			db.Insert("sslstyp", "typcis", 100, "kod", "SMLOUVA", "nazev", "Smlouva");
			db.Insert("sslstyp", "typcis", 500, "kod", "FAKTURA", "nazev", "");
			db.Insert("sslstyp", "typcis", 200, "kod", "INTERNI", "nazev", "Interní sdělení");
			var ds = new GDigitalniSpisovna(up);
			// Of the three inserted types only SMLOUVA ends up in spidigityp. FAKTURA, whose name
			// is empty, is reported in errors.
			ds.ImportTypuDokumentuDoDigitSpi(out errors);
			Assert.Equal("SMLOUVA", db["spidigityp"].Rows.Cast<System.Data.DataRow>().Single()["kod"]);
			Assert.Contains("FAKTURA", errors);
			// beze změny se typy znovu nenahrají, ledaže za každou cenu
			db.Insert("spidigityp", "kod", "RUCNE", "nazev", "Ručně");
			// With no change in the source types the import skips the table, so the manually added
			// row stays and the count is 2.
			ds.ImportTypuDokumentuDoDigitSpi(out errors);
			Assert.Equal(2, db["spidigityp"].Rows.Count);
			// The forced import rebuilds the table from the source, which removes the manual row.
			ds.ImportTypuDokumentuDoDigitSpi(true, out errors);
			Assert.Equal(1, db["spidigityp"].Rows.Count);
			// spisový plán do DESA; chybný soubor vrátí chybu
			File.WriteAllText(plan, "<spisovy_plan");
			// For a malformed file the call still returns the plan code passed in and reports the
			// problem through errors.
			Assert.Equal("SP2024", ds.ImportSpisPlanuDoDigitSpi("SP2024", plan, out errors).Value);
			Assert.NotEqual("", errors);
		}

		[Fact]
		public void KontrolaAIP()
		{
			var up = Start(2);
			var ds = new GDigitalniSpisovna(up);
			var row = Balik(up, "Stavby 2024");
			Assert.True(Akce(ds, row, Odeslat, out string info), info);
			Assert.True(Akce(ds, Radek(up, row.ixp), ZiskatAIP, out info), info);
			// A freshly fetched AIP passes every check and leaves no conflict in the list.
			Assert.True(ds.KontrolaAIPBalicku(row.ixp, out string hlaska), hlaska);
			Assert.Empty(new GDigitSpiLists(up).SeznamKonfliktu(false));

			GString aip = new GDetailBaliku(up).Detail(row.ixp).ixb_aip;
			GInt32 revize = GInt32.Null;
			GString velikost = GString.Null;
			// A new revision with arbitrary bytes makes the latest AIP differ from what the
			// archive issued.
			new GWflEle(up).VlozNovouVerziEDokumentBezNastaveniVazby(aip, GString.Null, row.ixp, "AIP", "AIP.zip", new MemoryStream(Encoding.UTF8.GetBytes("podvrh")), GString.Null, ref revize, ref velikost);
			Assert.False(ds.KontrolaAIPBalicku(row.ixp, out hlaska));
			// The report has one "label: result" line per check. Existence still passes while the
			// hash check fails.
			Assert.Contains("Existence AIP v úložišti: v pořádku.", hlaska);
			Assert.Contains("Hash AIP: CHYBA.", hlaska);
			var konflikty = new GDigitSpiLists(up).SeznamKonfliktu(false, new GFilter<FilKontrolaAIPBalicku>(FilKontrolaAIPBalicku.ixs_zup, row.ixp));
			Assert.Equal(aip, konflikty.Single().ixb_aip);
			// A filter on a package key that is not in the data gives an empty conflict list.
			Assert.Empty(new GDigitSpiLists(up).SeznamKonfliktu(true, new GFilter<FilKontrolaAIPBalicku>(FilKontrolaAIPBalicku.ixs_zup, (GString)"ZUP999999999")));

			// jiný podpisový certifikát organizace: jen podpis nesouhlasí; AIP, který spisovna nevydala, a nulák
			GSpiDatabase.Current.Insert("ginstre", "ixs_tre", "TRE000000001", "ixs_isu", GExampleData.Organizace);
			// Revision 1 is the AIP as first fetched. Storing it again as the newest revision
			// restores the hash, so after the certificate insert only the signature check fails.
			new GWflEle(up).VlozNovouVerziEDokumentBezNastaveniVazby(aip, GString.Null, row.ixp, "AIP", "AIP.zip", new MemoryStream(Obsah(up, aip, 1)), GString.Null, ref revize, ref velikost);
			Assert.False(ds.KontrolaAIPBalicku(row.ixp, aip, out hlaska));
			// There are four checks, one per line, and only the third reports CHYBA.
			Assert.Equal(new[] { "v pořádku.", "v pořádku.", "CHYBA.", "v pořádku." }, hlaska.Split(Environment.NewLine).Select(t => t.Split(": ")[1]));
			// With the flag set to true, the list holds two rows at this point.
			Assert.Equal(2, new GDigitSpiLists(up).SeznamKonfliktu(true).Rows.Count);
			// An AIP key that the archive never issued throws a non-fatal error that names both
			// the AIP and the package.
			var ex = Assert.Throws<GNonFatalException>(() => ds.KontrolaAIPBalicku(row.ixp, "ELE999999999", out hlaska));
			Assert.Equal("AIP balíček ELE999999999 balíku " + row.ixp + " v digitální spisovně neexistuje.", ex.Message);
			Assert.Equal("Balík nemá AIP balíček.", Assert.Throws<GNonFatalException>(() => ds.KontrolaAIPBalicku(row.ixp, "000000000000", out hlaska)).Message);
		}

		[Fact]
		public void TransakcniLog()
		{
			var up = Start(2);
			GSpiDatabase.Current.SetParameter("gdu_instalace", 1);
			GString zup = Balik(up, "Stavby 2024").ixp;
			var detail = new GDetailBaliku(up);
			// This history text must later appear inside the stored log file.
			detail.ZapisDoHistorieBaliku(zup, SpictyaEnum.Zalozeni, "Kontrola obsahu provedena");
			var ds = new GDigitalniSpisovna(up);
			// Before the first log is saved, the package has no subordinate log package.
			Assert.True(ds.GetPodrizenyBalikTransLogu(zup).IsNullOrEmpty);
			// Saving creates the subordinate log package and its file. Both lookups below must
			// return the same package.
			ds.UlozTransakcniLog(zup);
			GString ixb = ds.GetIxbTransLogu(zup, out GString zupLogu);
			Assert.Equal(zupLogu, ds.GetPodrizenyBalikTransLogu(zup));
			Assert.Equal(zupLogu, ds.GetPodrizenyBalik(zup));
			Assert.Contains("Kontrola obsahu provedena", Encoding.UTF8.GetString(Obsah(up, ixb)));
			// Reading the detail fills IxbTransLogu and IxsZupPodrizBaliku from the saved log.
			detail.ReadDetailBaliku(zup);
			Assert.Equal(ixb, detail.IxbTransLogu);
			Assert.Equal(zupLogu, detail.IxsZupPodrizBaliku);
			detail.ReadDetailBaliku(Balik(up, "Bez logu").ixp);
			// A package that never had a log saved leaves IxbTransLogu empty.
			Assert.True(detail.IxbTransLogu.IsNullOrEmpty);
			// nový log: stejný balík transakčního logu, nový soubor
			ds.UlozTransakcniLog(zup);
			// Each save adds a new file but reuses the same subordinate package.
			Assert.NotEqual(ixb, ds.GetIxbTransLogu(zup, out GString zupLogu2));
			Assert.Equal(zupLogu, zupLogu2);
			// An unknown package key throws a non-fatal error.
			Assert.Throws<GNonFatalException>(() => ds.UlozTransakcniLog("ZUP999999999"));
		}

		[Fact]
		public void UzivateleDESA()
		{
			var up = Start(2, 10, true);
			var ds = new GDigitalniSpisovna(up);
			var role = GDigitalniSpisovna.GetRoleUserCislenik_DESA();
			// The role list comes from a static method, so no connection is needed. Role code "2"
			// maps to the producer_archivist acronym.
			Assert.Equal("producer_archivist", role.Single(r => r.role == "2").roleAcr);
			foreach (string login in new[] { GExampleData.Login, "svoboda" })
			{
				// Both logins get roles 1 and 2 and the administrative archive as location.
				ds.SetupUser_DESA(new GDesaUsersSeznamDto { login = login });
				ds.SetUserRoles_DESA(login, new List<GString> { "1", "2" });
				ds.SetUserLocations_DESA(login, new List<GString> { GExampleData.SpravniArchiv });
			}
			// The later calls replace the second user's roles and locations; they do not add to
			// them.
			ds.SetUserRoles_DESA("svoboda", new List<GString> { "3" });
			ds.SetUserLocations_DESA("svoboda", new List<GString> { GExampleData.SpisovnaOdboru });
			var ds2 = new GDigitalniSpisovna(up);
			// The query returns rows for every user, not only the login passed in. The results are
			// sorted so the comparison does not depend on row order.
			Assert.Equal(new[] { "novakova 1", "novakova 2", "svoboda 3" }, ds2.GetRoleDesaUserInfo("svoboda").Select(r => r.login.Value + " " + r.role.Value).OrderBy(r => r));
			Assert.Equal(new[] { "novakova " + GExampleData.SpravniArchiv, "svoboda " + GExampleData.SpisovnaOdboru },
				ds2.GetLocationsDesaUserInfo("svoboda").Select(l => l.login.Value + " " + l.location.Value).OrderBy(l => l));
			ds.DeleteUser_DESA(new GDesaUsersSeznamDto { login = GExampleData.Login });
			// After the delete, setting roles for the removed login throws a non-fatal error.
			Assert.Throws<GNonFatalException>(() => ds.SetUserRoles_DESA(GExampleData.Login, new List<GString> { "1" }));
			// A null login throws GArgumentNullException.
			Assert.Throws<GArgumentNullException>(() => ds2.GetRoleDesaUserInfo(GString.Null));
		}

		[Fact]
		public void OdmitnutySIPAChybyUloziste()
		{
			// spisovna odmítne SIP, který není zip: stav u balíku zpět na neexportováno; AIP nelze získat
			var up = Start(2);
			var ds = new GDigitalniSpisovna(up);
			var row = Balik(up, "Stavby 2024");
			GInt32 revize = GInt32.Null;
			GString velikost = GString.Null;
			// An empty revision replaces the generated SIP. Sending still succeeds, and the
			// rejection shows up only in the state update.
			new GWflEle(up).VlozNovouVerziEDokumentBezNastaveniVazby(row.ixb_sip, GString.Null, row.ixp, "SIP", "SIP.zip", new MemoryStream(new byte[0]), GString.Null, ref revize, ref velikost);
			Assert.True(Akce(ds, row, Odeslat, out string info), info);
			row = Radek(up, row.ixp);
			Assert.True(Akce(ds, row, Aktualizovat, out info), info);
			// The rejection puts the package back in NeexportovanoNeevidovano.
			Assert.Equal((short)SpicsexEnum.NeexportovanoNeevidovano, StavExt(up, row.ixp));
			Assert.False(Akce(ds, row, ZiskatAIP, out info));
			Assert.Contains("není platný archiv zip", info);

			// neznámý typ úložiště, nedostupná složka WsDms, chybějící soubor pro FTP
			up = Start(3, 42);
			row = Balik(up, "Stavby 2024");
			Assert.False(Akce(new GDigitalniSpisovna(up), row, Vypravit, out info));
			// Server type 42 fails with the unsupported-connection message instead of throwing.
			Assert.Equal("Nepodporovaný typ napojení na digitální spisovnu.", info);
			// The server path points at a folder that is never created, so the storage is
			// unavailable.
			up = Start(3, 90, false, Path.Combine(Path.GetTempPath(), "nic_" + Guid.NewGuid().ToString("N")));
			row = Balik(up, "Stavby 2024");
			Assert.False(Akce(new GDigitalniSpisovna(up), row, Vypravit, out info));
			Assert.Contains("není dostupné", info);
			// A missing source file throws. The message ends with the file name and "neexistuje."
			var ex = Assert.Throws<GNonFatalException>(() => new GDigitalniSpisovna(up).UlozSIPBalicekNaFTP(Slozka() + "/", "chybi.zip"));
			Assert.EndsWith("chybi.zip neexistuje.", ex.Message);
		}
	}
}
