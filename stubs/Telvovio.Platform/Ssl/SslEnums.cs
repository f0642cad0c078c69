// Stand-in for the module Ssl (file plan, shredding marks), interface side: filter columns.
namespace Telvovio.Ssl.Interface
{
	/// <summary>Sloupce filtru spisových znaků (SSLSSPZ).</summary>
	public enum ColSslsspz
	{
		sl_spl,
		spisznak
	}

	/// <summary>Sloupce filtru typů dokumentů (SSLSTYP).</summary>
	public enum ColSslstyp
	{
		typcis
	}
}
