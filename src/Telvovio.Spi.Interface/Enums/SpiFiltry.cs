namespace Telvovio.Spi.Interface
{
	/// <summary>Filtry čtečky skartačních návrhů (GReaderSpisska), v pořadí filtrů čtečky.</summary>
	public enum FilterSpisska
	{
		FilterNazev, FilterIxsSpi, FilterIxsSka, IxsSka = FilterIxsSka, FilterPrizSkar, FilterPrizMimskr, FilterAktivita, FilterPouzeSNesmazanymObsahem
	}

	/// <summary>Filtry čtečky uložných míst (GReaderSpiSpisulm), v pořadí filtrů čtečky.</summary>
	public enum FilterSpisulm
	{
		IxsUlm, Aktivita, MistnostKod, BudovaKod, SegmentKod, KodTyu, IxsSpi, Popis
	}

	/// <summary>Filtry čtečky spisoven (GReaderSpisspi).</summary>
	public enum FilterSpisspi
	{
		IxsSpi
	}

	/// <summary>Sloupce hledání balíků.</summary>
	public enum ColHledaniBaliku
	{
		ixs_zup, nazev, popis, poznamka, umisteni, police, paprsek, ixs_ulm, kod_bud, kod_seg, kod_mst, kod_tyz, typ_polozky,
		stav_sul, stav_aip, stav_pop, stav_pov, priz_ext, priz_skn, priz_vyp, spis_pl, spis_znak, skar_znak, skar_lhuta, rok, rok_skartace,
		ixs_su_akt, ixs_fun_akt, ixs_spi_akt, ixs_su_od, ixs_fun_od, ixs_zmp_od, dat_prijmu, dat_aktual, id_ext_spis, ixb_skar_aip,
		vec_dokumentu, vec_rady
	}

	/// <summary>Filtry seznamu výpůjček (SPISVYL).</summary>
	public enum FilSpisvyl
	{
		zadatIxsVyl, zadatDatumVypujceni, zadatDatumTermin, zadatPlatnost, zadatFunkce, zadatSubjekt, zadatKodSubjektu, zadatLicence,
		zadatPoradi_v, zadatStav, zadatSpisovna, ixs_obj, prizvratit
	}

	/// <summary>Filtry seznamu balíků (SPISZUP).</summary>
	public enum FilSpiszup
	{
		Zpusob, Mistnost, RokPredaniSpra
	}

	/// <summary>Filtry seznamu dokumentů a spisů k převzetí (SPITSPI).</summary>
	public enum FilSpitspi
	{
		Ixp, IxsZup, Smazat, FilIxsUmisteni, SpPlan, SpZnak, PodrizeneSpZnaky, OznarTyp, IxsSuPredavajici, IxsFunPredavajici, Vlastni,
		DatumAktualizaceOd, DatumAktualizaceDo, DatumyJsouVyplneny, IxsTyp
	}

	/// <summary>Filtry souborů ke smazání (SPITDEL).</summary>
	public enum FilSpitdel
	{
		ixs_ulo = 0, priz_del = 1
	}

	/// <summary>Filtry pracovního seznamu skartačního řízení (SPITSKA).</summary>
	public enum FilSpitska
	{
		RokSkartace, SkarZnak
	}

	/// <summary>Filtry seznamu předání (SPITPRE).</summary>
	public enum FilSpitpre { }

	/// <summary>Filtry seznamu uložených balíků (SPITZUP).</summary>
	public enum FilSpitzup
	{
		IxsUlm
	}

	/// <summary>Filtry kontroly AIP balíčků.</summary>
	public enum FilKontrolaAIPBalicku { ixs_zup }

	/// <summary>Filtry elektronických souborů dokumentů a spisů.</summary>
	public enum FilElSoubory { }

	/// <summary>Filtry konfliktů (SPISKAB).</summary>
	public enum GFilterSpiskab
	{
		IxsSka, Ixp
	}

	/// <summary>Filtry dokumentů a spisů (obsah typového spisu).</summary>
	public enum GDokSpisFilter
	{
		ixp
	}
}
