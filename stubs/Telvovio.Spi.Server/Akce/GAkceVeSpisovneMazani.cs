// Stand-in for the application server: deleting metadata after shredding, the file-deletion queue (spitdel) and SIP generation on the server.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Telvovio.General;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>
	/// Smazaná metadata: řádek wflspidn (neaktivní dokumenty a spisy). Soubory dokumentů: wflsulo (cesta relativně ke složce
	/// z parametru spi_ulo_dir); frontu mazání souborů tvoří spitdel (priz_del 2 ke smazání, 3 chyba mazání, 1 smazáno).
	/// SIP na serveru se generuje do složky z parametru spi_sip_dir.
	/// </summary>
	public partial class GAkceVeSpisovneServer
	{
		static readonly string[] SchemaMazani =
		{
			"wflspidn: ixp:s dat_zmena:dt typ_duv_del:i2 status_pis:i2 priz_neevid:i2 priz_spis:i2 ixs_spi:s",
			"wflsulo: ixs_ulo:s ixp:s ixb:s nazev:s cesta:s",
			"spitdel: ixs_ulo:s ixp:s nazev:s cesta:s priz_del:i2 chyba:s dat_zmena:dt",
		};
		const short NenalezenVArchivu = 529;

		static string Text(int id, params object[] args) { return GResources.GetResourceText(id, args); }

		#region Mazání metadat

		/// <summary>Důvod, proč metadata entity smazat nelze (null = lze).</summary>
		static string KontrolaMazani(GString ixp)
		{
			DataRow r = Find("wflspid", "ixp", ixp);
			if (r == null)
				return Text(23190601, ixp);
			if (!IGSpiCommon.JeMozneMazatPoSkartRizeni(Get<GInt16>(r, "stav_sul")))
				return Text(23190618, ixp);
			if (IGSpiCommon.Vypujceno(Get<GInt16>(r, "priz_vyp")))
				return Text(23190619, ixp);
			return KontrolaArchivace(r);
		}

		/// <summary>Archivovaná entita musí mít identifikátor v archivu; jinak se označí výsledkem 529.</summary>
		static string KontrolaArchivace(DataRow r)
		{
			SpicsulEnum stav = IGSpiCommon.GetSpicsulByStavSul(Short(r, "stav_sul"));
			if ((stav != SpicsulEnum.Archivovano && stav != SpicsulEnum.MimorSkartovanoSpisy) || !Get<GString>(r, "id_ext_arch").IsNullOrWhiteSpace)
				return null;
			GSpiDatabase.Set(r, "vysl_maz", NenalezenVArchivu);
			return Text(23190620, r["ixp"]);
		}

		public bool KontrolaPredSmazanimMetadat(GString ixp, WflctddEnum typSmazani, out string errText)
		{
			errText = KontrolaMazani(ixp) ?? string.Empty;
			return errText.Length == 0;
		}

		public void KontrolaArchivacePredMazanim(GString ixp)
		{
			string err = KontrolaArchivace(Entita(ixp));
			if (err != null)
				throw new GNonFatalException(err);
		}

		/// <summary>Přesune entitu mezi neaktivní (wflspidn), vyjme ji z balíku a její soubory zařadí do fronty mazání.</summary>
		public bool MazaniMetadat(GString ixp, GDateTime datZmena, WflctddEnum typSmazani, TypOperaceMazaniMetadat typOperace, out string errText)
		{
			errText = KontrolaMazani(ixp);
			DataRow r = Find("wflspid", "ixp", ixp);
			if (errText == null && datZmena != null && !datZmena.IsNull && Compare(r["dat_zmena"], datZmena.Value) != 0)
				errText = Text(23190613, ixp);
			if (errText != null)
				return false;
			errText = string.Empty;
			object spi = r["ixs_spi"] is DBNull ? Get<GString>(Find("spizup", "ixs_zup", r["ixs_zup"]), "ixs_spi_akt") : r["ixs_spi"];
			Db.Insert("wflspidn", "ixp", r["ixp"], "dat_zmena", Now, "typ_duv_del", (short)typSmazani, "status_pis", r["stav_pis"],
				"priz_neevid", r["priz_neevid"], "priz_spis", r["priz_spis"], "ixs_spi", spi);
			Zbytky(ixp);
			r.Table.Rows.Remove(r);
			return true;
		}

		/// <summary>Vyjme entitu z balíků a její soubory zařadí do fronty mazání.</summary>
		static void Zbytky(GString ixp)
		{
			Smaz(Rows("spivzup", "ixp", ixp));
			foreach (DataRow u in Rows("wflsulo", "ixp", ixp).ToList())
				DoFronty(u);
		}

		static void DoFronty(DataRow ulo)
		{
			Db.Insert("spitdel", "ixs_ulo", ulo["ixs_ulo"], "ixp", ulo["ixp"], "nazev", ulo["nazev"], "cesta", ulo["cesta"], "priz_del", (short)SpicdeuEnum.KeSmazani, "dat_zmena", Now);
			ulo.Table.Rows.Remove(ulo);
		}

		/// <summary>Smaže metadata zadaných entit (bez zadaných entit těch z pracovní tabulky spitspi uživatele).</summary>
		public GResultInfo MazaniMetadatDleTempTabulky(GString[] pids, TypOperaceMazaniMetadat typ)
		{
			IEnumerable<GString> ixps = pids != null && pids.Length > 0 ? pids : Rows("spitspi", "ixs_fun", IxsFun).Select(r => Get<GString>(r, "ixp")).ToList();
			int ok = 0, chyb = 0;
			StringBuilder chyby = new StringBuilder();
			foreach (GString ixp in ixps)
			{
				DataRow r = Find("wflspid", "ixp", ixp);
				string err;
				if (MazaniMetadat(ixp, GDateTime.Null, IGSpiCommon.GetTypDuvDelByStavSul(Get<GInt16>(r, "stav_sul")), typ, out err))
					ok++;
				else
				{
					chyb++;
					chyby.AppendLine(err);
				}
			}
			return new GResultInfo
			{
				Vysledek = chyb == 0 ? TypVysledkuOperace.Success : ok == 0 ? TypVysledkuOperace.Error : TypVysledkuOperace.SuccessWithWarnings,
				Info = Text(23190626, ok, chyb), ErrorText = chyby.ToString()
			};
		}

		public GResponseBaseDto MazatMetadata(GMazaniMetadatReguestDto request)
		{
			if (request == null)
				throw new GArgumentNullException(23190600, "request");
			string err;
			if (!MazaniMetadat(request.ixp, request.dat_zmena, IGSpiCommon.GetTypDuvDelByStavSul(Get<GInt16>(Entita(request.ixp), "stav_sul")), default(TypOperaceMazaniMetadat), out err))
				throw new GNonFatalException(err);
			return new GResponseBaseDto();
		}

		/// <summary>Dočistí smazanou entitu: obsah balíků, soubory, podle parametrů i historii (gin_del_wflvpis) a výpůjčky (spi_del_trans_l).</summary>
		public void ZnovuSmazatEntity(GNeaktivDokSpisDto dto, GDbParamsZnovuSmazani parametry)
		{
			if (dto == null)
				throw new GArgumentNullException(23190600, "dto");
			DataRow n = Find("wflspidn", "ixp", dto.ixp) ?? throw Chyba(23190621, dto.ixp);
			Zbytky(dto.ixp);
			if (parametry != null && parametry.gin_del_wflvpis == "1")
				Smaz(Rows("wflhpis", "ixp", dto.ixp));
			if (parametry != null && parametry.spi_del_trans_l == "1")
				Smaz(Rows("spisvyl", "ixs_obj", dto.ixp));
			Zmen(n);
			if (dto.typ_duv_del != null && !dto.typ_duv_del.IsNull)
				GSpiDatabase.Set(n, "typ_duv_del", dto.typ_duv_del);
		}

		/// <summary>Soubory elektronického podání (wflsulo.ixb) zařadí do fronty mazání.</summary>
		public void SmazDataElPodani(GString ixbElPodani, GDateTime datZmena)
		{
			List<DataRow> soubory = Rows("wflsulo", "ixb", ixbElPodani).ToList();
			if (soubory.Count == 0)
				throw Chyba(23190624, ixbElPodani);
			soubory.ForEach(DoFronty);
		}

		public void ResetVysledkyAkceMazani()
		{
			foreach (DataRow r in Rows("wflspid", "vysl_maz", NenalezenVArchivu).ToList())
				GSpiDatabase.Set(r, "vysl_maz", null);
		}

		#endregion Mazání metadat

		#region Fronta mazání souborů

		/// <summary>Soubory zadaných dokumentů a spisů (s obsahem spisů) a balíků (s obsahem).</summary>
		public GElSouboryDokSpisDataSet.SeznamDataTable SeznamEleSouboruDokSpis(GSbernyArchBalikDokSpisDataSet.SeznamDataTable pids, params GFilter<FilElSoubory>[] filters)
		{
			HashSet<string> ixps = new HashSet<string>();
			foreach (GSbernyArchBalikDokSpisDataSet.SeznamRow p in (IEnumerable<GSbernyArchBalikDokSpisDataSet.SeznamRow>)pids ?? new GSbernyArchBalikDokSpisDataSet.SeznamRow[0])
				foreach (GString ixs in new[] { p.ixs_zup, p.ixp_spis, p.ixp }.Where(i => !i.IsNullOrEmpty))
				{
					DataRow obj = Najdi(ixs);
					if (obj == null)
						continue;
					List<DataRow> vse = Obsah(obj);
					vse.AddRange(vse.Where(r => Short(r, "priz_spis") == 1).SelectMany(Obsah).ToList());
					if (!JeBalik(obj))
						vse.Add(obj);
					ixps.UnionWith(vse.Select(r => Get<GString>(r, "ixp").BaseValueTrimmed));
				}
			return Fill<GElSouboryDokSpisDataSet.SeznamDataTable>(Where(Rows("wflsulo").Where(r => ixps.Contains(Get<GString>(r, "ixp").BaseValueTrimmed)), filters));
		}

		static DataRow Soubor(GString ixsUlo) { return Find("spitdel", "ixs_ulo", ixsUlo) ?? throw new GNonFatalException(Text(23120125, ixsUlo)); }

		static void SmazSoubor(DataRow r)
		{
			string path = GSipServer.Cesta(r);
			if (!File.Exists(path))
				throw new GNonFatalException(Text(23120125, path));
			File.Delete(path);
		}

		static void Priznak(DataRow r, SpicdeuEnum priznak, string chyba = null)
		{
			Zmen(r, "priz_del", (short)priznak, "chyba", chyba);
		}

		public void SmazFilesDleSpitdel(out string report, out string error)
		{
			StringBuilder rep = new StringBuilder(), err = new StringBuilder();
			foreach (DataRow r in Rows("spitdel").Where(r => Short(r, "priz_del") != (short)SpicdeuEnum.Smazano).ToList())
				try
				{
					SmazSoubor(r);
					Priznak(r, SpicdeuEnum.Smazano);
					rep.AppendLine(Text(23190623, r["cesta"]));
				}
				catch (Exception e)
				{
					Priznak(r, SpicdeuEnum.ChybaMazani, e.Message);
					err.AppendLine(Text(23190622, r["cesta"], e.Message));
				}
			report = rep.ToString();
			error = err.ToString();
		}

		static GServiceListResponse<GDeleteFileDto> Fronta(Func<short, bool> priznak)
		{
			return new GServiceListResponse<GDeleteFileDto> { Data = ToDtos<GDeleteFileDto>(Rows("spitdel").Where(r => priznak(Short(r, "priz_del")))) };
		}

		public GServiceListResponse<GDeleteFileDto> GetSpitdelData(GServiceListRequest<FilSpitdel> request)
		{
			return new GServiceListResponse<GDeleteFileDto> { Data = ToDtos<GDeleteFileDto>(Where(Rows("spitdel"), request?.Filters)) };
		}

		public GServiceListResponse<GDeleteFileDto> GetDataKeSmazani() { return Fronta(p => p != (short)SpicdeuEnum.Smazano); }

		public GServiceListResponse<GDeleteFileDto> GetDataAktualneKeSmazani() { return Fronta(p => p == (short)SpicdeuEnum.KeSmazani); }

		public GServiceListResponse<GDeleteFileDto> GetDataDriveNesmazana() { return Fronta(p => p == (short)SpicdeuEnum.ChybaMazani); }

		public GSpitdelDataSet.SeznamDataTable GetDeletedFiles(params GFilter<FilWflsulo>[] filters)
		{
			return Fill<GSpitdelDataSet.SeznamDataTable>(Where(Rows("spitdel", "priz_del", (short)SpicdeuEnum.Smazano), filters));
		}

		public GSpitdelDataSet.SeznamDataTable GetFilesToDelete(params GFilter<FilSpitdel>[] filters)
		{
			return Fill<GSpitdelDataSet.SeznamDataTable>(Where(Rows("spitdel"), filters));
		}

		public void UpdatePrizDelVeSpitdel(GString ixsUlo, SpicdeuEnum priznak) { Priznak(Soubor(ixsUlo), priznak); }

		public void SmazFileFyzicky(GDeleteFileDto row)
		{
			if (row == null)
				throw new GArgumentNullException(23190600, "row");
			SmazSoubor(Soubor(row.ixs_ulo));
		}

		public void OznacSouborJakoSmazany(GString ixsUlo) { Priznak(Soubor(ixsUlo), SpicdeuEnum.Smazano); }

		public void ZapisDuvodChybyMazani(GString ixsUlo, string error) { Priznak(Soubor(ixsUlo), SpicdeuEnum.ChybaMazani, error); }

		#endregion Fronta mazání souborů

		#region SIP na serveru

		public GResultDto KontrolaGenerovaniSIP()
		{
			string dir = (Db.GetParameter("spi_sip_dir") ?? string.Empty).Trim();
			int chyba = dir.Length == 0 ? 23120032 : !Directory.Exists(dir) ? 23120033 : 0;
			return new GResultDto { Vysledek = chyba == 0 ? TypVysledkuOperace.Success : TypVysledkuOperace.Error, Info = chyba == 0 ? dir : Text(chyba) };
		}

		public GGenerovaniSIPResponseDto GenerovatSIP(GGenerovaniSIPReguestDto request)
		{
			GResultDto kontrola = KontrolaGenerovaniSIP();
			if (kontrola.Vysledek != TypVysledkuOperace.Success)
				throw new GNonFatalException(kontrola.Info);
			string nazev;
			GString[] roots;
			byte[] data = GSipServer.Zip(request?.ixp, "SIP", true, null, out nazev, out roots);
			File.WriteAllBytes(Path.Combine(kontrola.Info, nazev += ".zip"), data);
			return new GGenerovaniSIPResponseDto { nazev = nazev };
		}

		/// <summary>Info = SIP entity již byl vygenerován, Success = dosud ne.</summary>
		public GResultDto KontrolaStavuGenerovaniSIP(GString ixp)
		{
			Objekt(ixp);
			bool je = Find("spisip", "ixp", ixp) != null;
			return new GResultDto { Vysledek = je ? TypVysledkuOperace.Info : TypVysledkuOperace.Success, Info = Text(je ? 23120254 : 23120151, ixp) };
		}

		public bool GenerovatSIPDleStavuGenerovani(GString ixp)
		{
			if (KontrolaStavuGenerovaniSIP(ixp).Vysledek != TypVysledkuOperace.Success)
				return false;
			GenerovatSIP(new GGenerovaniSIPReguestDto { ixp = ixp });
			return true;
		}

		#endregion SIP na serveru
	}
}
