// Stand-in for the application server: storing documents, files and packages in the active archive, putting them into packages, taking them out (IGKUlozeniLists).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Uložení ve spisovně, předání do spisovny, vložení do balíku, vyjmutí ze spisovny.</summary>
	public class GKUlozeniLists : GPrevzetiBase, IGKUlozeniLists
	{
		public GKUlozeniLists(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Dokumenty a spisy mimo spis, které jsou v aktivní spisovně.</summary>
		List<DataRow> VeSpisovne(GString[] pids)
		{
			string spi = Spi;
			return (pids ?? new GString[0]).Select(p => Entita(p, e => VeSpisovne(e, spi) && Prazdne(e["ixp_spis"]))).ToList();
		}

		/// <summary>Uložné místo musí patřit aktivní spisovně (je-li v evidenci uložných míst).</summary>
		void KontrolaUlm(GUlozeniDto umisteni)
		{
			if (umisteni == null)
				throw new GArgumentNullException(23200720, "umisteni");
			string spi = Spi;
			if (!Prazdne(umisteni.ixs_ulm) && Rows("spisulm", "ixs_ulm", umisteni.ixs_ulm).Any(u => !Eq(u, "ixs_spi", spi)))
				throw new GException(23200721, 23120140, umisteni.ixs_ulm);
		}

		public void UlozitDokumentyASpisy(GString[] pids, GUlozeniDto umisteni)
		{
			KontrolaUlm(umisteni);
			Umistit(VeSpisovne(pids).SelectMany(SObsahem).ToList(), umisteni.ixs_ulm, umisteni.umisteni, umisteni.police, umisteni.paprsek);
		}

		/// <summary>Dokumenty a spisy mimo spisovnu předá aktivní spisovně, přebírá je ixsSu/ixsFun (stav předáno, čekají na převzetí).</summary>
		public void PredatDokumentyASpisyDoSpisovny(GString[] pids, GString ixsSu, GString ixsFun)
		{
			Povinne(ixsFun);
			string spi = Spi;
			foreach (DataRow e in (pids ?? new GString[0]).Select(p => Entita(p, r => Short(r) == Jinde && LzePrevzit(r, spi))).ToList())
				foreach (DataRow r in SObsahem(e))
					Zmen(r, "stav_sul", Predano, "ixs_spi", spi, "ixs_su_pre", ixsSu, "ixs_fun_pre", ixsFun);
		}

		public void VlozitDoBaliku(GString[] pids, GString ixsBaliku)
		{
			string spi = Spi;
			DataRow zup = Balik(ixsBaliku, z => VeSpisovne(z, spi, "ixs_spi_akt"));
			foreach (DataRow e in VeSpisovne(pids))
				DoBaliku(e, zup);
		}

		/// <summary>Vyjme dokumenty a spisy ze spisovny (z balíku i uložného místa) pro ixsSuDo/ixsFunDo; s přidělením zůstanou přiděleny spisovně.</summary>
		public void VyjmoutZeSpisovny(GString[] pids, GString ixsSuDo, GString ixsFunDo, bool pridelit)
		{
			Povinne(ixsFunDo);
			string spi = Spi;
			foreach (DataRow e in VeSpisovne(pids))
			{
				ZBaliku(e);
				List<DataRow> rows = SObsahem(e);
				Umistit(rows, null, null, null, null);
				Vlastnik(rows, pridelit ? Pridelen : Jinde, pridelit ? spi : null, ixsSuDo, ixsFunDo);
			}
		}

		/// <summary>Vyjme balík i s obsahem ze spisovny; s předáním přejde na ixsSuDo/ixsFunDo.</summary>
		public void VyjmoutBalikZeSpisovny(GString ixsZup, GString ixsSuDo, GString ixsFunDo, bool predat)
		{
			if (predat)
				Povinne(ixsFunDo);
			string spi = Spi;
			DataRow zup = Balik(ixsZup, z => VeSpisovne(z, spi, "ixs_spi_akt"));
			List<DataRow> obsah = ObsahBaliku(zup);
			Umistit(obsah.Append(zup), null, null, null, null);
			Zmen(zup, "stav_sul", Jinde, "ixs_spi_akt", null, "ixs_fun_akt", predat ? V(ixsFunDo) : zup["ixs_fun_akt"]);
			foreach (DataRow r in obsah)
				Vlastnik(new[] { r }, Jinde, null, predat ? V(ixsSuDo) : r["ixs_su"], predat ? V(ixsFunDo) : r["ixs_fun"]);
		}

		public void ZmenitSpisovyZnak(GString[] pids, ZmenaSpisZnakuStru value) { SpisovyZnak(pids, value); }

		/// <summary>Balíky uložené v aktivní spisovně (pracovní seznam spitzup).</summary>
		public GSpitzupDataSet.SeznamDataTable SeznamBaliku(params GFilter<FilSpitzup>[] filters)
		{
			string spi = Spi;
			return SeznamBaliku<GSpitzupDataSet.SeznamDataTable>("spitzup", Where(Rows("spizup").Where(z => VeSpisovne(z, spi, "ixs_spi_akt")), filters));
		}

		public GSpitzupDataSet.SeznamDataTable GetAktualSpitzupData() { return AktualBaliky<GSpitzupDataSet.SeznamDataTable>("spitzup"); }

		/// <summary>Uloží balíky aktivní spisovny na uložné místo; jejich obsah dostane stejné umístění.</summary>
		public void UlozitBaliky(GString[] pids, GUlozeniDto umisteni)
		{
			KontrolaUlm(umisteni);
			string spi = Spi;
			foreach (DataRow zup in (pids ?? new GString[0]).Select(p => Balik(p, z => VeSpisovne(z, spi, "ixs_spi_akt"))).ToList())
			{
				Zmen(zup, "bm_pos", umisteni.bm_pos, "bm", umisteni.bm, "kubatura", umisteni.kubatura, "vaha", umisteni.vaha, "dat_uloz_spi", Now);
				Umistit(ObsahBaliku(zup).Append(zup), umisteni.ixs_ulm, umisteni.umisteni, umisteni.police, umisteni.paprsek);
			}
		}
	}
}
