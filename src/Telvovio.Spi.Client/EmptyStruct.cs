namespace Telvovio.Spi.Client
{
	/// <summary>Prázdná struktura, podle které se určuje assembly a namespace klientské knihovny (viz GThisAssembly).</summary>
	internal struct EmptyStruct
	{
	}
}
