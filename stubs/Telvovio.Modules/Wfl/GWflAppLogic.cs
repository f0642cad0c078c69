// Stand-in for the neighbouring module Wfl (client side): thin client objects over the Wfl server interfaces.
using System.Data;
using System.Globalization;
using System.IO;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;
using Telvovio.Wfl.Interface.Lists;

namespace Telvovio.Wfl.Client
{
	/// <summary>Seznamy Wfl.</summary>
	public class GWflLists : GAppLogicClient
	{
		readonly IGWflLists m_oAppLogic;

		public GWflLists(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGWflLists)UserProcess.CreateObject(typeof(IGWflLists));
		}

		/// <summary>Dokumenty a spisy převzaté z jiné agendy.</summary>
		public DokSpisListDataSet.SeznamDataTable SeznamKPrevzetiZJineAgendy(params GFilter<FilWflspid>[] filters)
		{
			DokSpisListDataSet.SeznamDataTable table = new DokSpisListDataSet.SeznamDataTable();
			DataTable data = m_oAppLogic.SeznamKPrevzetiZJineAgendy(filters);
			if (data != null)
				table.Load(data.CreateDataReader());
			return table;
		}
	}

	/// <summary>Hledání balíků.</summary>
	public class GWflSearch : GAppLogicClient
	{
		/// <summary>Způsob porovnání hodnot filtru.</summary>
		public enum TypOperatoru { Shoduje, Neshoduje }

		readonly IGWflSearch m_oAppLogic;

		public GWflSearch(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGWflSearch)UserProcess.CreateObject(typeof(IGWflSearch));
		}

		/// <summary>Operátor filtru pro daný způsob porovnání.</summary>
		public static OperatorEnum GetOperators(TypOperatoru typ)
		{
			return typ == TypOperatoru.Neshoduje ? OperatorEnum.Neshoduje : OperatorEnum.Shoduje;
		}

		public GSeznamBalikuDataSet.SeznamDataTable HledaniBaliku(bool bezRozlisovaniVelikosti, bool bezVnorenychUlm, TypOblastHledani oblastHledani, params GFilter<ColHledaniBaliku>[] filtr)
		{
			return m_oAppLogic.HledaniBaliku(bezRozlisovaniVelikosti, bezVnorenychUlm, (int)oblastHledani, filtr);
		}

		/// <summary>Balíky, do kterých lze vkládat (filtr podle profilu vkládaných entit).</summary>
		public GSeznamBalikuDataSet.SeznamDataTable SeznamBalikuKVlozeni(TypOblastHledani oblastHledani, params GFilter<ColHledaniBaliku>[] filtr)
		{
			return m_oAppLogic.SeznamBalikuKVlozeni((int)oblastHledani, filtr);
		}
	}

	/// <summary>Elektronické dokumenty v úložišti.</summary>
	public class GWflEle : GAppLogicClient
	{
		readonly IGWflEle m_oAppLogic;

		public GWflEle(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGWflEle)UserProcess.CreateObject(typeof(IGWflEle));
		}

		/// <summary>Obsah uloženého souboru (revize G null = poslední).</summary>
		public Stream OtevriEDokument(GString ixb, GInt32 revize, out GString nazevSouboru)
		{
			if ((object)ixb == null || ixb.IsNullOrEmpty)
				throw new GArgumentNullException(22100020, "ixb");
			return new MemoryStream(m_oAppLogic.OtevriEDokument(ixb, revize, out nazevSouboru), false);
		}

		/// <summary>Uloží soubor do úložiště; vrací jeho ixb.</summary>
		public GString VlozEDokument(GString idSeznamu, string popis, string nazevSouboru, Stream obsah)
		{
			return m_oAppLogic.VlozEDokument(idSeznamu, popis, nazevSouboru, ReadAll(obsah));
		}

		/// <summary>Uloží novou verzi souboru ixb; vrací jeho ixb, revizi a velikost v bajtech.</summary>
		public GString VlozNovouVerziEDokumentBezNastaveniVazby(GString ixb, GString typVazby, GString idSeznamu, string popis, string nazevSouboru, Stream obsah, GString vyraditAG, ref GInt32 revize, ref GString velikost)
		{
			byte[] data = ReadAll(obsah);
			GInt32 novaRevize;
			GString ret = m_oAppLogic.VlozNovouVerziEDokumentu(ixb, typVazby, idSeznamu, popis, nazevSouboru, data, vyraditAG, out novaRevize);
			revize = novaRevize;
			velikost = new GString(data.Length.ToString(CultureInfo.InvariantCulture));
			return ret;
		}

		static byte[] ReadAll(Stream obsah)
		{
			if (obsah == null)
				throw new GArgumentNullException(22100021, "obsah");
			using (MemoryStream ms = new MemoryStream())
			{
				obsah.CopyTo(ms);
				return ms.ToArray();
			}
		}
	}

	/// <summary>Společné dotazy Wfl pro spisovnu.</summary>
	public class GWflSpiCommon : GAppLogicClient
	{
		readonly IGWflSpiCommon m_oAppLogic;

		public GWflSpiCommon(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGWflSpiCommon)UserProcess.CreateObject(typeof(IGWflSpiCommon));
		}

		/// <summary>Existuje balík ixsZup; jeVeSpisovne = balík je ve spisovně.</summary>
		public bool JeBalik(GString ixsZup, out bool jeVeSpisovne)
		{
			jeVeSpisovne = false;
			return (object)ixsZup != null && !ixsZup.IsNullOrEmpty && m_oAppLogic.JeBalik(ixsZup, out jeVeSpisovne);
		}

		/// <summary>Balík, ve kterém je dokument nebo spis (G null = v žádném).</summary>
		public GString GetIxsZup(GString ixp)
		{
			return m_oAppLogic.GetIxsZup(ixp);
		}
	}

	/// <summary>Bezpečnostní kontroly Wfl.</summary>
	public class GWflSecurity : GAppLogicClient
	{
		readonly IGWflSecurity m_oAppLogic;

		public GWflSecurity(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGWflSecurity)UserProcess.CreateObject(typeof(IGWflSecurity));
		}

		public GVerifAipResult KontrolaAip(GString ixbAip, GString ixsZup, GString ixsTre)
		{
			return m_oAppLogic.KontrolaAip(ixbAip, ixsZup, ixsTre);
		}
	}

	/// <summary>Kontrola metadat před generováním balíčku.</summary>
	public class GKontrolaMetadat : GAppLogicClient
	{
		readonly IGKontrolaMetadat m_oAppLogic;

		public GKontrolaMetadat(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGKontrolaMetadat)UserProcess.CreateObject(typeof(IGKontrolaMetadat));
		}

		public bool KontrolaMetadat(GString ixs, TypWflObjektu typObjektu, GInt16 rozsah, GInt16 uroven, out string hlaska)
		{
			return m_oAppLogic.KontrolaMetadat(ixs, typObjektu, rozsah, uroven, out hlaska);
		}
	}

	/// <summary>Napojení na digitální úložiště (GDU).</summary>
	public class GGduCommon : GAppLogicClient
	{
		readonly IGGduCommon m_oAppLogic;

		public GGduCommon(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGGduCommon)UserProcess.CreateObject(typeof(IGGduCommon));
		}

		/// <summary>Dokument nebo spis s externím identifikátorem idExt (G null = není).</summary>
		public GString GetIxpByIdExt(string idExt)
		{
			return string.IsNullOrWhiteSpace(idExt) ? GString.Null : m_oAppLogic.GetIxpByIdExt(idExt.Trim());
		}
	}

	/// <summary>Akce s dokumenty a spisy.</summary>
	public class GAkceSDokSpis : GAppLogicClient
	{
		readonly IGAkceSDokSpis m_oAppLogic;

		public GAkceSDokSpis(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGAkceSDokSpis)UserProcess.CreateObject(typeof(IGAkceSDokSpis));
		}

		public void VyjmutiPisemnostiZBaliku(GAkceEntityVBalikuReguestDto request)
		{
			if (request == null)
				throw new GArgumentNullException(22100030, "request");
			m_oAppLogic.VyjmutiPisemnostiZBaliku(request);
		}
	}

	/// <summary>Historie písemností.</summary>
	public class GWflhpis : GAppLogicClient
	{
		readonly IGWflhpis m_oAppLogic;

		public GWflhpis(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGWflhpis)UserProcess.CreateObject(typeof(IGWflhpis));
		}

		public void PridejZmenuDoHistorie(GString ixp, GInt16 typZmeny, GInt16 typAkce, GString popis)
		{
			m_oAppLogic.PridejZmenuDoHistorie(ixp, typZmeny, typAkce, popis);
		}
	}

	/// <summary>Společné funkce seznamů (gridů) s označenými řádky.</summary>
	public static class GWflClientGridBaseCommon
	{
		/// <summary>Označí řádek jako neprovedený (příznak 3) s chybovým textem.</summary>
		public static void SetRowJakoNeprovedeny(DataRow row, string hlaska)
		{
			if (row == null)
				return;
			string column = IGWflCommon.GetColumnNamePriznakuOznaceni();
			if (row.Table.Columns.Contains(column))
				row[column] = 3;
			row.RowError = hlaska ?? string.Empty;
		}
	}
}
