/*
 * Declares one lookup returning a typed GVypujcniListekDataSet row for an ixsVyl key.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Detail výpůjčního lístku.</summary>
	public interface IGVypujcniListekDet
	{
		GVypujcniListekDataSet.SeznamRow Detail(GString ixsVyl);
	}
}
