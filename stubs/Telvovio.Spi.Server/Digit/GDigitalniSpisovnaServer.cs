// Stand-in for the application server: the digital archive (its standalone web service and DESA kept as tables), external states, transaction logs, DESA users.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>
	/// Digitální spisovna: přijaté SIP balíčky (spidigi: externí id, obsah, stav, vydané AIP), spisové plány a číselníky (spidigicis),
	/// typy dokumentů DESA (spidigityp), uživatelé DESA s rolemi a lokacemi; u dokumentů, spisů a balíků stav a id v digitální spisovně.
	/// </summary>
	public class GDigitalniSpisovnaServer : GServerObject, IGDigitalniSpisovna
	{
		static readonly string[] SchemaDigit =
		{
			"spizup: ixb_sip:s ixb_aip:s id_ext_spi:s stav_ext:i2 ixb_trans_log:s",
			"wflspid: ixb_sip:s ixb_aip:s id_ext_spi:s stav_ext:i2",
			"spidigi: id_ext:s ixp:s nazev:s obsah:s desa:b stav:i2 duvod:s dat_zmena:dt ixb_aip:s hash_aip:s podpis_aip:s",
			"spidigicis: druh:s nazev:s obsah:s dat_zmena:dt",
			"spidigityp: kod:s nazev:s",
			"desausr: login:s", "desarole: login:s role:s", "desalok: login:s location:s",
		};
		const short TransLog = 200;

		public GDigitalniSpisovnaServer(GUserProcess userProcess) : base(userProcess) { }

		IGWflEle Ele { get { return (IGWflEle)UserProcess.CreateObject(typeof(IGWflEle)); } }

		#region Stavy u dokumentů, spisů a balíků

		/// <summary>Dokument, spis (wflspid) nebo balík (spizup) ixp.</summary>
		internal static DataRow Entita(GString ixp)
		{
			return GAkceVeSpisovneServer.Najdi(ixp) ?? throw new GNonFatalException("Dokument, spis ani balík " + ixp + " neexistuje.");
		}

		public void UpdateStavExt(GString ixp, SpicsexEnum typ)
		{
			DataRow row = Entita(ixp);
			GSpiDatabase.Set(row, "stav_ext", (short)typ);
			if (typ == SpicsexEnum.PlatnyPackageSIP)
			{
				// právě vygenerovaný SIP: poslední soubor "SIP" uložený k entitě
				DataRow sip = Rows("wflele", "id_seznamu", ixp).LastOrDefault(r => Compare(r["popis"], "SIP") == 0);
				if (sip != null)
					GSpiDatabase.Set(row, "ixb_sip", sip["ixb"]);
			}
		}

		public void UpdateIdExt(GString ixp, GString idExt) { GSpiDatabase.Set(Entita(ixp), "id_ext_spi", idExt); }

		public void UpdateStavExtAIdExt(GString ixp, SpicsexEnum typ, GString idExt)
		{
			UpdateStavExt(ixp, typ);
			UpdateIdExt(ixp, idExt);
		}

		/// <summary>Stav u entity podle stavu v digitální spisovně.</summary>
		static SpicsexEnum StavExt(SpicinbEnum stav)
		{
			return stav == SpicinbEnum.Archivovano ? SpicsexEnum.PlatnyPackageSIP : stav == SpicinbEnum.Odmitnuto ? SpicsexEnum.NeexportovanoNeevidovano : SpicsexEnum.PredatZPodatelny;
		}

		#endregion

		#region Digitální spisovna: příjem SIP, stav, AIP

		/// <summary>Přijme SIP balíček; hotovo = hned ho zkontroluje a archivuje (jinak čeká na dokončení, DESA).</summary>
		DataRow Prijmout(GString ixp, string nazev, byte[] obsah, bool desa, bool hotovo)
		{
			DataRow row = Db.Insert("spidigi", "id_ext", Db.NewId("EXT"), "ixp", ixp, "nazev", nazev, "obsah", Convert.ToBase64String(obsah), "desa", desa,
				"stav", (short)SpicinbEnum.Prijato, "dat_zmena", DateTime.Now);
			if (hotovo)
				Archivovat(row);
			return row;
		}

		/// <summary>Kontrola SIP: zip s metadaty XML je archivován, jiný odmítnut s důvodem.</summary>
		static void Archivovat(DataRow row)
		{
			string duvod = null;
			try
			{
				using (ZipArchive zip = new ZipArchive(new MemoryStream(Obsah(row))))
					if (!zip.Entries.Any(e => e.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)))
						duvod = "SIP balíček neobsahuje metadata XML.";
			}
			catch (InvalidDataException)
			{
				duvod = "SIP balíček není platný archiv zip.";
			}
			Zmen(row, "stav", (short)(duvod == null ? SpicinbEnum.Archivovano : SpicinbEnum.Odmitnuto), "duvod", duvod);
		}

		internal static byte[] Obsah(DataRow row) { return Convert.FromBase64String((string)row["obsah"]); }

		static byte[] Precti(Stream stream)
		{
			if (stream == null)
				throw new GArgumentNullException(23100901, "stream");
			using (MemoryStream ms = new MemoryStream())
			{
				stream.CopyTo(ms);
				return ms.ToArray();
			}
		}

		/// <summary>Složka, do které klient ukládá SIP balíčky (FTP: disk/adresář, WsDms: adresář pod serverem gdu_ele_srvname).</summary>
		string SlozkaSip()
		{
			string server = Db.GetParameter("gdu_ele_srvname") ?? string.Empty;
			Uri uri;
			server = Uri.TryCreate(server.Trim(), UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : server.Trim();
			string dir = (Db.GetParameter("gdu_ele_pthname") ?? string.Empty).Trim();
			if ((Db.GetParameter("gdu_ele_typ_srv") ?? "10").Trim() != "90")
				dir = (Db.GetParameter("gdu_ele_dskname") ?? string.Empty).Trim() + "/" + dir;
			return Path.Combine(server, dir.Trim('/', '\\'));
		}

		public void UlozDoDigitSpiZFTP(string[] sipNames)
		{
			foreach (string nazev in sipNames ?? new string[0])
			{
				string path = Path.Combine(SlozkaSip(), nazev ?? string.Empty);
				if (string.IsNullOrWhiteSpace(nazev) || !File.Exists(path))
					throw new GNonFatalException("SIP balíček " + path + " ve sdílené složce není.");
				Prijmout(GString.Null, nazev, File.ReadAllBytes(path), false, true);
			}
		}

		public GString UlozDoDigitSpiJednotlive(GString sipName, Stream sipStream)
		{
			return Get<GString>(Prijmout(GString.Null, sipName, Precti(sipStream), false, true), "id_ext");
		}

		/// <summary>Záznam digitální spisovny podle externího id, jinak poslední podle názvu souboru SIP ixbSip.</summary>
		DataRow Archiv(GString ixbSip, GString idExtSpi)
		{
			if ((object)idExtSpi != null && !idExtSpi.IsNullOrEmpty)
				return Find("spidigi", "id_ext", idExtSpi);
			if ((object)ixbSip == null || ixbSip.IsNullOrEmpty)
				return null;
			GString nazev;
			Ele.OtevriEDokument(ixbSip, GInt32.Null, out nazev);
			return Rows("spidigi", "nazev", nazev).LastOrDefault();
		}

		public SpicinbEnum GetStavSIPVDigitSpi(GString ixbSip, ref GString idExtSpi)
		{
			DataRow row = Archiv(ixbSip, idExtSpi);
			if (row == null)
				return SpicinbEnum.Nezname;
			idExtSpi = Get<GString>(row, "id_ext");
			return (SpicinbEnum)(short)row["stav"];
		}

		public void AktualizujStavSIPVDigitSpi(GString ixp, GString ixbSip, GString idExtSpi)
		{
			SpicinbEnum stav = GetStavSIPVDigitSpi(ixbSip, ref idExtSpi);
			if (stav == SpicinbEnum.Nezname)
				throw new GNonFatalException("Balíček " + ixp + " v digitální spisovně není.");
			GSpiDatabase.Set(Find("spidigi", "id_ext", idExtSpi), "ixp", ixp);
			UpdateStavExtAIdExt(ixp, StavExt(stav), idExtSpi);
		}

		public GString StahnoutZDigitSpi(GString ixbSip, GString idExtSpi)
		{
			DataRow row = Archiv(ixbSip, idExtSpi) ?? throw new GNonFatalException("Balíček SIP " + ixbSip + " v digitální spisovně není.");
			if ((short)row["stav"] != (short)SpicinbEnum.Archivovano)
				throw new GNonFatalException("Balíček " + row["id_ext"] + " digitální spisovna nearchivovala. " + row["duvod"]);
			DataRow entita = row["ixp"] is DBNull ? Rows("wflspid", "ixb_sip", ixbSip).Concat(Rows("spizup", "ixb_sip", ixbSip)).FirstOrDefault() : Entita(Get<GString>(row, "ixp"));
			if (entita == null)
				throw new GNonFatalException("Balíček SIP " + ixbSip + " nepatří žádnému dokumentu, spisu ani balíku.");
			GString ixp = GAkceVeSpisovneServer.Id(entita), id = Get<GString>(row, "id_ext");
			byte[] aip = Obsah(row);
			GString ixbAip = Ele.VlozEDokument(ixp, "AIP", "AIP_" + id + ".zip", aip);
			string hash = Hash(aip);
			GSpiDatabase.Set(row, "ixp", ixp, "ixb_aip", ixbAip, "hash_aip", hash, "podpis_aip", Podpis(hash, GGinstreServer.IxsTre(UserProcess.SessionInfo.IxsIsu), id));
			GSpiDatabase.Set(entita, "ixb_aip", ixbAip);
			return id;
		}

		internal static string Hash(byte[] data) { return Convert.ToHexString(SHA256.HashData(data)); }

		/// <summary>Podpis AIP digitální spisovnou: otisk hashe s certifikátem (GINSTRE) organizace a externím id.</summary>
		internal static string Podpis(string hash, GString ixsTre, GString idExt)
		{
			return Hash(Encoding.UTF8.GetBytes(hash + "|" + ixsTre + "|" + idExt));
		}

		#endregion

		#region Spisový plán a číselníky

		/// <summary>Uloží číselník druhu (XML) do digitální spisovny, název z atributu nazev kořene; vrací XML, null při chybě formátu (v errors).</summary>
		XmlDocument Ciselnik(string druh, string nazev, string obsah, out string errors)
		{
			XmlDocument xml = new XmlDocument();
			errors = string.Empty;
			try
			{
				xml.LoadXml(obsah);
			}
			catch (XmlException e)
			{
				errors = e.Message;
				return null;
			}
			string n = xml.DocumentElement.GetAttribute("nazev").Trim();
			Db.Insert("spidigicis", "druh", druh, "nazev", n == string.Empty ? nazev : n, "obsah", obsah, "dat_zmena", DateTime.Now);
			return xml;
		}

		static string Text(Stream file) { return Encoding.UTF8.GetString(Precti(file)); }

		public GString ImportSpisPlanuDoDigitSpi(GString spPlan, Stream file)
		{
			string errors;
			if (Ciselnik("SP", spPlan, Text(file), out errors) == null)
				throw new GNonFatalException("Spisový plán " + spPlan + " nelze načíst: " + errors);
			return Get<GString>(Rows("spidigicis").Last(), "nazev");
		}

		public void ImportExternalCiselniku_DESA(Stream file, out string errors)
		{
			Ciselnik("SP_DESA", null, Text(file), out errors);
		}

		public void ImportCiselniku_DESA(Stream file, bool uploadZaKazdouCenu, out string errors)
		{
			string obsah = Text(file);
			errors = string.Empty;
			if (!uploadZaKazdouCenu && Compare(Rows("spidigicis", "druh", "TYP").LastOrDefault()?["obsah"], obsah) == 0)
				return; // beze změny od minulého nahrání
			XmlDocument xml = Ciselnik("TYP", "Typy dokumentů", obsah, out errors);
			if (xml == null)
				return;
			StringBuilder chyby = new StringBuilder();
			Db["spidigityp"].Clear();
			foreach (XmlElement typ in xml.DocumentElement.SelectNodes("typ"))
				if (typ.GetAttribute("kod").Trim() == string.Empty || typ.GetAttribute("nazev").Trim() == string.Empty)
					chyby.AppendLine("Typ dokumentu bez kódu nebo názvu: " + typ.OuterXml);
				else
					Db.Insert("spidigityp", "kod", typ.GetAttribute("kod"), "nazev", typ.GetAttribute("nazev"));
			errors = chyby.ToString();
		}

		#endregion

		#region DESA

		DataRow Desa(string idExtSpi)
		{
			DataRow row = Find("spidigi", "id_ext", idExtSpi);
			if (row == null || !(bool)row["desa"])
				throw new GNonFatalException("Balíček " + idExtSpi + " v DESA není.");
			return row;
		}

		public string StartUlozeniDoDigitSpi_DESA(GString ixp, Stream sip)
		{
			Entita(ixp);
			DataRow row = Prijmout(ixp, null, Precti(sip), true, false);
			GSpiDatabase.Set(row, "nazev", row["id_ext"] + ".sip");
			return (string)row["id_ext"];
		}

		public void EndUlozeniDoDigitSpi_DESA(string idExtSpi)
		{
			DataRow row = Desa(idExtSpi);
			if ((short)row["stav"] != (short)SpicinbEnum.Prijato)
				throw new GNonFatalException("Ukládání balíčku " + idExtSpi + " do DESA už bylo ukončeno.");
			Archivovat(row);
		}

		public void AktualizujStavSIPVDigitSpi_DESA(GString ixp, GString idExtSpi, out string desaKod)
		{
			SpicinbEnum stav = (SpicinbEnum)(short)Desa(idExtSpi)["stav"];
			desaKod = stav.ToString();
			UpdateStavExtAIdExt(ixp, StavExt(stav), idExtSpi);
		}

		public void UpdateStavExt_DESA(DateTime odData)
		{
			foreach (DataRow row in Rows("spidigi", "desa", true).Where(r => !(r["ixp"] is DBNull) && (DateTime)r["dat_zmena"] >= odData).ToList())
				UpdateStavExt(Get<GString>(row, "ixp"), StavExt((SpicinbEnum)(short)row["stav"]));
		}

		public void UpdateStavArchivace_DESA() { UpdateStavExt_DESA(DateTime.MinValue); }

		public Stream ZapujciDIPZDigitSpi_DESA(string idExtSpi)
		{
			DataRow row = Desa(idExtSpi);
			if ((short)row["stav"] != (short)SpicinbEnum.Archivovano)
				throw new GNonFatalException("Balíček " + idExtSpi + " DESA nearchivovala. " + row["duvod"]);
			return new MemoryStream(Obsah(row), false);
		}

		static string Login(GString login)
		{
			if ((object)login == null || login.IsNullOrWhiteSpace)
				throw new GArgumentNullException(23100902, "login");
			return login.Value.Trim();
		}

		static string Uzivatel(GString login)
		{
			string l = Login(login);
			if (Find("desausr", "login", l) == null)
				throw new GNonFatalException("Uživatel " + l + " v DESA není.");
			return l;
		}

		public void SetupUser_DESA(GDesaUsersSeznamDto user)
		{
			string login = Login(user?.login);
			if (Find("desausr", "login", login) == null)
				Db.Insert("desausr", "login", login);
		}

		void Nastav(string table, string column, GString login, List<GString> hodnoty)
		{
			string l = Uzivatel(login);
			Smaz(Rows(table, "login", l));
			foreach (GString h in (hodnoty ?? new List<GString>()).Where(h => (object)h != null && !h.IsNullOrWhiteSpace).Distinct())
				Db.Insert(table, "login", l, column, h);
		}

		public void SetUserRoles_DESA(GString login, List<GString> role) { Nastav("desarole", "role", login, role); }

		public void SetUserLocations_DESA(GString login, List<GString> locations) { Nastav("desalok", "location", login, locations); }

		public void DeleteUser_DESA(GDesaUsersSeznamDto user)
		{
			string login = Uzivatel(user?.login);
			foreach (string table in new[] { "desausr", "desarole", "desalok" })
				Smaz(Rows(table, "login", login));
		}

		public GDesaUsersDto GetUsers_DESA()
		{
			return new GDesaUsersDto { Roles = ToDtos<GDesaUsersRoleDto>(Rows("desarole")), Locations = ToDtos<GDesaUsersLocationDto>(Rows("desalok")) };
		}

		#endregion

		#region Transakční log

		static DataRow Balik(GString ixsZup) { return Find("spizup", "ixs_zup", ixsZup) ?? throw new GNonFatalException("Balík " + ixsZup + " neexistuje."); }

		static IEnumerable<DataRow> Podrizene(GString ixsZupNad) { return Rows("spizup", "ixs_zup_nad", ixsZupNad); }

		static DataRow BalikTransLogu(GString ixsZupNad) { return Podrizene(ixsZupNad).FirstOrDefault(r => Compare(r["kod_tyz"], TransLog) == 0); }

		public void UlozTransakcniLog(GString ixsZup)
		{
			Balik(ixsZup);
			XmlDocument xml = new XmlDocument();
			XmlElement log = (XmlElement)xml.AppendChild(xml.CreateElement("translog"));
			log.SetAttribute("ixs_zup", ixsZup);
			foreach (DataRow h in Rows("spihist", "ixs_zup", ixsZup).OrderBy(r => r["dat_zmena"] is DBNull ? DateTime.MinValue : (DateTime)r["dat_zmena"]))
			{
				XmlElement z = (XmlElement)log.AppendChild(xml.CreateElement("zmena"));
				foreach (string c in new[] { "typ", "ixp", "ixs_fun", "dat_zmena" })
					z.SetAttribute(c, h[c] is DateTime d ? d.ToString("s") : h[c].ToString());
				z.InnerText = h["text"].ToString();
			}
			CreateBalikTransLogu(ixsZup, Ele.VlozEDokument(ixsZup, "TransLog", "TransLog_" + ixsZup + ".xml", Encoding.UTF8.GetBytes(xml.OuterXml)));
		}

		public GString GetPodrizenyBalik(GString ixsZupNad) { return Get<GString>(Podrizene(ixsZupNad).FirstOrDefault(), "ixs_zup"); }

		public GString GetPodrizenyBalikTransLogu(GString ixsZupNad) { return Get<GString>(BalikTransLogu(ixsZupNad), "ixs_zup"); }

		public void CreateBalikTransLogu(GString ixsZup, GString ixb)
		{
			DataRow nad = Balik(ixsZup), tl = BalikTransLogu(ixsZup);
			if (tl == null)
				tl = Db.Insert("spizup", "ixs_zup", Db.NewId("ZUP"), "ixs_zup_nad", ixsZup, "ixs_spi_akt", nad["ixs_spi_akt"], "ixs_fun_akt", nad["ixs_fun_akt"],
					"nazev", "Transakční log " + nad["nazev"], "stav_sul", nad["stav_sul"], "kod_tyz", TransLog, "dat_vzniku", DateTime.Now);
			Zmen(tl, "ixb_trans_log", ixb);
		}

		public GString GetIxbTransLogu(GString ixsZup, out GString ixsZupTransLog)
		{
			DataRow tl = BalikTransLogu(ixsZup);
			ixsZupTransLog = Get<GString>(tl, "ixs_zup");
			return Get<GString>(tl, "ixb_trans_log");
		}

		#endregion
	}
}
