/*
 * Typed data set of baliky, with one wide row per balik keyed by ixs_zup. Many column names are
 * the ones Seed writes to the spizup table, where the sample balik has stav_sul 20, priz_vyp 0,
 * priz_skn 0 and kod_tyz 40. Counts are GInt32, flags and years are GInt16, and measures are
 * GDecimal.
 */
using System.Data;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Balíky (SPISZUP).</summary>
	public class GSpiszupDataSet : DataSet
	{
		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			internal SeznamRow(DataRowBuilder builder) : base(builder) { }
			public GString ixs_zup { get => Get<GString>(); set => Set(value); }
			public GString ixs_ulm { get => Get<GString>(); set => Set(value); }
			public GString ixs_zup_nad { get => Get<GString>(); set => Set(value); }
			public GInt16 priz_nad { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// pocet_pis and pocet_j are GInt32 counts; pocet_pis_fyz and pocet_j_fyz further down
			/// use the same type.
			/// </summary>
			public GInt32 pocet_pis { get => Get<GInt32>(); set => Set(value); }
			public GInt32 pocet_j { get => Get<GInt32>(); set => Set(value); }
			/// <summary>
			/// Seed fills the spicsul code list under this column name with the codes 0, 10, 16,
			/// 17, 20, 30 and 90.
			/// </summary>
			public GInt16 stav_sul { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// Seed's spicskn list under this name holds only code 0.
			/// </summary>
			public GInt16 priz_skn { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// Seed's spicvyp list under this name holds the codes 0, 1 and 5.
			/// </summary>
			public GInt16 priz_vyp { get => Get<GInt16>(); set => Set(value); }
			public GInt16 priz_skar { get => Get<GInt16>(); set => Set(value); }
			public GInt16 kod_tyz { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// spis_pl, spis_znak, skar_znak and skar_lhuta appear under these names on Seed's
			/// documents and balik. For the balik, the values are SP2014, 101.1, A and 10.
			/// </summary>
			public GString spis_pl { get => Get<GString>(); set => Set(value); }
			public GString spis_znak { get => Get<GString>(); set => Set(value); }
			public GString skar_znak { get => Get<GString>(); set => Set(value); }
			public GInt16 skar_lhuta { get => Get<GInt16>(); set => Set(value); }
			public GInt16 skar_lhuta_spra { get => Get<GInt16>(); set => Set(value); }
			public GString nazev { get => Get<GString>(); set => Set(value); }
			public GString popis { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// Seed's balik has the value 2025 here.
			/// </summary>
			public GInt16 rok_skartace { get => Get<GInt16>(); set => Set(value); }
			public GInt16 rok_predani_spra { get => Get<GInt16>(); set => Set(value); }
			public GInt16 priz_rok_sk_pre { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// bm, bm_pos, kubatura and vaha are GDecimal, so fractional measures keep their
			/// decimals.
			/// </summary>
			public GDecimal bm { get => Get<GDecimal>(); set => Set(value); }
			public GDecimal bm_pos { get => Get<GDecimal>(); set => Set(value); }
			public GDecimal kubatura { get => Get<GDecimal>(); set => Set(value); }
			public GString umisteni { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// The _od columns, ixs_spi_do, ixs_fun_do and the _akt pair hold keys or names as
			/// GString. Seed's balik fills only ixs_spi_akt and ixs_fun_akt.
			/// </summary>
			public GString ixs_su_od { get => Get<GString>(); set => Set(value); }
			public GString ixs_spi_do { get => Get<GString>(); set => Set(value); }
			public GString ixs_zmp_od { get => Get<GString>(); set => Set(value); }
			public GString nazev_su_od { get => Get<GString>(); set => Set(value); }
			public GString nazev_fun_od { get => Get<GString>(); set => Set(value); }
			public GString nazev_ref_od { get => Get<GString>(); set => Set(value); }
			public GString ixs_fun_do { get => Get<GString>(); set => Set(value); }
			public GString ixs_spi_akt { get => Get<GString>(); set => Set(value); }
			public GString ixs_fun_akt { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// The five date columns are GDateTime; Seed sets only dat_vzniku on its balik.
			/// </summary>
			public GDateTime dat_skartace { get => Get<GDateTime>(); set => Set(value); }
			public GDateTime dat_vzniku { get => Get<GDateTime>(); set => Set(value); }
			public GDateTime dat_uloz_spi { get => Get<GDateTime>(); set => Set(value); }
			public GDateTime dat_prij_spi { get => Get<GDateTime>(); set => Set(value); }
			public GDateTime dat_zmena { get => Get<GDateTime>(); set => Set(value); }
			public GString zmenu_prov { get => Get<GString>(); set => Set(value); }
			public GString poz_skar { get => Get<GString>(); set => Set(value); }
			public GDecimal vaha { get => Get<GDecimal>(); set => Set(value); }
			public GString police { get => Get<GString>(); set => Set(value); }
			public GString paprsek { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// s_fyz and s_ele are GInt16, as are s_vyriz and s_uzav in DokSpisListDataSet.
			/// </summary>
			public GInt16 s_fyz { get => Get<GInt16>(); set => Set(value); }
			public GInt16 s_ele { get => Get<GInt16>(); set => Set(value); }
			public GInt32 poc_krabic { get => Get<GInt32>(); set => Set(value); }
			/// <summary>
			/// rok_od and rok_do are GInt16 years.
			/// </summary>
			public GInt16 rok_od { get => Get<GInt16>(); set => Set(value); }
			public GInt16 rok_do { get => Get<GInt16>(); set => Set(value); }
			public GInt16 priz_rok_prep { get => Get<GInt16>(); set => Set(value); }
			public GInt32 pocet_listu { get => Get<GInt32>(); set => Set(value); }
			public GString poznamka { get => Get<GString>(); set => Set(value); }
			public GInt32 pocet_j_fyz { get => Get<GInt32>(); set => Set(value); }
			public GInt32 pocet_pis_fyz { get => Get<GInt32>(); set => Set(value); }
			public GInt16 priz_poc_prep { get => Get<GInt16>(); set => Set(value); }
			public GInt16 priz_skzn_prep { get => Get<GInt16>(); set => Set(value); }
			/// <summary>
			/// ixb_aip also keys GKontrolaAIPBalickuDataSet rows, and ixb_sip appears on
			/// GSpiUniversalListDto.
			/// </summary>
			public GString ixb_aip { get => Get<GString>(); set => Set(value); }
			public GString ixb_sip { get => Get<GString>(); set => Set(value); }
			/// <summary>
			/// id_ext_spi is a GString and stav_ext a GInt16. GSpiUniversalListDto and
			/// GHledaniBalikuDto also carry id_ext_spi.
			/// </summary>
			public GString id_ext_spi { get => Get<GString>(); set => Set(value); }
			public GInt16 stav_ext { get => Get<GInt16>(); set => Set(value); }
		}
	}
}
