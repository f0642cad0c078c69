using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Seznam balíků pro přepočet roku skartace.</summary>
	public interface IGPrepocetRokuSkartaceLists
	{
		GSpiszupDataSet.SeznamDataTable SeznamBaliku(params GFilter<FilSpiszup>[] filters);
	}
}
