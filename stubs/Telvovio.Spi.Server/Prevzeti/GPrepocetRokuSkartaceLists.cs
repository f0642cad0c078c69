// Stand-in for the application server: packages of the active archive for recounting the shredding year (IGPrepocetRokuSkartaceLists).
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Balíky aktivní spisovny pro přepočet roku skartace.</summary>
	public class GPrepocetRokuSkartaceLists : GPrevzetiBase, IGPrepocetRokuSkartaceLists
	{
		public GPrepocetRokuSkartaceLists(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Sloupec filtru balíků: Mistnost nese kódy stavu uložení (45 = ve skartačním řízení), Zpusob příznak skartačního řízení (priz_skn).</summary>
		public static string Sloupec(FilSpiszup field)
		{
			return field == FilSpiszup.Mistnost ? "stav_sul" : field == FilSpiszup.Zpusob ? "priz_skn" : ColumnOf(field);
		}

		public GSpiszupDataSet.SeznamDataTable SeznamBaliku(params GFilter<FilSpiszup>[] filters)
		{
			return Fill<GSpiszupDataSet.SeznamDataTable>(Where(Rows("spizup", "ixs_spi_akt", Spi), filters, Sloupec));
		}
	}
}
