/*
 * Declares browsing and maintenance of storage places. The lists narrow level by level, each
 * taking the codes above it: budovaKod, then segmentKod, then mistnostKod. Details, activity
 * changes, create and update through DTOs, key generation and GetIco by budovaKod follow.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Uložná místa spisovny: budovy, segmenty, místnosti, umístění a jejich správa.</summary>
	public interface IGUloznaMista
	{
		GUloznaMistaDataSet.SeznamBudovDataTable SeznamBudov(bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista);
		GUloznaMistaDataSet.SeznamSegmentuDataTable SeznamSegmentu(GString budovaKod, bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista);
		GUloznaMistaDataSet.SeznamMistnostiDataTable SeznamMistnosti(GString budovaKod, GString segmentKod, bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista);
		/// <summary>
		/// Unlike the three lists above, this has no pouzeSUloznymMistem flag.
		/// </summary>
		GUloznaMistaDataSet.SeznamUmisteniDataTable SeznamUmisteni(GString budovaKod, GString segmentKod, GString mistnostKod, bool pouzeAktivniUloznaMista);
		/// <summary>
		/// Adds ixsUlm and sPodrizenymiUloznymiMisty to the three codes, and returns
		/// GSpisulmDataSet rows, not GUloznaMistaDataSet.
		/// </summary>
		GSpisulmDataSet.SeznamDataTable SeznamUloznychMist(GString budovaKod, GString segmentKod, GString mistnostKod, GString ixsUlm, bool pouzeAktivniUloznaMista, bool sPodrizenymiUloznymiMisty);
		GUloznaMistaDataSet.SeznamUmisteniRow DetailUmisteni(GString ixsUlm, bool pouzeAktivniUloznaMista);
		/// <summary>
		/// Returns GUlozneMistoDto, the type ZmenaUloznehoMista and NoveUlozneMisto accept, whereas
		/// DetailUmisteni returns a dataset row.
		/// </summary>
		GUlozneMistoDto DetailUloznehoMista(GString ixsUlm);
		void ZmenaAktivityUloznehoMista(GString ixsUlm, GInt16 prizNad, GInt16 aktivita, GDateTime datZmena);
		void ZmenaUloznehoMista(GUlozneMistoDto detailUlm);
		void NoveUlozneMisto(GUlozneMistoDto detailUlm);
		void ZmenaUmisteni(GUmisteniDto detailUmisteni);
		GString GenerateIxsUlm();
		GString GetIco(GString budovaKod);
	}
}
