using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Konflikty při ruční kontrole (SPISKAB).</summary>
	public interface IGSpiskab
	{
		GSpiskabDataSet.GSpiskabDataTable SeznamKonfliktu(params GFilter<GFilterSpiskab>[] filters);
	}
}
