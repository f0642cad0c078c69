using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Služba spisoven: spisovny přístupné přihlášenému uživateli.</summary>
	public interface IGSpisovna
	{
		GServiceListResponse<GSpisspiDto> GetAktualniSpisovny(GServiceListRequest<FilterSpisspi> request);
	}
}
