using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Společné údaje filtrů převzetí do spisovny.</summary>
	public class GPrevzetiDoSpisovnyBaseDto : IGDto
	{
		public GString IxsUmisteni { get; set; } = GString.Null;
		public GString IxsSuPredavajici { get; set; } = GString.Null;
		public GString IxsFunPredavajici { get; set; } = GString.Null;
		public TypPrevzetiDoSpisovny TypPrevzeti { get; set; }
	}

	/// <summary>Filtr kontroly před převzetím do spisovny.</summary>
	public class GKontrolaPredPrevzetimFilterDto : GPrevzetiDoSpisovnyBaseDto
	{
	}

	/// <summary>Filtr předání do správního archivu.</summary>
	public class GProSpravniArchivFilterDto : IGDto
	{
		public bool Vlastni { get; set; }
		public GInt16 RokPredani { get; set; } = GInt16.Null;
	}

	/// <summary>Filtr spisovny a funkce ve spisovně.</summary>
	public class GSpisovnaFilterDto : IGDto
	{
		public GString IxsSpi { get; set; } = GString.Null;
		public GString IxsFunSpi { get; set; } = GString.Null;
	}

	/// <summary>Filtr přehledů spisovny.</summary>
	public class GSpiPrehledFilterDto : IGDto
	{
		public bool Vlastni { get; set; }
	}
}
