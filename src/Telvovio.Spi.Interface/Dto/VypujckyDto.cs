using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Výpůjčka ze spisovny.</summary>
	public class GVypujceniDto : IGDto
	{
		public GString ixs_obj { get; set; } = GString.Null;
		public GInt16 rezim { get; set; } = GInt16.Null;
		/// <summary>Vypůjčitel: útvar a funkce, nebo externí subjekt; termín vrácení a účel.</summary>
		public GString ixs_su { get; set; } = GString.Null;
		public GString ixs_fun { get; set; } = GString.Null;
		public GString ixs_esu { get; set; } = GString.Null;
		/// <summary>Licence a pořadí externího subjektu.</summary>
		public GString licence { get; set; } = GString.Null;
		public GInt32 poradi_v { get; set; } = GInt32.Null;
		public GDateTime dat_vrac { get; set; } = GDateTime.Null;
		public GString duvod { get; set; } = GString.Null;
	}

	/// <summary>Výpůjční lístek.</summary>
	public class GVypujckyDto : IGDto
	{
		public GString ixs_vyl { get; set; }
	}

	/// <summary>Stav entity pro posouzení výpůjčky.</summary>
	public class GEntitaKVypujceniInfoDto : IGDto
	{
		public GString ixs_obj { get; set; } = GString.Null;
		public GString ixs_fun { get; set; } = GString.Null;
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
