/*
 * Declares the operations on one package record identified by ixsZup. They cover turning status
 * codes into text, checks and counts before content is added, and creating, correcting,
 * cancelling, reassigning and relocating the package. They also cover inserting documents singly
 * or in bulk, assignment, reading the detail row and writing history. Many mutating calls also
 * take ixsSpi and a GDateTime stamp, and several return results through ref or out parameters, so
 * callers must pass variables.
 */
using System.Collections.Generic;
using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Detail balíku: založení, oprava, změny, vkládání obsahu, přidělení spisovně a historie.</summary>
	public interface IGDetailBaliku
	{
		/// <summary>
		/// There is no return value; the three texts come back only through the ref GString
		/// arguments, which C# requires to be assigned before the call.
		/// </summary>
		void StavyNaText(GInt16 stavSul, GInt16 prizVyp, GInt16 prizSkn, ref GString stavSulTxt, ref GString prizVypTxt, ref GString prizSknTxt);
		/// <summary>
		/// C# requires the out spisovyZnakStruktura to be assigned even when false is returned.
		/// IGSpiCommon.GetGSslProfilStrukturaDtoByRow builds GSslProfilStruktura values from data
		/// rows.
		/// </summary>
		bool JeMozneVlozitDoJednohoBaliku(GSslProfilStruktura[] data, out GSslProfilStruktura spisovyZnakStruktura, bool ifRokSkartace);
		bool JeStornovanyVPriprave(GString ixsZup);
		GInt16 ExistujeCisloBaliku(GString ixsZup, GString ixsSpi);
		GString NactiZnackuZup(GString ixsZup, GString ixsSpi);
		void NactiNazevZkratkuSpisovny(GString ixsSpi, out GString nazevSpi, out GString zkratkaSpi);
		/// <summary>
		/// The bool reports the outcome, while both years travel through ref GInt16 arguments. Pass
		/// initialised variables whose contents the call may overwrite.
		/// </summary>
		bool RokSkartaceASpraBaliku(GString ixsZup, GDateTime datVzniku, GInt16 skarLhuta, GInt16 skarLhutaSpra, ref GInt16 rokSkartace, ref GInt16 rokPrevoduDoSpra);
		int PocetDokSpisVBaliku(GString ixsZup, TypObsahuBaliku typObsahuBaliku);
		bool JePovolenyPocetDokSpisVBaliku(GString ixsZup);
		void KontrolaPoctuEntitVBaliku(GString ixsZup, GString[] ixsVkladanych);
		void UlozPoradiObsahuBaliku(GString ixsZup, List<GString> ixps);
		/// <summary>
		/// This is a long positional list of many adjacent GString, GDecimal and GInt16 parameters.
		/// Swapping two neighbours still compiles, so named arguments at call sites are the only
		/// guard against misordering.
		/// </summary>
		GString ZalozeniNovehoBaliku(GString ixsZup, GString ixsSpi, GString ixsFun, GString nazev, GString popis, GString poznamka, GString umisteni, GString police, GString paprsek,
			GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GString ixsUlm, GString spisPl, GString spisZnak, GInt16 rokSkartace, GInt16 rokPredaniSpra, GInt16 prizRokSkPre,
			GInt16 typBal, GInt32 pocetPis, GInt32 pocetJed, GInt32 pocetListu, GDateTime datVzniku, GInt16 rokOd, GInt16 rokDo, GInt16 prizRokPrep, GInt32 pocKrabic, GString ixsSuOd, GString ixsFunOd,
			GInt32 pocPisFyz, GInt32 pocJedFyz, GInt16 prizPocPrep, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv, GInt16 rezim);
		/// <summary>
		/// Follows the ZalozeniNovehoBaliku order but drops pocetPis, pocetJed, pocetListu,
		/// datVzniku, pocPisFyz and pocJedFyz, and adds datZmena, zmena and prizEditVnor. Argument
		/// lists therefore cannot be copied between the two calls unchanged.
		/// </summary>
		void OpravaBaliku(GString ixsZup, GString ixsSpi, GString ixsFun, GString nazev, GString popis, GString poznamka, GString umisteni, GString police, GString paprsek,
			GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GString ixsUlm, GString spisPl, GString spisZnak, GInt16 rokSkartace, GInt16 rokPredaniSpra, GInt16 prizRokSkPre,
			GInt16 typBal, GInt16 rokOd, GInt16 rokDo, GInt16 prizRokPrep, GInt32 pocKrabic, GDateTime datZmena, GString ixsSuOd, GString ixsFunOd,
			GInt16 prizPocPrep, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv, GInt16 zmena, GInt16 rezim, GInt16 prizEditVnor);
		void StornovaniBaliku(GString ixsZup, GString ixsSpi, GDateTime datZmena, GInt16 konVolUlm);
		void ZmenaVlastnikaBaliku(GString ixsZup, GString ixsSpi, GString ixsFun, GDateTime datZmena);
		void VlozeniPisemnostiDoBaliku(GString ixsZup, GString ixp, GString ixsSpi, bool sKontrolou);
		void ZmenaSpisovehoZnakuBaliku(GString ixsZup, GString ixsSpi, GString spisPl, GString spisZnak,
			GInt16 rokSkartace, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv, GInt16 prizEditVnor, GDateTime datZmena);
		/// <summary>
		/// konVolUlm appears only here and on StornovaniBaliku.
		/// </summary>
		void ZmenaUloznehoMistaBaliku(GString ixsZup, GString ixsSpi, GString ixsUlm, GString umisteni, GString police, GString paprsek,
			GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GDateTime datZmena, GInt16 konVolUlm);
		GString GenerateIxsZup();
		/// <summary>
		/// The bulk variants return IGGroupResult, unlike the void single-item
		/// VlozeniPisemnostiDoBaliku. The removal variant takes only ixps, with no package or
		/// ixsSpi argument.
		/// </summary>
		IGGroupResult HromadneVlozeniPisemnostiDoBaliku(GString[] ixps, GString ixsZup, bool iParove, GString ixsSpi);
		IGGroupResult HromadneVyjmoutPisemnostiZBaliku(GString[] ixps);
		void PrideleniBalikuVPriprave(GString ixsZup, GString ixsSpiDo, GDateTime datZmena, GInt16 rezim, GInt16 pridel);
		GSpiszupDataSet.SeznamRow Detail(GString ixsZup);
		void ZapisDoHistorieBaliku(GString ixsZup, SpictyaEnum typ, string text);
		/// <summary>
		/// Results come back only through out dotaz and out prevzit.
		/// </summary>
		void KontrolaMoznostiVlozeni(GString ixsZup, GString ixp, out string dotaz, out bool prevzit);
	}
}
