// Stand-in for the application server: the module's global rules and the archives of the signed-in user (IGSpiGlobal).
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Globální nastavení spisovny: aktuální spisovny, typ aktivní spisovny (v kontextu uživatele), pravidla.</summary>
	public class GSpiGlobal : GServerObject, IGSpiGlobal
	{
		const string TypSpisovnyKey = "typ_spi";

		public GSpiGlobal(GUserProcess userProcess) : base(userProcess) { }

		public GSpisspiDataSet.SeznamDataTable GetAktualniSpisovny(bool pouzePristupneFunkci)
		{
			return Fill<GSpisspiDataSet.SeznamDataTable>(GSpisovna.AktualniSpisovny(UserProcess, pouzePristupneFunkci));
		}

		/// <summary>Skartační znak lze měnit u znaku A, S nebo V (výběr).</summary>
		public bool LzeMenitSkartZnak(GString skarZnak)
		{
			return (object)skarZnak != null && !skarZnak.IsNullOrEmpty && "ASV".Contains(skarZnak.Value.Trim().ToUpperInvariant()) && skarZnak.Value.Trim().Length == 1;
		}

		public bool IsPovolenaSpisovna(GString ixsSpi)
		{
			return (object)ixsSpi != null && !ixsSpi.IsNullOrEmpty && GSpisovna.AktualniSpisovny(UserProcess, true).Any(r => Compare(r["ixs_spi"], ixsSpi.Value) == 0);
		}

		/// <summary>První přístupná spisovna (podle ixs_spi); hláška, když žádná není nebo je jich více.</summary>
		public GString GetIxsSpiPrvni(out string nazev, out string hlaska)
		{
			DataRow[] spisovny = GSpisovna.AktualniSpisovny(UserProcess, true).OrderBy(r => (string)r["ixs_spi"]).ToArray();
			nazev = spisovny.Length == 0 ? string.Empty : Get<GString>(spisovny[0], "nazev").ToString();
			hlaska = spisovny.Length == 0 ? GResources.GetResourceText(23120220) : string.Empty;
			return spisovny.Length == 0 ? GString.Null : Get<GString>(spisovny[0], "ixs_spi");
		}

		/// <summary>Předání lze zrušit u nevypůjčeného balíku připraveného k předání.</summary>
		public bool LzeZrusitPredani(GInt16 prizVyp, GInt16 stavSul)
		{
			return !IGSpiCommon.Vypujceno(prizVyp) && Stav(stavSul) == (short)TypStavu.KPredani;
		}

		/// <summary>K předání lze připravit nevypůjčený balík v přípravě.</summary>
		public bool LzePripravitKPredani(GInt16 prizVyp, GInt16 stavSul)
		{
			return !IGSpiCommon.Vypujceno(prizVyp) && Stav(stavSul) == (short)TypStavu.VPriprave;
		}

		static short Stav(GInt16 stavSul) { return (object)stavSul == null || stavSul.IsNull ? (short)0 : stavSul.Value; }

		/// <summary>Parametr databáze spi_del_skart = 1.</summary>
		public bool IsPovolenoMazaniSkartovanychDokSpis()
		{
			return (Db.GetParameter("spi_del_skart") ?? string.Empty).Trim() == "1";
		}

		public bool IsPouzeJednaSpisovna(bool sPristupemFunkce, out GString ixsSpi, out string nazevSpi)
		{
			DataRow[] spisovny = GSpisovna.AktualniSpisovny(UserProcess, sPristupemFunkce).ToArray();
			ixsSpi = spisovny.Length == 1 ? Get<GString>(spisovny[0], "ixs_spi") : GString.Null;
			nazevSpi = spisovny.Length == 1 ? Get<GString>(spisovny[0], "nazev").ToString() : string.Empty;
			return spisovny.Length == 1;
		}

		public GString GetNazevBaliku(GString ixsZup)
		{
			return (object)ixsZup == null || ixsZup.IsNullOrEmpty ? GString.Null : Get<GString>(Find("spizup", "ixs_zup", ixsZup), "nazev");
		}

		/// <summary>Typ aktivní spisovny: nastavený v kontextu uživatele, jinak typ aktivní spisovny z databáze.</summary>
		public GInt16 TypSpisovny
		{
			get
			{
				object typ = UserProcess.Context.GetParam(string.Empty, TypSpisovnyKey);
				return typ is GInt16 ? (GInt16)typ : AktualniSpisovna.IsNullOrEmpty ? GInt16.Null : Get<GInt16>(Find("spisspi", "ixs_spi", AktualniSpisovna), "typ_spi");
			}
			set { UserProcess.Context.SetAddParam(TypSpisovnyKey, value); }
		}
	}
}
