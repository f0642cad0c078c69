using System.Collections.Generic;
using System.Xml;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Filtr přípravy skartačního návrhu.</summary>
	public class GPripravaSkartNavrhuFiltrDto : IGDto
	{
		public bool Vlastni { get; set; }
		public GInt16 RokSkartace { get; set; } = GInt16.Null;
	}

	/// <summary>Filtr přípravy skartačního řízení po entitách.</summary>
	public class GPripraveSkartRizeniFiltrDto : GPripravaSkartNavrhuFiltrDto
	{
	}

	/// <summary>Základ filtru skartačního řízení.</summary>
	public class GSkartRizeniFiltrBaseDto : IGDto
	{
		public GString IxsSka { get; set; } = GString.Null;
		public TypSkartacnihoDokladu TypSkartDokladu { get; set; }
		public TypZobrazeniSeznamuSpi TypZobrazeniSeznamu { get; set; }
	}

	/// <summary>Filtr skartačního řízení s formami dokumentů.</summary>
	public class GSkartRizeniFiltrDto : GSkartRizeniFiltrBaseDto
	{
		public bool Fyzicky { get; set; }
		public bool HybridniFyzicky { get; set; }
		public bool HybridniElektronicky { get; set; }
		public bool Elektronicky { get; set; }
	}

	/// <summary>Vstup akce skartačního řízení.</summary>
	public class GSkartRizeniAkceInputDto : GProvedeniSkartRizeniInputBaseDto
	{
		public TypAkceSkartacnihoRizeni TypAkce { get; set; }
	}

	/// <summary>Vstup kontroly skartačního řízení.</summary>
	public class GSkartRizeniKontrolaInputDto : GSkartRizeniFiltrBaseDto
	{
	}

	/// <summary>Vstup vyřazení ze skartačního řízení.</summary>
	public class GVyrazeniZeSkartRizeniInputDto : GProvedeniSkartRizeniInputBaseDto
	{
	}

	/// <summary>Vstup provedení skartačního řízení: návrh a vybrané položky.</summary>
	public class GProvedeniSkartRizeniInputBaseDto : IGDto
	{
		public GString IxsSka { get; set; } = GString.Null;
		public GString[] IDs { get; set; }
	}

	/// <summary>Společné údaje opravy skartačního řízení podle posouzení NDA.</summary>
	public class OpravaSkartRizeniImputBaseDto : IGDto
	{
		public GString ixsSka { get; set; } = GString.Null;
		public GString idSkartRizeniNDA { get; set; } = GString.Null;
		public GString ixpDokPosouzeniNDA { get; set; } = GString.Null;
		public bool ZobrazeniPoEntitach { get; set; }
	}

	/// <summary>Oprava skartačního řízení jednoho balíku nebo dokumentu.</summary>
	public class GOpravaSkartRizeniImputDto : OpravaSkartRizeniImputBaseDto
	{
		public GString ixs { get; set; }
		public bool isBalik { get; set; }
		public GDateTime dat_zmena { get; set; }
		public GString ixbNda { get; set; }
		public SpicposEnum rezim { get; set; }
	}

	/// <summary>Výsledek opravy skartačního řízení.</summary>
	public class GOpravaSkartRizeniOutputDto : IGDto
	{
		public GString info { get; set; } = GString.Null;
	}

	/// <summary>Položka dávky z NDA (skartační rozhodnutí / přejímka).</summary>
	public class GSkartRizeniDleNDAStru
	{
		public GString Ixp { get; set; } = GString.Null;
		public GString IxsBaliku { get; set; } = GString.Null;
		public GDateTime DatZmenaDokSpis { get; set; }
		public GDateTime DatZmenaBaliku { get; set; }
		public GString IdentifikatorDA { get; set; } = GString.Null;
		public GDateTime DatExtArch { get; set; }
		public SpicposEnum TypOperace { get; set; }
		public bool Zpracovano { get; set; }
	}

	/// <summary>Vstup načtení dávky z NDA.</summary>
	public class GNacteniDatNDAImputDto : IGDto
	{
		public List<GSkartRizeniDleNDAStru> data { get; set; } = new List<GSkartRizeniDleNDAStru>();
		public TypDavkyZNDA typDavky { get; set; }
		public string filePath { get; set; } = string.Empty;
		public XmlDocument davkaXml { get; set; }
		public TypZobrazeniSeznamuSpi typSeznamu { get; set; }
		public GString ixsSka { get; set; } = GString.Null;
		public GString ixpDokPosouzeniNDA { get; set; } = GString.Null;
	}

	/// <summary>Informace o dávce z NDA (SPISSKR).</summary>
	public class GSpisskrDto : IGDto
	{
		public GString id_seznamu { get; set; }
		public GString id_archivu { get; set; }
		public GString id_puvodce { get; set; }
		public GString id_skart_riz { get; set; }
		public GString id_prejimky { get; set; }
		public GDateTime dat_vytvoreni { get; set; }
		public GString ixb_nda_4 { get; set; }
	}

	/// <summary>Řádek seznamu skartačního řízení (SPITSKA).</summary>
	public class GSpitskaDto : IGDto
	{
	}

	/// <summary>Filtr přepočtu roku skartace balíků.</summary>
	public class GPropocetRokuSkartaceFilterDto : IGDto
	{
		public bool IBalikyVeSkartNavrzich { get; set; }
	}
}
