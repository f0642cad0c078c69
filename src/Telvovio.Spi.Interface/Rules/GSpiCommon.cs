using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Zkratky nad pravidly <see cref="IGSpiCommon"/>.</summary>
	public static class GSpiCommon
	{
		/// <summary>Filtr obsahu balíku: jen entity balíku, nebo (hledatDolu) i obsah vnořených balíků.</summary>
		public static GObsahBalikuRequest GetObsahBalikuFilterRequest(GString ixsZup, bool hledatDolu)
		{
			return IGSpiCommon.GetObsahBalikuFilterRequest(ixsZup, false, hledatDolu, false, false);
		}
	}

	/// <summary>Konstanty modulu Spi.</summary>
	public static class GSpiConstants
	{
		/// <summary>Kódy chyb modulu Spi.</summary>
		public static class ErrSpiMessage
		{
			/// <summary>Sběrný arch: nepodařilo se získat seznam originálních dokumentů a spisů balíku.</summary>
			public const int SpiSpisArchEmptyListOriginalniSpisy = 23900030;
		}
	}
}
