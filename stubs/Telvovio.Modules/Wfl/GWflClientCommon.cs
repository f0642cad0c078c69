// Stand-in for the neighbouring module Wfl (client side): common client helpers (settings, phase, icons, files, e-mail).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Wfl.Client
{
	/// <summary>Společné klientské funkce Wfl nad aktuálním uživatelským procesem.</summary>
	public static class GWflClientCommon
	{
		/// <summary>Identifikátor uživatelského nastavení Wfl.</summary>
		public const string SettingsId = "Wfl";
		/// <summary>Parametr databáze se složkou, do které se ukládá odchozí pošta (.eml).</summary>
		public const string SlozkaPostyParametr = "wfl_mail_dir";
		/// <summary>Přepínač AppContext procesu aplikačního serveru.</summary>
		public const string AplikacniServerSwitch = "Telvovio.AplikacniServer";

		static readonly ConditionalWeakTable<GUserProcess, Dictionary<GString, GResultInfo>> s_oLogInfo = new ConditionalWeakTable<GUserProcess, Dictionary<GString, GResultInfo>>();

		static GUserProcess Current(GUserProcess userProcess = null)
		{
			GUserProcess up = userProcess ?? GUserProcess.Current;
			if (up == null)
				throw new GArgumentNullException(22100001, "userProcess");
			return up;
		}

		#region Nastavení

		/// <summary>Hodnota nastavení jako bool (true/false, 1/0, A/N); prázdná nebo neznámá = výchozí.</summary>
		public static bool GetSettingBoolValue(string value, bool defauldBoolValue = false)
		{
			string s = (value ?? string.Empty).Trim();
			bool b;
			if (bool.TryParse(s, out b))
				return b;
			int i;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				return i != 0;
			if (s.Equals("A", StringComparison.OrdinalIgnoreCase) || s.Equals("N", StringComparison.OrdinalIgnoreCase))
				return s.Equals("A", StringComparison.OrdinalIgnoreCase);
			return defauldBoolValue;
		}

		/// <summary>Hodnota nastavení jako celé číslo; prázdná nebo neznámá = výchozí.</summary>
		public static int GetSettingIntValue(string value, int defaultIntValue = 0)
		{
			int i;
			return int.TryParse((value ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultIntValue;
		}

		/// <summary>Naposledy použité období filtrů (výchozí: poslední měsíc do dneška).</summary>
		public static void GetDatesFromTo(out GDateTime datumOd, out GDateTime datumDo, GUserProcess userProcess = null)
		{
			GUserProcess up = userProcess ?? GUserProcess.Current;
			datumOd = ParseDate(up?.UserSettings.GetUserSetting(SettingsId, "DatumOd")) ?? new GDateTime(DateTime.Today.AddMonths(-1));
			datumDo = ParseDate(up?.UserSettings.GetUserSetting(SettingsId, "DatumDo")) ?? new GDateTime(DateTime.Today);
		}

		/// <summary>Uloží období filtrů (seřazené od - do) pro další seznamy.</summary>
		public static void SetDatesFromTo(GDateTime datumOd, GDateTime datumDo, GUserProcess userProcess = null)
		{
			GUserProcess up = Current(userProcess);
			if (!datumOd.IsNull && !datumDo.IsNull && datumOd > datumDo)
			{
				GDateTime d = datumOd;
				datumOd = datumDo;
				datumDo = d;
			}
			up.UserSettings.SetUserSetting(SettingsId, "DatumOd", FormatDate(datumOd));
			up.UserSettings.SetUserSetting(SettingsId, "DatumDo", FormatDate(datumDo));
		}

		/// <summary>Uloží období do uživatelského nastavení ID pod názvem name.</summary>
		public static void SaveToSetUserSetting(string ID, GIntervalDto<GDate> interval, GUserProcess userProcess, string name)
		{
			GUserProcess up = Current(userProcess);
			up.UserSettings.SetUserSetting(ID, name + "Od", FormatDate(interval == null ? null : interval.Start));
			up.UserSettings.SetUserSetting(ID, name + "Do", FormatDate(interval == null ? null : interval.End));
		}

		/// <summary>Období z uživatelského nastavení ID s názvem name (chybí-li, výchozí období).</summary>
		public static GIntervalDto<GDate> GetFromUserSetting(string ID, GUserProcess userProcess, string name)
		{
			GUserProcess up = Current(userProcess);
			GDateTime od, @do;
			GetDatesFromTo(out od, out @do, up);
			od = ParseDate(up.UserSettings.GetUserSetting(ID, name + "Od")) ?? od;
			@do = ParseDate(up.UserSettings.GetUserSetting(ID, name + "Do")) ?? @do;
			return new GIntervalDto<GDate>((GDate)od, (GDate)@do);
		}

		static GDateTime ParseDate(string s)
		{
			DateTime d;
			return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? new GDateTime(d) : null;
		}

		static string FormatDate(GValue<DateTime> d)
		{
			return (object)d == null || d.IsNull ? string.Empty : d.Value.ToString("s", CultureInfo.InvariantCulture);
		}

		/// <summary>Ukládat SIP balíčky na lokální disk (uživatelské nastavení Wfl "UkladatSIPNaLocal").</summary>
		public static bool UkladatSIPBalickyNaLocal
		{
			get { return GetSettingBoolValue(Current().UserSettings.GetUserSetting(SettingsId, "UkladatSIPNaLocal"), false); }
		}

		/// <summary>Složka pro generování SIP balíčků pro daného příjemce (uživatelské nastavení).</summary>
		public static string GetSlozkaProGenerovaniSIP(TypGenerovanehoBalickuDlePrijemce typ)
		{
			return Current().UserSettings.GetUserSetting(SettingsId, "SlozkaSIP" + typ);
		}

		public static void SetSlozkaProGenerovaniSIP(TypGenerovanehoBalickuDlePrijemce typ, string slozka)
		{
			Current().UserSettings.SetUserSetting(SettingsId, "SlozkaSIP" + typ, slozka ?? string.Empty);
		}

		/// <summary>IČO aktuální organizace (kontext uživatelského procesu).</summary>
		public static GString AktualniIco
		{
			get
			{
				string ico = Current().Context.GetParamStrValue(GWflGlobal.AktualniIcoKey);
				return string.IsNullOrEmpty(ico) ? GString.Null : new GString(ico);
			}
			set { Current().Context.SetAddParam(GWflGlobal.AktualniIcoKey, (object)value == null || value.IsNull ? string.Empty : value.Value); }
		}

		/// <summary>Výsledky akcí (např. generování SIP) podle identifikátoru entity, po dobu uživatelského procesu.</summary>
		public static Dictionary<GString, GResultInfo> LogInfo
		{
			get { return s_oLogInfo.GetValue(Current(), up => new Dictionary<GString, GResultInfo>()); }
			set { s_oLogInfo.AddOrUpdate(Current(), value ?? new Dictionary<GString, GResultInfo>()); }
		}

		#endregion Nastavení

		#region Fáze a prostředí

		/// <summary>Fáze typu spisovna (spisovna nebo úložna).</summary>
		public static bool IsFazeTypuSpisovna()
		{
			FazeGinisuEnum typ = new GWflGlobal(Current()).GetFazeGinisuTyp();
			return typ == FazeGinisuEnum.Spisovna || typ == FazeGinisuEnum.Ulozna;
		}

		/// <summary>Webová aplikace (fáze W..., kód programu GW...).</summary>
		public static bool IsFazeWebApp()
		{
			GWflGlobal global = new GWflGlobal(Current());
			FazeGinisuEnum typ = global.GetFazeGinisuTyp();
			return typ == FazeGinisuEnum.WObchodni || typ == FazeGinisuEnum.WReferentska || global.GetFazeGinisu().StartsWith("GW", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Fáze spisové služby (kód SSD).</summary>
		public static bool IsFaze_SSD()
		{
			return new GWflGlobal(Current()).GetFazeGinisu().Equals("SSD", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Digitální spisovnou je externí systém DESA (parametr databáze spi_ext_system).</summary>
		public static bool IsDESA_extSystem()
		{
			return Current().Configuration.GetDatabaseParameter("spi_ext_system", string.Empty).Trim().Equals("DESA", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Databáze ve slovenské kultuře (parametr databáze db_culture).</summary>
		public static bool IsSlovenskoDbCulture()
		{
			return Current().Configuration.GetDatabaseParameter("db_culture", "cs-CZ").Trim().StartsWith("sk", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Kód běží v procesu aplikačního serveru (ten to ohlásí přepínačem AppContext <see cref="AplikacniServerSwitch"/>).</summary>
		public static bool IfAplikacniServer()
		{
			bool server;
			return AppContext.TryGetSwitch(AplikacniServerSwitch, out server) && server;
		}

		public static GDateTime GetServerDateTime()
		{
			return new GDateTime(DateTime.Now);
		}

		#endregion Fáze a prostředí

		#region Ikony

		/// <summary>Ikona typu písemnosti (neurčený typ = prázdná ikona).</summary>
		public static GIconDefinition GetGIconDefinitionTypPisemnosti(TypPisemnostiEnum typ)
		{
			GIconDefinition icon = IGWflCommon.GetGIconDefinitionEmpty();
			switch (typ)
			{
				case TypPisemnostiEnum.SpisDokument: icon.ikona = "Wfl/dokument"; break;
				case TypPisemnostiEnum.SpisovyDokument: icon.ikona = "Wfl/spis"; break;
				case TypPisemnostiEnum.SpisDokumentNepri: icon.ikona = "Wfl/dokument_nepripojeny"; break;
				case TypPisemnostiEnum.EsuUPostovniZasilka: icon.ikona = "Wfl/postovni_zasilka"; break;
				case TypPisemnostiEnum.DosudBezReference: icon.ikona = "Wfl/dokument_bez_reference"; break;
				default: return icon;
			}
			icon.tooltip = GResources.GetResourceText(22120010 + (int)typ);
			return icon;
		}

		/// <summary>Ikona stavu písemnosti.</summary>
		public static GIconDefinition GetGIconDefinitionStavPisemnosti(GInt16 stavPis)
		{
			GIconDefinition icon = IGWflCommon.GetGIconDefinitionEmpty();
			if ((object)stavPis == null || stavPis.IsNull)
				return icon;
			icon.ikona = "Wfl/stav_pisemnosti_" + stavPis.Value;
			icon.tooltip = GResources.GetResourceText(22120009, stavPis.Value);
			return icon;
		}

		#endregion Ikony

		#region Dokumenty a soubory

		/// <summary>Forma dokumentu nebo spisu podle jeho fyzické a elektronické části.</summary>
		public static TypFormyDokumentu GetTypFormyDokSpis(GString ixp)
		{
			GDetWflspid det = new GDetWflspid(Current());
			det.ReadDbDataBezKontrolyOpravneni(ixp);
			return IGWflCommon.GetTypFormyBaliku(det.SFyz.IsNull ? (short)0 : det.SFyz.Value, det.SEle.IsNull ? (short)0 : det.SEle.Value);
		}

		/// <summary>Identifikátory (PID) ze souboru: oddělené koncem řádku, mezerou, čárkou nebo středníkem.</summary>
		public static List<GString> GetIDsFromFile(string filePath)
		{
			if (string.IsNullOrWhiteSpace(filePath))
				throw new GArgumentNullException(22100002, "filePath");
			List<GString> ids = new List<GString>();
			foreach (string id in File.ReadAllText(filePath).Split(new[] { '\r', '\n', ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				ids.Add(new GString(id.Trim()));
			return ids;
		}

		/// <summary>Uloží elektronický soubor ixb z úložiště do složky; vrací cestu k souboru.</summary>
		public static string SaveElSouborNaDisk(GString ixb, string slozka, GUserProcess userProcess)
		{
			GString nazev;
			using (Stream stream = new GWflEle(Current(userProcess)).OtevriEDokument(ixb, GInt32.Null, out nazev))
			{
				string path = Path.Combine(slozka, Path.GetFileName(nazev.Value));
				GIOSupport.StreamToFile(stream, path, true);
				return path;
			}
		}

		/// <summary>Odešle soubor jako přílohu e-mailu: zapíše zprávu .eml do složky odchozí pošty (parametr databáze <see cref="SlozkaPostyParametr"/>).</summary>
		public static void OdesliSouborMailem(string filePath, string adresat, string odesilatel, string predmet, string text, GUserProcess userProcess)
		{
			GUserProcess up = Current(userProcess);
			if (string.IsNullOrWhiteSpace(adresat))
				throw new GArgumentNullException(22100003, "adresat");
			string slozka = up.Configuration.GetDatabaseParameter(SlozkaPostyParametr, string.Empty).Trim();
			if (slozka == string.Empty)
				throw new GException(22100004, 22120002, SlozkaPostyParametr);
			const string hranice = "==TelvovioWfl==";
			string nazev = Path.GetFileName(filePath);
			StringBuilder eml = new StringBuilder();
			eml.Append("From: ").Append(odesilatel).Append("\r\nTo: ").Append(adresat)
				.Append("\r\nSubject: =?utf-8?B?").Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(predmet ?? string.Empty))).Append("?=")
				.Append("\r\nDate: ").Append(DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture))
				.Append("\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"").Append(hranice).Append("\"\r\n\r\n--").Append(hranice)
				.Append("\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n")
				.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty), Base64FormattingOptions.InsertLineBreaks))
				.Append("\r\n--").Append(hranice)
				.Append("\r\nContent-Type: application/octet-stream; name=\"").Append(nazev).Append("\"\r\nContent-Disposition: attachment; filename=\"").Append(nazev)
				.Append("\"\r\nContent-Transfer-Encoding: base64\r\n\r\n")
				.Append(Convert.ToBase64String(File.ReadAllBytes(filePath), Base64FormattingOptions.InsertLineBreaks))
				.Append("\r\n--").Append(hranice).Append("--\r\n");
			Directory.CreateDirectory(slozka);
			File.WriteAllText(Path.Combine(slozka, DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) + "_" + Guid.NewGuid().ToString("N") + ".eml"), eml.ToString(), new UTF8Encoding(false));
		}

		#endregion Dokumenty a soubory
	}
}
