/*
 * Transfer objects for baliky and their contents, neevid and inactive documents, spisovny and SIP
 * generation. Most implement IGDto and hold G types such as GString and GInt16. Some types start
 * their members at GString.Null, GInt16.Null or GDateTime.Null, while others have no initializers.
 * GGetObsahBalikuFilterUdaje, GObsahBalikuResponse and GDokSpisKeSmazaniDto add no members and
 * give an existing shape a second name.
 */
using System.Collections.Generic;
using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Položka obsahu balíku (dokument nebo spis).</summary>
	public class GObsahBalikuDto : IGDto
	{
		public GString ixp { get; set; }
		public GDateTime dat_zmena { get; set; }
		public GInt16 stav_sul { get; set; }
		public GInt16 priz_neevid { get; set; }
		public GString id_ext_arch { get; set; }
	}

	/// <summary>Dotaz na obsah balíku.</summary>
	public class GObsahBalikuRequest : IGDto
	{
		/// <summary>
		/// IxsZup starts as GString.Null, and the four switches that follow start as false, so a
		/// bare request turns none of them on.
		/// </summary>
		public GString IxsZup { get; set; } = GString.Null;
		public bool PouzeDokSpis { get; set; }
		public bool HledatDolu { get; set; }
		public bool VInternichNaslednicich { get; set; }
		public bool VcetneStornovanych { get; set; }
	}

	/// <summary>Údaje filtru obsahu balíku (dotaz s rozšířenými volbami hledání).</summary>
	public class GGetObsahBalikuFilterUdaje : GObsahBalikuRequest
	{
	}

	/// <summary>Seznam položek obsahu balíku.</summary>
	public class GObsahBalikuListResponseDto : IGDto
	{
		/// <summary>
		/// Starts as an empty list, so a new response, including a GObsahBalikuResponse, already
		/// has a Data list before anything is added.
		/// </summary>
		public List<GObsahBalikuDto> Data { get; set; } = new List<GObsahBalikuDto>();
	}

	/// <summary>Odpověď na dotaz na obsah balíku.</summary>
	public class GObsahBalikuResponse : GObsahBalikuListResponseDto
	{
	}

	/// <summary>Řádek výsledku hledání balíků.</summary>
	public class GSeznamBalikuDto : IGDto
	{
		public GString ixs_zup { get; set; }
	}

	/// <summary>Pole hledání balíků předvyplňovaná z profilu dokumentu.</summary>
	public class GHledaniBalikuPoleDto : IGDto
	{
		/// <summary>
		/// GHledaniBalikuDto derives from this type and adds the rest of the search fields.
		/// </summary>
		public GString spis_pl { get; set; }
		public GString spis_znak { get; set; }
		public GString skar_znak { get; set; }
		public GInt16 skar_lhuta { get; set; }
		public GInt16 rok_skartace { get; set; }
		public GString ixs_su_akt { get; set; }
		public GString ixs_fun_akt { get; set; }
	}

	/// <summary>Model hledání balíků.</summary>
	public class GHledaniBalikuDto : GHledaniBalikuPoleDto
	{
		/// <summary>
		/// These are plain bool switches that stay false unless set; the remaining members are G
		/// types or WflDateIntervalDto.
		/// </summary>
		public bool Zrusene { get; set; }
		public bool CaseSensitive { get; set; }
		public bool HledatIVeVnorenychULM { get; set; }
		public TypOblastHledani oblastHledani { get; set; }
		public GString ixs_zup { get; set; }
		public GString nazev { get; set; }
		public GString popis { get; set; }
		public GString poznamka { get; set; }
		public GString umisteni { get; set; }
		public GString police { get; set; }
		public GString paprsek { get; set; }
		public GString ixs_ulm { get; set; }
		public GString budova_kod { get; set; }
		public GString segment_kod { get; set; }
		public GString mistnost_kod { get; set; }
		public GString vecVlozenehoDokumentu { get; set; }
		public GString vecPodrobneVlozenehoDokumentu { get; set; }
		/// <summary>
		/// id_ext_spi and ixb_aip are also GSpiszupDataSet columns.
		/// </summary>
		public GString id_ext_spi { get; set; }
		public GString ixb_aip { get; set; }
		public GString ixs_spi_akt { get; set; }
		public GString ixs_fun_od { get; set; }
		public GString ixs_su_od { get; set; }
		public GString ixs_zmp_od { get; set; }
		public GInt16 kod_tyz { get; set; }
		public GInt16 priz_skn { get; set; }
		public GInt16 priz_vyp { get; set; }
		public GInt16 stav_sul { get; set; }
		public GInt16 rok_predani_spra { get; set; }
		/// <summary>
		/// Both dates are WflDateIntervalDto values from Telvovio.Wfl.Interface rather than single
		/// GDateTime values.
		/// </summary>
		public WflDateIntervalDto dat_prij_spi { get; set; }
		public WflDateIntervalDto dat_zmena { get; set; }
	}

	/// <summary>Neevidovaný dokument nebo spis.</summary>
	public class GNeevidDokSpisDto : IGDto
	{
		/// <summary>
		/// Every member starts at GString.Null or GInt16.Null, so an instance built without values
		/// carries G nulls instead of null references.
		/// </summary>
		public GString ixp { get; set; } = GString.Null;
		public GString vec { get; set; } = GString.Null;
		public GString ixs_su { get; set; } = GString.Null;
		public GString spis_pl { get; set; } = GString.Null;
		public GString spis_znak { get; set; } = GString.Null;
		public GString skar_znak { get; set; } = GString.Null;
		public GInt16 skar_lhuta { get; set; } = GInt16.Null;
		public GInt16 stav_sul { get; set; } = GInt16.Null;
		public GString ixb_el_prilohy { get; set; } = GString.Null;
		public GString ixs_zup { get; set; } = GString.Null;
		public GString ixs_fun { get; set; } = GString.Null;
		/// <summary>
		/// priz_spis, priz_neevid and priz_vyp are the same flags that Seed writes on documents.
		/// Seed's neevid document has priz_neevid 1, and the others have 0.
		/// </summary>
		public GInt16 priz_spis { get; set; } = GInt16.Null;
		public GInt16 priz_neevid { get; set; } = GInt16.Null;
		public GInt16 priz_vyp { get; set; } = GInt16.Null;
	}

	/// <summary>Dokument nebo spis ke smazání (z řádku seznamu neaktivních).</summary>
	public class GDokSpisKeSmazaniDto : GNeaktivDokSpisDto
	{
	}

	/// <summary>Neaktivní dokument nebo spis k opětovnému smazání.</summary>
	public class GNeaktivDokSpisDto : IGDto
	{
		/// <summary>
		/// Holds the same seven members and types as GNeaktivniDokSpisDataSet rows.
		/// GDokSpisKeSmazaniDto above derives from this type without adding any.
		/// </summary>
		public GString ixp { get; set; }
		public GDateTime dat_zmena { get; set; }
		public GInt16 typ_duv_del { get; set; }
		public GInt16 status_pis { get; set; }
		public GInt16 priz_neevid { get; set; }
		public GInt16 priz_spis { get; set; }
		public GString ixs_spi { get; set; }
	}

	/// <summary>Parametry databáze pro opětovné mazání v neaktivních tabulkách.</summary>
	public class GDbParamsZnovuSmazani
	{
		/// <summary>
		/// Not an IGDto. Every member is a GString, and all but spi_del_trans_l start with
		/// gin_del_.
		/// </summary>
		public GString spi_del_trans_l { get; set; }
		public GString gin_del_wflsepx { get; set; }
		public GString gin_del_wfldprj { get; set; }
		public GString gin_del_wflspio { get; set; }
		public GString gin_del_wflvpis { get; set; }
		public GString gin_del_wflvspe { get; set; }
		public GString gin_del_sslspid { get; set; }
		public GString gin_del_ginsvla { get; set; }
		public GString gin_del_dalsi { get; set; }
		public GString gin_del_agendpr { get; set; }
	}

	/// <summary>Soubor k fyzickému smazání (SPITDEL).</summary>
	public class GDeleteFileDto : IGDto
	{
		/// <summary>
		/// Pairs a file's ixs_ulo, as found in GElSouboryDokSpisDataSet rows, with a chyba text.
		/// </summary>
		public GString ixs_ulo { get; set; }
		public GString chyba { get; set; }
	}

	/// <summary>Písemnost s datem změny.</summary>
	public class GIxpDatZmena
	{
		/// <summary>
		/// Not an IGDto, and holds only Ixp.
		/// </summary>
		public GString Ixp { get; set; }
	}

	/// <summary>Změna spisového znaku.</summary>
	public class ZmenaSpisZnakuStru
	{
		/// <summary>
		/// Both parts start as GString.Null, so a change built without values carries G nulls.
		/// </summary>
		public GString SpPlan { get; set; } = GString.Null;
		public GString SpZnak { get; set; } = GString.Null;
	}

	/// <summary>Spisovna (SPISSPI).</summary>
	public class GSpisspiDto : IGDto
	{
		public GString ixs_spi { get; set; }
		public GString nazev { get; set; }
		public GString zkratka { get; set; }
		/// <summary>
		/// typ_spi holds a code from the spictsp list, which Seed fills with 1 and 2. Program
		/// prints typ_spi_txt next to nazev, zkratka and ixs_spi.
		/// </summary>
		public GInt16 typ_spi { get; set; }
		public GString typ_spi_txt { get; set; }
	}

	/// <summary>Řádek univerzálního seznamu entit digitální spisovny.</summary>
	public class GSpiUniversalListDto : IGDto
	{
		public GString ixp { get; set; }
		public GString ixb_sip { get; set; }
		public GString id_ext_spi { get; set; }
	}

	/// <summary>Výsledek generování jednoho SIP balíčku.</summary>
	public class GSipGenerationInfo
	{
		public GString Ixp { get; set; }
		/// <summary>
		/// Filename starts as an empty string, while Error and Roots start as null. Ixp is a
		/// GString, and Roots is a list of GString.
		/// </summary>
		public string Filename { get; set; } = string.Empty;
		public string Error { get; set; }
		public List<GString> Roots { get; set; }
	}

	/// <summary>Požadavek na generování SIP.</summary>
	public class GGenerovaniSIPReguestDto : IGDto
	{
		public GString ixp { get; set; } = GString.Null;
	}

	/// <summary>Odpověď na generování SIP.</summary>
	public class GGenerovaniSIPResponseDto : GResponseBaseDto
	{
		/// <summary>
		/// Derives from GResponseBaseDto, and nazev is a plain string with no initializer.
		/// </summary>
		public string nazev { get; set; }
	}

	/// <summary>Požadavek na mazání metadat.</summary>
	public class GMazaniMetadatReguestDto : IGDto
	{
		/// <summary>
		/// Both keys start at G nulls, GString.Null and GDateTime.Null. The ixp and dat_zmena pair
		/// also appears on GNeaktivniDokSpisDataSet rows.
		/// </summary>
		public GString ixp { get; set; } = GString.Null;
		public GDateTime dat_zmena { get; set; } = GDateTime.Null;
	}
}
