/*
 * Declares preparation and execution of proposals keyed by ixsSka and of delimitation keyed by
 * ixsDelim. It covers filtered lists, adding and removing items, checks, reordering and execution
 * through DTO inputs, and recording NDA batches. Several calls differ by one letter or only by key
 * type, so check which table and key each one uses.
 */
using System.Collections.Generic;
using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Skartační a delimitační návrhy: příprava, akce, kontrola, provedení a dávky NDA.</summary>
	public interface IGSkartNavrhyLists
	{
		/// <summary>
		/// The four bool flags are fixed by position before the params filters, and a mistaken
		/// order still compiles.
		/// </summary>
		GSpitskaDataSet.SeznamDataTable SeznamPripravaSkartNavrhu(TypZobrazeniSeznamuSpi typSeznamu, GString[] ixsUlozMist, TypFormyDokumentu typFormyDok,
			bool fyzicky, bool hybridniFyzicky, bool hybridniElektronicky, bool elektronicky, params GFilter<FilSpitska>[] filters);
		GSpitskaDataSet.SeznamDataTable SeznamPripravaSkartNavrhuEntit(GPripraveSkartRizeniFiltrDto filtrDto);
		GSpitskaDataSet.SeznamDataTable GetAktualSpitskaData(TypSkartacnihoDokladu typ, TypZobrazeniSeznamuSpi typSeznamu, GString[] ixsUlozMist);
		/// <summary>
		/// Differs from GetAktualSpitskaData by one letter. This variant takes a GInt64 ikc and a
		/// pozastavene flag instead of typSeznamu.
		/// </summary>
		GSpitskaDataSet.SeznamDataTable GetAktualSpitskeData(TypSkartacnihoDokladu typ, GInt64 ikc, GString[] ixsUlozMist, bool pozastavene);
		GSpitskaDataSet.SeznamDataTable AddBalikDoSkartNavrhu(GString ixsZup, GSkartRizeniFiltrBaseDto filtr);
		GString Akce(GSkartRizeniAkceInputDto input);
		GSpitixpDataSet.SeznamDataTable GetAktualSpitixpData();
		void AddDoSeznamuProDelimitaci(params GFilter<FilSpitspi>[] filters);
		void AddDoDelimitacnihoNavrhu(GString ixp, GString ixsDelim, bool oznacit);
		/// <summary>
		/// Returns a GString and also sets two out values, ixsSpi and prizSke.
		/// </summary>
		GString GetIxsSka(GString ixs, bool isBalik, out GString ixsSpi, out GInt16 prizSke);
		void VyraditZDelimitacnihoNavrhu(GString[] pids, GString ixsDelim);
		GString PripravDelimitacniNavrh(GString[] pids, GString ixsEsu);
		void ProvestDelimitaci(GString ixsDelim, GString[] pids);
		GSpitskaDataSet.SeznamDataTable SeznamPripravaNavrhuMimoradSkart(params GFilter<FilSpitska>[] filters);
		void AddDoSeznamuProMimoradSkart(GString ixsBaliku, GInt16 rezim);
		void SmazZaznamZeSpitska(GString ixsBaliku);
		/// <summary>
		/// The near-namesake SmazZaznamZeSpitska takes ixsBaliku, while this takes ixp.
		/// </summary>
		void SmazZaznamZeSpitske(GString ixp);
		void Kontrola(GSkartRizeniKontrolaInputDto filtrDto);
		GSpitskaDataSet.SeznamDataTable SkartacniRizeni(GSkartRizeniFiltrDto filtr);
		GSpitixpDataSet.SeznamDataTable DelimitacniProtokol(GString ixsDel, bool oznacit);
		void VyraditZeSkartNavrhu(GVyrazeniZeSkartRizeniInputDto input);
		void Pretridit(GProvedeniSkartRizeniInputBaseDto input);
		/// <summary>
		/// Each GString key maps to one GInt32 position; a Dictionary cannot hold duplicate keys.
		/// </summary>
		void SetPoradoveCislo(Dictionary<GString, GInt32> poradi);
		void Preradit(GString[] pids, GString ixsSka, GString ixsSkaNew, GInt16 rezim, bool prepocet);
		/// <summary>
		/// Shares GProvedeniSkartRizeniInputBaseDto with Pretridit.
		/// </summary>
		void ProvestSkartacniRizeni(GProvedeniSkartRizeniInputBaseDto input);
		GSpitskaDataSet.SeznamDataTable ObsahSpisu(GString ixp);
		/// <summary>
		/// ixsSkaNew is ref, so a changed ixsSka can flow back to the caller.
		/// </summary>
		void VyjmoutNeboPreradit(GString ixp, GString ixsSka, ref GString ixsSkaNew, bool novyBalik, GDateTime datZmena, GInt16 rezim);
		void UpdatePrizSkar(GString ixsSka, SpicskaEnum prizSkar);
		void ZapisInfoODavceZNDA(GSpisskrDto row);
		/// <summary>
		/// The out ixbNda4 has the same name and type as the parameter UlozInfoOPrevzetiNDA
		/// accepts.
		/// </summary>
		bool IsDavkaZNDAVUlozisti(GSpisskrDto row, TypDavkyZNDA typDavky, out GString ixbNda4);
		GOpravaSkartRizeniOutputDto OpravaSkartRizeni(GOpravaSkartRizeniImputDto input);
		void UpdateNazevSkartNavrhu(GString ixsSka, GString nazev);
		/// <summary>
		/// Takes one GSkartRizeniDleNDAStru. IGSpiCommon.GetSeznamProZpracovaniDavky builds lists
		/// of these: one per row when poEntitach is true, otherwise one per distinct trimmed
		/// ixs_zup.
		/// </summary>
		void UlozInfoOPrevzetiNDA(GSkartRizeniDleNDAStru stru, GDateTime datumZmeny, GString ixbNda4);
	}
}
