using System;
using System.Collections.Generic;
using System.Data;
using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>
	/// Pravidla spisovny společná klientu i aplikační logice: stavy uložení (stav_sul), výpůjček (priz_vyp),
	/// skartace, typy balíků a filtry obsahu balíku.
	/// </summary>
	public static class IGSpiCommon
	{
		/// <summary>Stav uložení ve spisovně podle kódu stav_sul. Kódy jen pro balík (<see cref="TypStavu"/> 8, 13, 16)
		/// spadají do skupiny BalikNepripraven / Predano; neznámý kód je Jinde (mimo spisovnu).</summary>
		public static SpicsulEnum GetSpicsulByStavSul(int stavSul)
		{
			switch ((TypStavu)stavSul)
			{
				case TypStavu.ZakladaSeZF:
					return SpicsulEnum.BalikNepripraven;
				case TypStavu.KPredani:
				case TypStavu.Vyrizeno:
					return SpicsulEnum.Predano;
			}
			return Enum.IsDefined(typeof(SpicsulEnum), stavSul) ? (SpicsulEnum)stavSul : SpicsulEnum.Jinde;
		}

		/// <summary>Stav v evidenci výpůjček podle kódu priz_vyp (0 = nevypůjčen).</summary>
		public static SpicvypEnum GetSpicvypByPrizVyp(int prizVyp)
		{
			return (SpicvypEnum)prizVyp;
		}

		/// <summary>Je vypůjčen (i po termínu, přes nadřízený spis nebo ztracen při výpůjčce a dosud nevrácen)?</summary>
		public static bool Vypujceno(GInt16 prizVyp)
		{
			if (IsNull(prizVyp))
				return false;
			switch (GetSpicvypByPrizVyp(prizVyp.Value))
			{
				case SpicvypEnum.SpisVypujcen:
				case SpicvypEnum.SpisDosudVypujcenVypujcen:
				case SpicvypEnum.SpisVypujcenPoTerminu:
				case SpicvypEnum.SpisStratilem:
					return true;
			}
			return false;
		}

		/// <summary>Ztratil se během výpůjčky?</summary>
		public static bool ZtracenoZVypujcky(GInt16 prizVyp)
		{
			return !IsNull(prizVyp) && GetSpicvypByPrizVyp(prizVyp.Value) == SpicvypEnum.SpisStratilem;
		}

		/// <summary>Ztratil se ve spisovně?</summary>
		public static bool ZtracenoZeSpisovny(GInt16 stavSul)
		{
			return !IsNull(stavSul) && GetSpicsulByStavSul(stavSul.Value) == SpicsulEnum.Ztraceno;
		}

		/// <summary>Je skartován (řádně nebo mimořádně)?</summary>
		public static bool Skartovano(short stavSul)
		{
			SpicsulEnum stav = GetSpicsulByStavSul(stavSul);
			return stav == SpicsulEnum.SkartovanoSpisy || stav == SpicsulEnum.MimorSkartovano;
		}

		/// <summary>Je neaktivní: vyřazen skartačním řízením (skartován, archivován), stornován nebo zrušen?</summary>
		public static bool Neaktivni(short stavSul)
		{
			SpicsulEnum stav = GetSpicsulByStavSul(stavSul);
			return Skartovano(stavSul) || PoSkartRizeniArchivovano(stav) || stav == SpicsulEnum.Stornovano || stav == SpicsulEnum.Zruseno;
		}

		/// <summary>Lze mazat metadata po skartačním řízení: jen archivované nebo skartované (stavy 40, 50, 54, 55).</summary>
		public static bool JeMozneMazatPoSkartRizeni(GInt16 stavSul)
		{
			return !IsNull(stavSul) && (Skartovano(stavSul.Value) || PoSkartRizeniArchivovano(GetSpicsulByStavSul(stavSul.Value)));
		}

		/// <summary>Důvod smazání metadat podle stavu uložení (obdobně jako u seznamu neaktivních).</summary>
		public static WflctddEnum GetTypDuvDelByStavSul(GInt16 stavSul)
		{
			if (IsNull(stavSul))
				return WflctddEnum.__Undefined;
			SpicsulEnum stav = GetSpicsulByStavSul(stavSul.Value);
			if (Skartovano(stavSul.Value))
				return WflctddEnum.Skartovano;
			if (PoSkartRizeniArchivovano(stav))
				return WflctddEnum.Archivovano;
			switch (stav)
			{
				case SpicsulEnum.Ztraceno:
					return WflctddEnum.Pomocny;
				case SpicsulEnum.Stornovano:
				case SpicsulEnum.Zruseno:
					return WflctddEnum.MaUkonceno;
				case SpicsulEnum.Predano:
					return WflctddEnum.SSL;
			}
			return WflctddEnum.__Undefined;
		}

		/// <summary>Typ balíku pro ikonu (typ_bal_add): převzatý (přidělený) balík, jinak balík; bez typu svazku
		/// (kod_tyz = 0) nic, pokud není požadován nenulový typ.</summary>
		public static TypBalikyEnum GetTypBaliky(int kodTyz, int stavSul, bool nenullovatelny)
		{
			SpicsulEnum stav = GetSpicsulByStavSul(stavSul);
			if (stav == SpicsulEnum.Pridelen || stav == SpicsulEnum.BalikPrevzato)
				return TypBalikyEnum.BalikPrevzato;
			return kodTyz != 0 || nenullovatelny ? TypBalikyEnum.TypSSL : 0;
		}

		/// <summary>Viz <see cref="GetTypBaliky(int, int, bool)"/>; G null se bere jako 0.</summary>
		public static TypBalikyEnum GetTypBaliky(GInt16 kodTyz, GInt16 stavSul, bool nenullovatelny)
		{
			return GetTypBaliky(IsNull(kodTyz) ? 0 : kodTyz.Value, IsNull(stavSul) ? 0 : stavSul.Value, nenullovatelny);
		}

		/// <summary>Skartační znak typu skartačního řízení (A, S, V, VA, ...; zařazení bez znaku je prázdný řetězec).</summary>
		public static string GetPriznakTypSkartacnihoRizeni(TypSkartacnihoRizeni typ)
		{
			switch (typ)
			{
				case TypSkartacnihoRizeni.Zarazen:
					return string.Empty;
				case TypSkartacnihoRizeni.A:
				case TypSkartacnihoRizeni.S:
				case TypSkartacnihoRizeni.V:
				case TypSkartacnihoRizeni.X:
				case TypSkartacnihoRizeni.VA:
				case TypSkartacnihoRizeni.VS:
				case TypSkartacnihoRizeni.D:
				case TypSkartacnihoRizeni.MA:
				case TypSkartacnihoRizeni.MS:
				case TypSkartacnihoRizeni.MAS:
				case TypSkartacnihoRizeni.TSS:
					return typ.ToString();
			}
			throw new GArgumentException(23100601, "TypSkartacnihoRizeni " + typ);
		}

		/// <summary>Entitu lze vypůjčit jen uloženou ve spisovně nebo spisovně přidělenou; jinak vrací důvod v info.</summary>
		public static bool JeMozneVypujcitEntituZeSpisovny(SpicsulEnum stavSul, out string info)
		{
			info = string.Empty;
			if (stavSul == SpicsulEnum.UlozenoVeSpisovne || stavSul == SpicsulEnum.Pridelen)
				return true;
			info = GResources.GetResourceText(23120189, stavSul);
			return false;
		}

		/// <summary>Entitu nelze vypůjčit, je-li vypůjčena, ztracena nebo výpůjčka čeká na schválení či je zastavena;
		/// důvod přidá do info.</summary>
		public static bool JeMozneVypujcitEntituZeSpisovny(SpicvypEnum prizVyp, ref string info)
		{
			switch (prizVyp)
			{
				case 0:
				case SpicvypEnum.SpisDosudVypujcenVraceno:
				case SpicvypEnum.SpisStornovano:
					return true;
			}
			info = (string.IsNullOrEmpty(info) ? string.Empty : info + Environment.NewLine) + GResources.GetResourceText(23120189, prizVyp);
			return false;
		}

		/// <summary>Filtr obsahu balíku.</summary>
		/// <param name="ixsZup">balík</param>
		/// <param name="pouzeDokSpis">jen dokumenty a spisy (bez vnořených balíků)</param>
		/// <param name="hledatDolu">true - i obsah vnořených balíků, false - jen entity balíku</param>
		/// <param name="vInternichNaslednicich">hledat i v interních následnících</param>
		/// <param name="vcetneStornovanych">i stornované položky</param>
		public static GGetObsahBalikuFilterUdaje GetObsahBalikuFilterRequest(GString ixsZup, bool pouzeDokSpis, bool hledatDolu, bool vInternichNaslednicich, bool vcetneStornovanych)
		{
			if ((object)ixsZup == null || ixsZup.IsNullOrEmpty)
				throw new GArgumentNullException(23100602, "ixs_zup");
			return new GGetObsahBalikuFilterUdaje
			{
				IxsZup = ixsZup.Trimmed,
				PouzeDokSpis = pouzeDokSpis,
				HledatDolu = hledatDolu,
				VInternichNaslednicich = vInternichNaslednicich,
				VcetneStornovanych = vcetneStornovanych
			};
		}

		/// <summary>Seznam položek skartačního řízení ke zpracování dávky z NDA: po entitách každý řádek (ixp),
		/// po balících každý balík jednou; datum změny patří entitě, resp. balíku.</summary>
		public static List<GSkartRizeniDleNDAStru> GetSeznamProZpracovaniDavky(GSpitskaDataSet.SeznamDataTable table, bool poEntitach)
		{
			if (table == null)
				throw new GArgumentNullException(23100603);
			List<GSkartRizeniDleNDAStru> ret = new List<GSkartRizeniDleNDAStru>();
			HashSet<string> baliky = new HashSet<string>();
			foreach (GSpitskaDataSet.SeznamRow row in table)
			{
				GSkartRizeniDleNDAStru item = new GSkartRizeniDleNDAStru { IxsBaliku = row.ixs_zup, Ixp = row.ixp };
				if (poEntitach)
					item.DatZmenaDokSpis = row.dat_zmena;
				else if (baliky.Add(row.ixs_zup.BaseValueTrimmed ?? string.Empty))
					item.DatZmenaBaliku = row.dat_zmena;
				else
					continue;
				ret.Add(item);
			}
			return ret;
		}

		/// <summary>Přidá do hlášky nezpracované položky dávky.</summary>
		public static void KontrolaZpracovani(List<GSkartRizeniDleNDAStru> seznam, ref string hlaska)
		{
			if (seznam == null)
				throw new GArgumentNullException(23100604);
			foreach (GSkartRizeniDleNDAStru item in seznam)
			{
				if (!item.Zpracovano)
					hlaska += GResources.GetResourceText(23120170, item.IxsBaliku, item.Ixp) + Environment.NewLine;
			}
		}

		/// <summary>Generovat pro položku obsahu balíku SIP? Ne pro neevidované, skartované, ztracené, stornované a zrušené;
		/// pro ESSPRAS vždy, jinak jen balík se skartačním znakem A nebo V (nezadaný znak balíku nerozhoduje).</summary>
		public static bool IfGenerovatSIP(TypGenerovanehoBalickuDlePrijemce typ, GObsahBalikuDto row, string skartZnakBaliku = "")
		{
			if (row == null)
				throw new GArgumentNullException(23100605, "row");
			if (!IsNull(row.priz_neevid) && row.priz_neevid.Value == 1)
				return false;
			if (!IsNull(row.stav_sul))
			{
				SpicsulEnum stav = GetSpicsulByStavSul(row.stav_sul.Value);
				if (Skartovano(row.stav_sul.Value) || stav == SpicsulEnum.Ztraceno || stav == SpicsulEnum.Stornovano || stav == SpicsulEnum.Zruseno)
					return false;
			}
			if (typ == TypGenerovanehoBalickuDlePrijemce.Esspras)
				return true;
			string znak = (skartZnakBaliku ?? string.Empty).Trim().ToUpperInvariant();
			return znak.Length == 0 || znak.StartsWith("A") || znak.StartsWith("V");
		}

		/// <summary>Je identifikátor SIP "nulák" (vyplněný jen nulami)?</summary>
		public static bool IsNulakSIP(GString ixb)
		{
			string s = (object)ixb == null ? null : ixb.BaseValueTrimmed;
			return !string.IsNullOrEmpty(s) && s.Trim('0').Length == 0;
		}

		/// <summary>Je vyplněn nadřazený balík (ne prázdný a ne nulák)?</summary>
		public static bool IsIxsZupNadVyplnen(GString ixsZupNad)
		{
			return (object)ixsZupNad != null && !ixsZupNad.IsNullOrWhiteSpace && !IsNulakSIP(ixsZupNad);
		}

		/// <summary>Text ke kódu stavu, který vrátila digitální spisovna DESA.</summary>
		public static string GetTextByDesaCode(string desaKod)
		{
			desaKod = (desaKod ?? string.Empty).Trim();
			return desaKod.Length == 0 ? GResources.GetResourceText(23120002) : GResources.GetResourceText(23120001, desaKod);
		}

		/// <summary>Profil spisového znaku z datového řádku (sloupce spis_pl, spis_znak, skar_znak, skar_lhuta, rok_skartace, pokud jsou).</summary>
		public static GSslProfilStruktura GetGSslProfilStrukturaDtoByRow(DataRow row)
		{
			if (row == null)
				throw new GArgumentNullException(23100606, "row");
			DataColumnCollection c = row.Table.Columns;
			GSslProfilStruktura ret = new GSslProfilStruktura();
			if (c.Contains("spis_pl")) ret.SpPlan = GString.Parse(row["spis_pl"]).Trimmed;
			if (c.Contains("spis_znak")) ret.SpZnak = GString.Parse(row["spis_znak"]).Trimmed;
			if (c.Contains("skar_znak")) ret.SkartZnak = GString.Parse(row["skar_znak"]).Trimmed;
			if (c.Contains("skar_lhuta")) ret.SkartLhuta = GInt16.Parse(row["skar_lhuta"]);
			if (c.Contains("rok_skartace")) ret.RokSkartace = GInt16.Parse(row["rok_skartace"]);
			return ret;
		}

		static bool PoSkartRizeniArchivovano(SpicsulEnum stav)
		{
			return stav == SpicsulEnum.Archivovano || stav == SpicsulEnum.MimorSkartovanoSpisy;
		}

		static bool IsNull(GDbType value)
		{
			return (object)value == null || value.IsNull;
		}
	}
}
