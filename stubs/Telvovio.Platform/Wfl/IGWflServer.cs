// Stand-in for the neighbouring module Wfl (interface side): server interfaces that the Wfl client objects create.
using Telvovio.General;

namespace Telvovio.Wfl.Interface
{
	/// <summary>Hledání balíků; filtry nad sloupci hledání balíků, oblast hledání jako číslo.</summary>
	public interface IGWflSearch
	{
		GSeznamBalikuDataSet.SeznamDataTable HledaniBaliku<T>(bool bezRozlisovaniVelikosti, bool bezVnorenychUlm, int oblastHledani, GFilter<T>[] filtr) where T : struct;
		GSeznamBalikuDataSet.SeznamDataTable SeznamBalikuKVlozeni<T>(int oblastHledani, GFilter<T>[] filtr) where T : struct;
	}

	/// <summary>Úložiště elektronických dokumentů (ixb = identifikátor uloženého souboru).</summary>
	public interface IGWflEle
	{
		byte[] OtevriEDokument(GString ixb, GInt32 revize, out GString nazevSouboru);
		GString VlozEDokument(GString idSeznamu, string popis, string nazevSouboru, byte[] obsah);
		GString VlozNovouVerziEDokumentu(GString ixb, GString typVazby, GString idSeznamu, string popis, string nazevSouboru, byte[] obsah, GString vyraditAG, out GInt32 revize);
	}

	/// <summary>Detail dokumentu nebo spisu.</summary>
	public interface IGDetWflspid
	{
		bool ExistIxp(GString ixp);
		GWflspidDto ReadDbData(GString ixp, bool kontrolaOpravneni);
		void CheckExistenceSpojenehoSbernehoArchu(GString ixp);
		GString NactiIxpDokumentuVazanehoPrezCj(GString ixp);
	}

	/// <summary>Společné dotazy Wfl pro spisovnu.</summary>
	public interface IGWflSpiCommon
	{
		bool JeBalik(GString ixsZup, out bool jeVeSpisovne);
		GString GetIxsZup(GString ixp);
	}

	/// <summary>Kontrola AIP balíčku (existence, hash, podpis, zrcadlení).</summary>
	public interface IGWflSecurity
	{
		GVerifAipResult KontrolaAip(GString ixbAip, GString ixsZup, GString ixsTre);
	}

	/// <summary>Kontrola metadat objektu před generováním balíčku.</summary>
	public interface IGKontrolaMetadat
	{
		bool KontrolaMetadat(GString ixs, TypWflObjektu typObjektu, GInt16 rozsah, GInt16 uroven, out string hlaska);
	}

	/// <summary>Napojení na digitální úložiště (GDU).</summary>
	public interface IGGduCommon
	{
		GString GetIxpByIdExt(string idExt);
	}

	/// <summary>Akce s dokumenty a spisy.</summary>
	public interface IGAkceSDokSpis
	{
		void VyjmutiPisemnostiZBaliku(GAkceEntityVBalikuReguestDto request);
	}

	/// <summary>Historie písemností.</summary>
	public interface IGWflhpis
	{
		void PridejZmenuDoHistorie(GString ixp, GInt16 typZmeny, GInt16 typAkce, GString popis);
	}

	/// <summary>Sestavení SIP balíčku (zip s metadaty entity; název souboru včetně přípony); roots = entity, které balíček pokrývá.</summary>
	public interface IGSip
	{
		byte[] VytvoritSipBalicek(GString ixp, bool vkladatSoubory, out string nazevSouboru, out GString[] roots);
	}

	/// <summary>Sestavení DIP balíčku (zip s metadaty entity, případně pro výpůjčku ixsVyl; název souboru bez přípony .zip).</summary>
	public interface IGDip
	{
		byte[] VytvoritDipBalicek(GString ixp, GString ixsVyl, out string nazevSouboru);
	}
}
