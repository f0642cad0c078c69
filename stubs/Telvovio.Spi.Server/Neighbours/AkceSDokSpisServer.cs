// Stand-in for the Wfl module's server: actions with documents and files (IGAkceSDokSpis) - taking one out of its package.
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Akce s dokumenty a spisy.</summary>
	public class GAkceSDokSpisServer : GServerObject, IGAkceSDokSpis
	{
		public GAkceSDokSpisServer(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Vyjme dokument nebo spis z balíku požadavku (přečísluje zbytek obsahu, přepočte balík, zapíše historii).</summary>
		public void VyjmutiPisemnostiZBaliku(GAkceEntityVBalikuReguestDto request)
		{
			new GDetailBalikuServer(UserProcess).Vyjmout(request.ixs_zup, request.ixp);
		}
	}
}
