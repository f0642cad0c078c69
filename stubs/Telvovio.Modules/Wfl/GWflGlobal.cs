// Stand-in for the neighbouring module Wfl (client side): global settings of the workflow module for a user process.
using System;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;

namespace Telvovio.Wfl.Client
{
	/// <summary>Globální nastavení Wfl (fáze aplikace, aktuální spisovna, parametry databáze).</summary>
	public class GWflGlobal : GAppLogicClient
	{
		/// <summary>Klíč aktuální spisovny v parametrech klienta (<see cref="GUserProcess.Gpc"/>).</summary>
		public const string AktualniSpisovnaKey = "ixs_spi";

		/// <summary>Klíč IČO aktuální spisovny v kontextu procesu (<see cref="GWflClientCommon.AktualniIco"/>).</summary>
		public const string AktualniIcoKey = "ico";

		/// <summary>Parametr databáze s fází aplikace (kód programu nebo název z <see cref="FazeGinisuEnum"/>).</summary>
		public const string FazeParametr = "wfl_faze";

		public GWflGlobal(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Aktuální (aktivní) spisovna uživatele.</summary>
		public GString AktualniSpisovna
		{
			get
			{
				string ixs;
				return UserProcess.Gpc.TryGetValue(AktualniSpisovnaKey, out ixs) && !string.IsNullOrEmpty(ixs) ? new GString(ixs) : GString.Null;
			}
			set
			{
				if ((object)value == null || value.IsNullOrEmpty)
					UserProcess.Gpc.Remove(AktualniSpisovnaKey);
				else
					UserProcess.Gpc[AktualniSpisovnaKey] = value.Value;
				UserProcess.Context.SetAddParam(AktualniIcoKey, string.Empty); // IČO patří předchozí spisovně
			}
		}

		public string GetFazeGinisu()
		{
			return UserProcess.Configuration.GetDatabaseParameter(FazeParametr, string.Empty).Trim();
		}

		public FazeGinisuEnum GetFazeGinisuTyp()
		{
			FazeGinisuEnum faze;
			return Enum.TryParse(GetFazeGinisu(), true, out faze) && Enum.IsDefined(typeof(FazeGinisuEnum), faze) ? faze : FazeGinisuEnum.MimoGin;
		}

		/// <summary>Heslo uložené v parametru databáze.</summary>
		public IPasswordSecret GetPasswordDbParam(string name)
		{
			return UserProcess.Configuration.GetPasswordParameter(name);
		}

		public GDateTime GetServerDateTime()
		{
			return GWflClientCommon.GetServerDateTime();
		}

		/// <summary>Instalace napojená na digitální úložiště (GDU) jako primární evidence.</summary>
		public bool IsGDUInstalace()
		{
			return UserProcess.Configuration.GetDatabaseParameter("gdu_instalace", 0) == 1;
		}

		public bool IsVyvojDb()
		{
			return UserProcess.Configuration.GetDatabaseParameter("vyvoj_db", 0) == 1;
		}

		/// <summary>Balík je ve spisovně: má spisovnu a je v její péči (stav od přidělení, 17, do storna, 90, bez něj).</summary>
		public GBoolean JeVeSpisovne(GInt16 stavSul, GString ixsSpiAkt)
		{
			if ((object)stavSul == null || stavSul.IsNull || (object)ixsSpiAkt == null || ixsSpiAkt.IsNullOrEmpty)
				return new GBoolean(false);
			SpicsulEnum stav = IGSpiCommon.GetSpicsulByStavSul(stavSul.Value);
			return new GBoolean(stav >= SpicsulEnum.Pridelen && stav < SpicsulEnum.Stornovano);
		}

		/// <summary>Uloží globální parametr uživatele (nastavení Wfl).</summary>
		public void SetGlobalUserParametr(string name, string value)
		{
			UserProcess.UserSettings.SetUserSetting(GWflClientCommon.SettingsId, name, value);
		}
	}
}
