// Stand-in for the neighbouring module Wfl (interface side): DTOs and structures.
using Telvovio.General;

namespace Telvovio.Wfl.Interface
{
	/// <summary>Interval dat od - do.</summary>
	public class WflDateIntervalDto : IGDto
	{
		public GDateTime start { get; set; } = GDateTime.Null;
		public GDateTime end { get; set; } = GDateTime.Null;
	}

	/// <summary>Odkaz na spisový uzel a funkci.</summary>
	public class GSuFunRefDto : IGDto
	{
		public GString ixs_su { get; set; } = GString.Null;
		public GString ixs_fun { get; set; } = GString.Null;
	}

	/// <summary>Údaje profilu (spisový plán, znak, skartační režim) rozhodné pro vložení do balíku.</summary>
	public class GSslProfilStruktura : IGDto
	{
		public GString SpPlan { get; set; } = GString.Null;
		public GString SpZnak { get; set; } = GString.Null;
		public GString SkartZnak { get; set; } = GString.Null;
		public GInt16 SkartLhuta { get; set; } = GInt16.Null;
		public GInt16 RokSkartace { get; set; } = GInt16.Null;
		public bool BezSpousteciUdalosti { get; set; }
	}

	/// <summary>Položka kontroly metadat.</summary>
	public class GKontrolaMetadatListDto : IGDto
	{
		public GString ixs_zup { get; set; } = GString.Null;
	}

	/// <summary>Základ odpovědi aplikační logiky.</summary>
	public class GResponseBaseDto : IGDto
	{
	}

	/// <summary>Výsledek kontroly AIP balíčku (1 = v pořádku, 0 = chyba, -1 = neexistuje).</summary>
	public class GVerifAipResult : IGDto
	{
		public short KontrolaExistence { get; set; }
		public string KontrolaExistenceErrText { get; set; } = string.Empty;
		public short KontrolaHash { get; set; }
		public string KontrolaHashErrText { get; set; } = string.Empty;
		public short KontrolaPodpisu { get; set; }
		public string KontrolaPodpisuErrText { get; set; } = string.Empty;
		public short KontrolaZrcadleni { get; set; }
		public string KontrolaZrcadleniErrText { get; set; } = string.Empty;
	}

	/// <summary>Požadavek na akci s entitou (dokument, spis) v balíku.</summary>
	public class GAkceEntityVBalikuReguestDto : IGDto
	{
		public GString ixs_zup { get; set; } = GString.Null;
		public GString ixp { get; set; } = GString.Null;
		public GString ixs_spi { get; set; } = GString.Null;
	}

	/// <summary>Přihlášený uživatel: jeho útvar (su), funkce a organizace (isu).</summary>
	public class GLoginInfoDto : IGDto
	{
		public GString ixs_su { get; set; } = GString.Null;
		public GString ixs_fun { get; set; } = GString.Null;
		public GString ixs_isu { get; set; } = GString.Null;
	}

	/// <summary>Údaje dokumentu nebo spisu (wflspid) pro detail.</summary>
	public class GWflspidDto : IGDto
	{
		public GString ixp { get; set; } = GString.Null;
		public GInt16 priz_spis { get; set; } = GInt16.Null;
		public GInt16 typ_spis { get; set; } = GInt16.Null;
		public GInt16 s_fyz { get; set; } = GInt16.Null;
		public GInt16 s_ele { get; set; } = GInt16.Null;
		public GInt16 stav_pis { get; set; } = GInt16.Null;
		public GInt16 priz_cj { get; set; } = GInt16.Null;
		public GString ixp_spis { get; set; } = GString.Null;
		public GString ixs_zup { get; set; } = GString.Null;
		public GString ixs_su_akt { get; set; } = GString.Null;
		public GString ixs_fun_akt { get; set; } = GString.Null;
		public GString ixp_vyriz { get; set; } = GString.Null;
	}
}
