using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Výpůjčka ze spisovny.</summary>
	public class GVypujceniDto : IGDto
	{
		public GString ixs_obj { get; set; } = GString.Null;
		public GInt16 rezim { get; set; } = GInt16.Null;
	}

	/// <summary>Výpůjční lístek.</summary>
	public class GVypujckyDto : IGDto
	{
		public GString ixs_vyl { get; set; }
	}

	/// <summary>Stav entity pro posouzení výpůjčky.</summary>
	public class GEntitaKVypujceniInfoDto : IGDto
	{
		public GInt16 stav_sul { get; set; } = GInt16.Null;
		public GInt16 priz_vyp { get; set; } = GInt16.Null;
	}

	/// <summary>Informační souhrn modulu SPI.</summary>
	public class GSpiSouhrnInfoDto : IGDto
	{
		public GLoginInfoDto LoginInfoDto { get; set; }
		public int PocetPoTerminu { get; set; }
		public int PocetDnes { get; set; }
		public int PocetDoTriDnu { get; set; }
	}
}
