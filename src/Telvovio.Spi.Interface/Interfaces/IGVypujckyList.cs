/*
 * Declares a single list call taking a GServiceListRequest over FilSpisvyl and returning
 * GVypujckyDto items.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Služba seznamu výpůjček.</summary>
	public interface IGVypujckyList
	{
		GServiceListResponse<GVypujckyDto> List(GServiceListRequest<FilSpisvyl> request);
	}
}
