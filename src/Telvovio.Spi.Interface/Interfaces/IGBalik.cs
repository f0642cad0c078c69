using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Služba balíku: obsah balíku a obsah typového spisu.</summary>
	public interface IGBalik
	{
		GObsahBalikuResponse ListObsahBaliku(GObsahBalikuRequest request);
		GObsahBalikuResponse ObsahTypovehoSpisu(GServiceListRequest<GDokSpisFilter> request);
	}
}
