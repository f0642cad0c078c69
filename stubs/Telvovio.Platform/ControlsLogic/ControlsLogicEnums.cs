// Stand-in for the module ControlsLogic, interface side: modes of a detail screen.
namespace Telvovio.ControlsLogic.Interface
{
	/// <summary>Zda lze detail přepnout do editačního režimu.</summary>
	public enum LzeEditacniRezimEnum
	{
		Nemuze,
		Lze
	}

	/// <summary>Způsob zobrazení detailu.</summary>
	public enum TypZobrazeniDetailuObecneho
	{
		Detail,
		Cteni,
		Editace
	}
}
