/*
 * Declares the spisovna operations an implementation must provide: loans and losses, package
 * assignment and hand-over, storage changes, shredding-sign and year recalculation, deletion of
 * metadata and files, and SIP generation. Most calls take GString keys and return nothing. Results
 * come back through out parameters, bool results paired with out error text, or service response
 * DTOs. Many changing calls also carry a datZmena value.
 */
using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Akce ve spisovně: výpůjčky, předání, uložení, skartace, mazání metadat a souborů, SIP.</summary>
	public interface IGAkceVeSpisovne
	{
		void PromazSpitkon();
		GString VypujcitZeSpisovny(GVypujceniDto row);
		GString PodatZadostOVypujceniZeSpisovny(GEntitaKVypujceniInfoDto model);
		bool JeEntitaVhodnaKNacteniDatZNDA(GString ixp);
		void ZnovuSmazatEntity(GNeaktivDokSpisDto dto, GDbParamsZnovuSmazani parametry);
		void PridelitBalikSpisovne(GString ixsBaliku, GString ixsSpiDo, GDateTime datZmena);
		void ZrusitPrideleniBalikuSpisovne(GString ixsBaliku, GDateTime datZmena);
		void KontrolaPredPredanim(GString ixsBaliku, GString ixsSUOd, GString ixsFunOd);
		void ZmenaUloznehoMista(GString ixsBaliku, GUlozeniDto umisteni, GDateTime datZmena);
		void VyjmutiZUloznehoMista(GString ixsBaliku, GDateTime datZmena);
		void VratitZtracenyZeSpisovny(GString ixs, GInt16 rezim, GDateTime datZmena);
		void ZtratitZeSpisovny(GString ixs, GInt16 rezim, GDateTime datZmena);
		/// <summary>
		/// typAkce is either Vratit or Ztratit, the only two values of TypAkceSVypujckami.
		/// </summary>
		void AkceSVypujckou(GString ixsVyp, TypAkceSVypujckami typAkce, GString duvod);
		void ZmenitSkartacniZnak(GString ixsZup, GString skartZnak, GDateTime datZmena);
		void PremistitDokSpis(GString ixp, GString ixsZupOld, GString ixsZupNew);
		void InsertSsltprd(GString[] pids);
		void InsertSpitspi(GString[] pids);
		/// <summary>
		/// Returns three recalculated values through out parameters; PrepoctiRokSkartace below
		/// gives the same two years without rozsahNew.
		/// </summary>
		void PrepoctiVse(GString ixsZup, GString ixsSUVlastnika, out int rokSkartaceNew, out int rokPredaniSpraNew, out string rozsahNew);
		void PrepoctiRokSkartace(GString ixsZup, GString ixsSUVlastnika, out int rokSkartaceNew, out int rokPredaniSpraNew);
		GString GetIxsIsu(GString ixsSpi);
		/// <summary>
		/// filters is a params array, so callers may pass none.
		/// </summary>
		GElSouboryDokSpisDataSet.SeznamDataTable SeznamEleSouboruDokSpis(GSbernyArchBalikDokSpisDataSet.SeznamDataTable pids, params GFilter<FilElSoubory>[] filters);
		void VymazatTempTabulky();
		/// <summary>
		/// Both report and error are out parameters, so the method must assign them on every normal
		/// return.
		/// </summary>
		void SmazFilesDleSpitdel(out string report, out string error);
		/// <summary>
		/// The request filters by FilSpitdel, whose members are ixs_ulo (0) and priz_del (1).
		/// </summary>
		GServiceListResponse<GDeleteFileDto> GetSpitdelData(GServiceListRequest<FilSpitdel> request);
		GServiceListResponse<GDeleteFileDto> GetDataKeSmazani();
		GServiceListResponse<GDeleteFileDto> GetDataAktualneKeSmazani();
		GServiceListResponse<GDeleteFileDto> GetDataDriveNesmazana();
		GSpitdelDataSet.SeznamDataTable GetDeletedFiles(params GFilter<FilWflsulo>[] filters);
		/// <summary>
		/// priznak takes a SpicdeuEnum code: 1 Smazano, 2 KeSmazani or 3 ChybaMazani.
		/// </summary>
		void UpdatePrizDelVeSpitdel(GString ixsUlo, SpicdeuEnum priznak);
		GSpitdelDataSet.SeznamDataTable GetFilesToDelete(params GFilter<FilSpitdel>[] filters);
		void SmazFileFyzicky(GDeleteFileDto row);
		void OznacSouborJakoSmazany(GString ixsUlo);
		void ZapisDuvodChybyMazani(GString ixsUlo, string error);
		GResultInfo MazaniMetadatDleTempTabulky(GString[] pids, TypOperaceMazaniMetadat typ);
		void SmazDataElPodani(GString ixbElPodani, GDateTime datZmena);
		/// <summary>
		/// Gives its outcome both as the bool result and as errText, which the caller receives
		/// through an out variable.
		/// </summary>
		bool KontrolaPredSmazanimMetadat(GString ixp, WflctddEnum typSmazani, out string errText);
		void KontrolaArchivacePredMazanim(GString ixp);
		bool MazaniMetadat(GString ixp, GDateTime datZmena, WflctddEnum typSmazani, TypOperaceMazaniMetadat typOperace, out string errText);
		GGenerovaniSIPResponseDto GenerovatSIP(GGenerovaniSIPReguestDto request);
		GResponseBaseDto MazatMetadata(GMazaniMetadatReguestDto request);
		GResultDto KontrolaGenerovaniSIP();
		GResultDto KontrolaStavuGenerovaniSIP(GString ixp);
		bool GenerovatSIPDleStavuGenerovani(GString ixp);
		void ResetVysledkyAkceMazani();
		void SetZnackuBaliku(GInt16 rezim);
		void DoplnRokSpousteciUdalosti(GString ixs, TypRezimuPraceSeznamu typRezimu, GInt16 rokSpUdal, GDateTime datZmena);
		void OdstranSpousteciUdalosti(GString ixsZup, GDateTime datZmena);
		void KontrolaVazbyNaSpisovnu();
		void KontrolaVazbyFunkcedNaOrj();
		void UpdatePoznamkyKeSkartRizeni(GString ixs, TypRezimuPraceSeznamu typEntity, GString poznamka);
		void OdebratVlastnika(GString ixp, GDateTime datZmena);
	}
}
