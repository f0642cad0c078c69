namespace Telvovio.Spi.Resources
{
	/// <summary>Identifikátory textů hlášení v prostředcích klientské knihovny SPI (hodnota = id textu).</summary>
	public enum GErrInfoHlaseni
	{
		/// <summary>
		/// Each member's value must equal the id of the resource text it names.
		/// </summary>
		ERR_23120258 = 23120258,
	}
}
