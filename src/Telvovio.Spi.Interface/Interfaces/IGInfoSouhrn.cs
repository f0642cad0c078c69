/*
 * Declares two summary queries: one fills a caller-supplied GSpiSouhrnInfoDto passed by ref, the
 * other returns three counts through out ints.
 */
namespace Telvovio.Spi.Interface
{
	/// <summary>Informační souhrn modulu SPI.</summary>
	public interface IGInfoSouhrn
	{
		void SetPoctySouhrnu(ref GSpiSouhrnInfoDto souhrn);
		void GetPocetVypujcekKVraceni(out int pocetPoTerminu, out int pocetDnes, out int pocetDoTriDnu);
	}
}
