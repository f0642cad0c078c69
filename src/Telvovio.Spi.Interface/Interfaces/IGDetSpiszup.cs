namespace Telvovio.Spi.Interface
{
	/// <summary>Aplikační rozhraní detailu zápisu svazku (balíku); detail se čte přes <see cref="IGDetailBaliku.Detail"/>.</summary>
	public interface IGDetSpiszup
	{
	}
}
