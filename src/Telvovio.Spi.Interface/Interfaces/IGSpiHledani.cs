using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Hledání balíků ve spisovně.</summary>
	public interface IGSpiHledani
	{
		GString HledatBalik(GInt32 porCislo, GInt16 rok, GString ixsSpi);
	}
}
