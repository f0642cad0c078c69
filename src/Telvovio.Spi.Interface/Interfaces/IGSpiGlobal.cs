/*
 * Declares module-wide queries: current archives, permission checks on codes and keys, and lookups
 * of the first or only archive with texts returned through out parameters. It also declares a
 * package name lookup and a settable TypSpisovny.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Globální údaje a pravidla modulu SPI: aktuální spisovny, oprávnění a typ spisovny.</summary>
	public interface IGSpiGlobal
	{
		GSpisspiDataSet.SeznamDataTable GetAktualniSpisovny(bool pouzePristupneFunkci);
		bool LzeMenitSkartZnak(GString skarZnak);
		bool IsPovolenaSpisovna(GString ixsSpi);
		GString GetIxsSpiPrvni(out string nazev, out string hlaska);
		/// <summary>
		/// Both checks take raw GInt16 codes, not the SpicvypEnum and SpicsulEnum values that
		/// IGSpiCommon.GetSpicvypByPrizVyp and GetSpicsulByStavSul produce.
		/// </summary>
		bool LzeZrusitPredani(GInt16 prizVyp, GInt16 stavSul);
		bool LzePripravitKPredani(GInt16 prizVyp, GInt16 stavSul);
		bool IsPovolenoMazaniSkartovanychDokSpis();
		bool IsPouzeJednaSpisovna(bool sPristupemFunkce, out GString ixsSpi, out string nazevSpi);
		GString GetNazevBaliku(GString ixsZup);
		/// <summary>
		/// Read-write, so any holder of the interface can change the value others read.
		/// </summary>
		GInt16 TypSpisovny { get; set; }
	}
}
