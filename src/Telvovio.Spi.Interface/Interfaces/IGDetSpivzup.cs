/*
 * Reads the detail of one spisovna item by ixp, either spread over ref arguments or as a typed
 * data table.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Detail položky balíku (zápisu dokumentu či spisu ve spisovně).</summary>
	public interface IGDetSpivzup
	{
		/// <summary>
		/// All 29 values come back through ref, so callers must pass assigned variables. stavSul,
		/// prizVyp and prizSkn hold the SpicsulEnum, SpicvypEnum and SpicsknEnum codes.
		/// </summary>
		void ReadSpivzupDetail(GString ixp, ref GString ixsZup, ref GInt16 prizZup, ref GInt16 prizSpis, ref GString ixpSpis, ref GInt16 stavSul,
			ref GInt16 prizVyp, ref GInt16 prizSkn, ref GString spisPl, ref GString spisZnak, ref GString skarZnak, ref GInt16 skarLhuta,
			ref GString nazev, ref GString aktZnacka, ref GString ixsSuOd, ref GString ixsZmpOd, ref GString nazevSuOd, ref GString nazevFunOd,
			ref GString nazevRefOd, ref GString ixsSpi, ref GString ixsFun, ref GDateTime datVyriz, ref GDateTime datPod, ref GDateTime datSkartace,
			ref GDateTime datPrijSpi, ref GDateTime datZmena, ref GString zmenuProv, ref GString pozSkar, ref GDateTime datUzav, ref GInt16 statusPis);
		GSpivzupDataSet.SeznamDataTable GetDetailSpivzup(GString ixp);
	}
}
