/*
 * Client-side front end for archive (spisovna) actions. Nearly every public method passes its
 * arguments straight to one IGAkceVeSpisovne object, which is created in the constructor and bound
 * to UserProcess. A few methods do their own work on top of those calls: checks before lending and
 * before handing over packages, export of a package's content ids to a text file, metadata
 * deletion after the shredding procedure, and SIP and DIP package generation. Helper objects and
 * database parameters are created or read on first use and then cached. SIP generation keeps state
 * on the instance (the last generation type, the target folder and a result dictionary) and shares
 * that dictionary through GWflClientCommon.LogInfo.
 */
using Telvovio.General;
using Telvovio.Gin.Interface;
using Telvovio.Wfl.Interface;
using System;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Wfl.Client;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Telvovio.Spi.Interface;
using System.Reflection;

namespace Telvovio.Spi.Client
{
    /// <summary>
    /// Each instance holds one server logic object and its own lazily built helpers. The SIP state
    /// below belongs to the instance, so calling GenerujSIPBalik repeatedly on one instance carries
    /// the last type, the folder and the result log from one call to the next.
    /// </summary>
    public class GAkceVeSpisovne : GAppLogicClient
    {
        /// <summary>
        /// Static logger shared by all instances. The debug traces in SIP generation, the package
        /// mark setting and the link checks write to it.
        /// </summary>
        private static readonly IGLogger Log = GLogManager.CurrentClassLogger();

        /// <summary>
        /// GInt16.Null marks "not loaded yet", so SpiNapojGdu reads the database parameter only on
        /// its first access.
        /// </summary>
        private GInt16 m_SpiNapojGdu = GInt16.Null;
        private IGBalik m_BalikAppLogicInst;
        private GKontrolaMetadat m_KontrolaMetadat;
        private readonly IGAkceVeSpisovne m_oAppLogic;
        private GSpiGlobal m_GSpiGlobal;
        /// <summary>
        /// Passed to GResources.GetResourceText so that the numbered messages are looked up in this
        /// library's resources.
        /// </summary>
        private static Assembly ThisAssembly
        {
            get
            {
                return typeof(GAkceVeSpisovne).Assembly;
            }
        }

        public IGBalik BalikAppLogicInst
        {
            get
            {
                // The package service object is created through a GServiceClient bound to
                // UserProcess on first access. It is then reused for every content listing in this
                // class: the export, the deletion after shredding and the SIP decision.
                if (m_BalikAppLogicInst == null)
                {
                    m_BalikAppLogicInst = new GServiceClient(UserProcess).CreateObject<IGBalik>();
                }

                return m_BalikAppLogicInst;
            }
        }

        protected GKontrolaMetadat KontrolaMetadatInst
        {
            get
            {
                // Built on first use and cached. GenerujSIPBalik calls its KontrolaMetadat before
                // generating any package.
                if (m_KontrolaMetadat == null)
                    m_KontrolaMetadat = new GKontrolaMetadat(UserProcess);

                return m_KontrolaMetadat;
            }
        }

        private GSpiGlobal SpiGlobalInst
        {
            get
            {
                // Created on first access with the current UserProcess and reused afterwards.
                if (m_GSpiGlobal == null)
                    m_GSpiGlobal = new GSpiGlobal(UserProcess);

                return m_GSpiGlobal;
            }
        }

        GBoolean m_spigduPrimar = GBoolean.Null;
        private GBoolean SpiGduPrimar
        {
            get
            {
                // Read once and cached. The value is true when the database parameter
                // spi_gdu_primar reads as 0 and false for any other value.
                if (m_spigduPrimar == GBoolean.Null)
                    m_spigduPrimar = UserProcess.Configuration.GetDatabaseParameter("spi_gdu_primar", 0) == 0;
                return m_spigduPrimar;
            }
        }

        private GInt16 SpiNapojGdu
        {
            get
            {
                // Loaded once. After the first read IsNull is false, so the stored value is
                // returned without asking the configuration again.
                if (m_SpiNapojGdu.IsNull)
                    m_SpiNapojGdu = new GInt16(UserProcess.Configuration.GetDatabaseParameter("spi_napoj_gdu", 0));
                return m_SpiNapojGdu;
            }
        }

        #region Spolu s Application serverem – automatické ukládání SIP

        /// <summary>
        /// GenerujSIPBalik sets this to the trimmed target folder. ResolveResult joins it with the
        /// generated file names when packages are kept locally.
        /// </summary>
        public string SlozkaProUkladaniSIP { get; set; }

        GBoolean m_UkladatSIPBalickyNaLocal = GBoolean.Null;
        public GBoolean UkladatSIPBalickyNaLocal
        {
            get
            {
                // Null means "not decided", and the next read copies the shared GWflClientCommon
                // setting. GenerujSIPBalik puts Null back when the generation type changes, which
                // forces a fresh copy, and sets true for the PouzePlocha type.
                if (m_UkladatSIPBalickyNaLocal == GBoolean.Null)
                    m_UkladatSIPBalickyNaLocal = GWflClientCommon.UkladatSIPBalickyNaLocal;
                return m_UkladatSIPBalickyNaLocal;
            }
            set
            {
                m_UkladatSIPBalickyNaLocal = value;
            }
        }

        /// <summary>
        /// Records the type used by the previous GenerujSIPBalik call. A different type on the next
        /// call resets UkladatSIPBalickyNaLocal. The starting value is UzivatelskePodleKonfigurace.
        /// </summary>
        protected Wfl.Interface.TypGenerovanehoBalickuDlePrijemce TypPosledniGenerovaniSIP { get; set; } = Wfl.Interface.TypGenerovanehoBalickuDlePrijemce.UzivatelskePodleKonfigurace;

        /// <summary>
        /// Results keyed by entity id. GenerujSIPBalik replaces this dictionary with
        /// GWflClientCommon.LogInfo at the start and writes it back at the end. Results therefore
        /// build up across calls, and an id already present is not generated again.
        /// </summary>
        public Dictionary<GString, GResultInfo> ResultInfoAkci { get; set; } = new Dictionary<GString, GResultInfo>();

        #endregion Spolu s Application serverem – automatické ukládání SIP

        public GAkceVeSpisovne(GUserProcess userProcess) : base(userProcess)
        {
            // The server logic object is created once per instance, and almost every method below
            // forwards to it unchanged.
            m_oAppLogic = (IGAkceVeSpisovne)UserProcess.CreateObject(typeof(IGAkceVeSpisovne));
        }

        /// <summary>
        /// parametry mazani v DG
        /// </summary>
        public GDbParamsZnovuSmazani GetGDbParamsZnovuSmazani()
        {
            // Each of the ten deletion parameters is read as a string with "0" passed as the
            // second argument. The object is built on the client, and its type matches the second
            // argument of ZnovuSmazatEntity.
            var parZnSm = new GDbParamsZnovuSmazani();
            parZnSm.spi_del_trans_l = UserProcess.Configuration.GetDatabaseParameter("spi_del_trans_l", "0");
            parZnSm.gin_del_wflsepx = UserProcess.Configuration.GetDatabaseParameter("gin_del_wflsepx", "0");
            parZnSm.gin_del_wfldprj = UserProcess.Configuration.GetDatabaseParameter("gin_del_wfldprj", "0");
            parZnSm.gin_del_wflspio = UserProcess.Configuration.GetDatabaseParameter("gin_del_wflspio", "0");
            parZnSm.gin_del_wflvpis = UserProcess.Configuration.GetDatabaseParameter("gin_del_wflvpis", "0");
            parZnSm.gin_del_wflvspe = UserProcess.Configuration.GetDatabaseParameter("gin_del_wflvspe", "0");
            parZnSm.gin_del_sslspid = UserProcess.Configuration.GetDatabaseParameter("gin_del_sslspid", "0");
            parZnSm.gin_del_ginsvla = UserProcess.Configuration.GetDatabaseParameter("gin_del_ginsvla", "0");
            parZnSm.gin_del_dalsi = UserProcess.Configuration.GetDatabaseParameter("gin_del_dalsi", "0");
            parZnSm.gin_del_agendpr = UserProcess.Configuration.GetDatabaseParameter("gin_del_agendpr", "0");

            return parZnSm;
        }

        /// <summary>
        /// PURPOSE: Promazat data, ktera pocitiadlo sslpocd eviduje v entite spitkon a je az
        /// po spojeni se w
        /// HISTORY:
        /// 22.03.2005 - Created
        /// </summary>
        public void PromazSpitkon()
        {
            m_oAppLogic.PromazSpitkon();
        }

        /// <summary>
        /// PURPOSE: vypujcit ze spisovny
        /// HISTORY:
        /// 27.12.2007 - Created
        /// </summary>
        /// <param name="row"></param>
        public GString VypujcitZeSpisovny(GVypujceniDto row)
        {
            return m_oAppLogic.VypujcitZeSpisovny(row);
        }

        /// <summary>
        /// PURPOSE: Podat zadost o vypujceni ze spisovny (pro BIP)
        /// HISTORY:
        /// 06.10.2010 - Created
        /// </summary>
        /// <param name="_model">Model objektu</param>
        /// <returns>Id vypujceni pro BIP</returns>
        public GString PodatZadostOVypujceniZeSpisovny(GEntitaKVypujceniInfoDto _model)
        {
            return m_oAppLogic.PodatZadostOVypujceniZeSpisovny(_model);
        }

        /// <summary>
        /// PURPOSE: Kontrola zda-li lze vypujcit ze spisovny
        /// HISTORY:
        /// 15.02.2008 - Created
        /// </summary>
        /// <param name="_entitainfo">Info o entite</param>
        /// <param name="_info">Info o nevyhovujicim stavu entity, neni-li zaznamenana, je prazdny</param>
        public bool JeMozneVypujcitZeSpisovny(GEntitaKVypujceniInfoDto _entitainfo, out string _info)
        {
            // podmínky mohou být různé
            // KAŽDOU podmínku nutno zvlášť otestovat
            // POZOR : neni-li mozno provest daleji akci, metoda vrati false

            // entita nesmi byt vyrizena
            if (!IGSpiCommon.JeMozneVypujcitEntituZeSpisovny(
                IGSpiCommon.GetSpicsulByStavSul(_entitainfo.stav_sul), out _info))
                return false;

            // entita nesmi mit nastaveny priznak vypujceni
            if (!IGSpiCommon.JeMozneVypujcitEntituZeSpisovny(
                IGSpiCommon.GetSpicvypByPrizVyp(_entitainfo.priz_vyp), ref _info))
                return false;

            // Both checks passed. The first check fills _info through out and the second receives
            // it by ref. The text is cleared here so that a true result always comes with an empty
            // _info.
            _info = string.Empty;
            return true;
        }

        /// <summary>
        /// PURPOSE: uloha Exportovat obsah spisovehozapisu do souboru
        /// HISTORY:
        /// 2008_04_150 - Created
        /// </summary>
        /// <param name="_selectedID">Multicid do spisu ze zobrazeneho stromu</param>
        /// <param name="_filePath">Cesta k souboru pro vystup</param>
        public void SaveSeznamIxpObsahuBalikuToFile(GString[] _selectedID, string _filePath)
        {
            // File.CreateText creates the file or overwrites an existing one. For each selected id
            // that is not null or empty, the package content is listed and each content row's ixp
            // is written on its own line. The file therefore holds the ids grouped in selection
            // order.
            try
            {
                using (StreamWriter oWriter = File.CreateText(_filePath))
                {
                    foreach (GString sur in _selectedID)
                    {
                        if (!sur.IsNullOrEmpty)
                        {
                            GGetObsahBalikuFilterUdaje filter = IGSpiCommon.GetObsahBalikuFilterRequest(
                                                        sur, false, true, false, false);//true - hledame dole ,false - ne v interne nasl.
                            // Only the Data list of the service response is used. Each row's ixp
                            // becomes one output line.
                            IList<GObsahBalikuDto> obsahBalikuList = BalikAppLogicInst.ListObsahBaliku(filter).Data;
                            foreach (GObsahBalikuDto obsahBalikuRow in obsahBalikuList)
                            {
                                oWriter.WriteLine(obsahBalikuRow.ixp.ToString());
                            }
                        }
                    }
                }
            }
            catch (GException exc)
            {
                throw exc;
            }
            catch (Exception e)
            {
                // Any other failure, such as an I/O error while creating or writing the file, is
                // wrapped in a GException with this message pair. A GException raised inside
                // passes on to the caller.
                throw new GException(23100501, 23120054, e);
            }
        }

        /// <summary>
        /// PURPOSE: uloha pridat entity, pro ktere chce v kUdalosti naplnit dalsi udalost dat_prijeti
        /// HISTORY:
        /// 03.09.2007 - Created
        /// </summary>
        /// <param name="_ixp">Id entity ke kontrole</param>
        public bool JeEntitaVhodnaKNacteniDatZNDA(GString _ixp)
        {
            return m_oAppLogic.JeEntitaVhodnaKNacteniDatZNDA(_ixp);
        }

        /// <summary>
        /// PURPOSE: Znovu promaze entity v neaktivních tabulkách
        /// HISTORY:
        /// 14.07.2012 - Created
        /// </summary>
        public void ZnovuSmazatEntity(GNeaktivDokSpisDto _dto, GDbParamsZnovuSmazani _params)
        {
            m_oAppLogic.ZnovuSmazatEntity(_dto, _params);
        }

        public GDokSpisKeSmazaniDto GetDto(GNeaktivniDokSpisDataSet.SeznamRow _row)
        {
            // Copies the seven columns the deletion DTO needs from the dataset row. No other
            // column of the row is carried over.
            GDokSpisKeSmazaniDto dto = new GDokSpisKeSmazaniDto()
            {
                ixp = _row.ixp,
                dat_zmena = _row.dat_zmena,
                typ_duv_del = _row.typ_duv_del,
                status_pis = _row.status_pis,
                priz_neevid = _row.priz_neevid,
                priz_spis = _row.priz_spis,
                ixs_spi = _row.ixs_spi
            };

            return dto;
        }

        /// <summary>
        /// PURPOSE: pripadny prebirajici refMetoda, tu bude volat i programatorske rozhrani
        /// HISTORY:
        /// 06.03.2005 - Created
        /// </summary>
        public void PridelitBalikSpisovne(GString ixsBaliku, GString ixsSpiDo, GDateTime datZmena)
        {
            m_oAppLogic.PridelitBalikSpisovne(ixsBaliku, ixsSpiDo, datZmena);
        }

        /// <summary>
        /// PURPOSE: refMetoda, tu bude volat i programatorske rozhrani
        /// HISTORY:
        /// 08.03.2005 - Created
        /// </summary>;
        public void ZrusitPrideleniBalikuSpisovne(GString ixsBaliku, GDateTime datZmena)
        {
            m_oAppLogic.ZrusitPrideleniBalikuSpisovne(ixsBaliku, datZmena);
        }

        public void KontrolaPredPredanim(GString ixsBaliku, GString ixsSUOd, GString ixsFunOd)
        {
            m_oAppLogic.KontrolaPredPredanim(ixsBaliku, ixsSUOd, ixsFunOd);
        }

        /// <summary>
        /// Runs the handover check for every selected row and does not stop at ordinary rejections.
        /// The package id comes from the row's ixs_zup column, and the same SU and function ids are
        /// used for every row. After the loop, any rejection raises one GNonFatalException, so a
        /// normal return is always true.
        /// </summary>
        public bool KontrolaPredPredPredanimBaliku(List<DataRow> _SelectedRow, GString _ixsSU, GString _ixsFun)
        {
            bool bExist = false;
            foreach (var selectedRow in _SelectedRow)
            {
                try
                {
                    // A passing row gets the value 2 in the marker column named by IGWflCommon. A
                    // row is marked only after its check returned without throwing.
                    KontrolaPredPredanim(new GString(selectedRow["ixs_zup"].ToString()), _ixsSU, _ixsFun);
                    selectedRow[IGWflCommon.GetColumnNamePriznakuOznaceni()] = 2;
                }
                catch (GNonFatalException exc)
                {
                    bExist = true;
                    // A GNonFatalException is an expected rejection. The row is marked as not done
                    // with the short message, bExist remembers the rejection, and the loop goes on
                    // with the next row.
                    GWflClientGridBaseCommon.SetRowJakoNeprovedeny(selectedRow, exc.ShortMessage);
                }
                catch (Exception e)
                {
                    GWflClientGridBaseCommon.SetRowJakoNeprovedeny(selectedRow, e.Message);
                    // An unexpected exception marks its row, then stops the whole loop through the
                    // wrapped GException. Rows after it are left without any mark.
                    throw new GException(23100129, 23120054, e);
                }
            }
            if (bExist)
            {
                // Raised after all rows have been processed, so every row already carries either
                // the success mark or its own failure text.
                throw new GNonFatalException(GResources.GetResourceText(GAkceVeSpisovne.ThisAssembly, 23120122, true));
            }
            return (!bExist);
        }

        /// <summary>
        /// PURPOSE: refMetoda, tu bude volat i programatorske rozhrani
        /// HISTORY:
        /// 08.03.2005 - Created ;
        /// </summary>
        /// <param name="ixsBaliku">ixs baliku, kde se meni misto ulozeni</param>
        /// <param name="umisteni">GUlozeniDto umisteni, GUlozeniDto nemusi byt pracovni datovy typ,
        /// napr. ixs ulozeni se mstase stejna</param>
        /// <param name="datZmena">datum zmeny, E-se meni promena, ktera prebira i hodnotu datu zmeny z DB</param>
        public void ZmenaUloznehoMista(GString ixsBaliku, GUlozeniDto umisteni, GDateTime datZmena)
        {
            // ResolveUlozeni takes the location by ref and may replace it. The server therefore
            // receives the resolved value, not necessarily the object the caller passed.
            GSpiClientCommon.ResolveUlozeni(ref umisteni);
            m_oAppLogic.ZmenaUloznehoMista(ixsBaliku, umisteni, datZmena);
        }

        public void VyjmutiZUloznehoMista(GString ixsBaliku, GDateTime datZmena)
        {
            m_oAppLogic.VyjmutiZUloznehoMista(ixsBaliku, datZmena);
        }

        /// <summary>
        /// PURPOSE: Metoda pro vraceni akce zbalicek/zentita ztracen ze skartacniho rizeni (ve stavu-skartace)
        /// HISTORY:
        /// 23.03.2012 - Created
        /// </summary>
        /// <param name="ixs">Id entity ke vraceni akce</param>
        /// <param name="rezim">Rezim prace -- 1-zbalicek/0-entita</param>
        /// <param name="datZmena">Dat zmena ke kontrole jedinecnému pristupu k datum</param>
        public void VratitZtracenyZeSpisovny(GString ixs, GInt16 rezim, GDateTime datZmena)
        {
            m_oAppLogic.VratitZtracenyZeSpisovny(ixs, rezim, datZmena);
        }

        /// <summary>
        /// PURPOSE: Metoda pro provedeni akce ztracen v rezimu zbalicek/zentita (ve stavu-skartace)
        /// HISTORY:
        /// 23.03.2012 - Created
        /// </summary>
        /// <param name="ixs">Id entity ke ztraceni</param>
        /// <param name="rezim">Rezim prace -- 1-zbalicek/0-entita</param>
        /// <param name="datZmena">Dat zmena ke kontrole jedinecnému pristupu k datum</param>
        public void ZtratitZeSpisovny(GString ixs, GInt16 rezim, GDateTime datZmena)
        {
            m_oAppLogic.ZtratitZeSpisovny(ixs, rezim, datZmena);
        }

        /// <summary>
        /// PURPOSE: akce s vypujckami
        /// HISTORY:
        /// 15.11.2007 - Created
        /// </summary>
        public void AkceSVypujckou(GString ixsVyp, TypAkceSVypujckami typAkce, string duvod = "")
        {
            // The reason is trimmed before it is wrapped. A null reason stays null through ?. and
            // is wrapped as GString from null. The default empty reason gives an empty GString.
            m_oAppLogic.AkceSVypujckou(ixsVyp, typAkce, new GString(duvod?.Trim()));
        }

        /// <summary>
        /// PURPOSE: Metoda pro zmenu skartacniho znaku do entity spisovy-zapis
        /// PARAMS:
        ///   ixsZup - ixs zapisu, kde se meni znak
        /// HISTORY: 18.07.2007 - Created
        /// </summary>
        public void ZmenitSkartacniZnak(GString ixsZup, GString skartZnak, GDateTime datZmena)
        {
            m_oAppLogic.ZmenitSkartacniZnak(ixsZup, skartZnak, datZmena);
        }

        public void PremistitDokSpis(GString ixp, GString ixsZupOld, GString ixsZupNew)
        {
            m_oAppLogic.PremistitDokSpis(ixp, ixsZupOld, ixsZupNew);
        }

        public void InsertSsltprd(GString[] pids)
        {
            m_oAppLogic.InsertSsltprd(pids);
        }

        public void InsertSpitspi(GString[] pids)
        {
            m_oAppLogic.InsertSpitspi(pids);
        }

        public void PrepoctiVse(GString ixsZup, GString ixsSUVlastnika, out int rok_skartace_new, out int rok_predani_spra_new, out string rozsah_new)
        {
            m_oAppLogic.PrepoctiVse(ixsZup, ixsSUVlastnika, out rok_skartace_new, out rok_predani_spra_new, out rozsah_new);
        }

        public void PrepoctiRokSkartace(GString ixsZup, GString ixsSUVlastnika, out int rok_skartace_new, out int rok_predani_spra_new)
        {
            m_oAppLogic.PrepoctiRokSkartace(ixsZup, ixsSUVlastnika, out rok_skartace_new, out rok_predani_spra_new);
        }

        public GString GetIxsIsu(GString ixsSpi)
        {
            return m_oAppLogic.GetIxsIsu(ixsSpi);
        }

        public GElSouboryDokSpisDataSet.SeznamDataTable SeznamEleSouboruDokSpis(GSbernyArchBalikDokSpisDataSet.SeznamDataTable pids, params GFilter<FilElSoubory>[] filters)
        {
            return m_oAppLogic.SeznamEleSouboruDokSpis(pids, filters);
        }

        public void VymazatTempTabulky()
        {
            m_oAppLogic.VymazatTempTabulky();
        }

        public void SmazFilesDleSpitdel(out string _report, out string _error)
        {
            m_oAppLogic.SmazFilesDleSpitdel(out _report, out _error);
        }

        public GServiceListResponse<GDeleteFileDto> GetSpitdelData(params GFilter<FilSpitdel>[] filters)
        {
            // The params array of filters is turned into a service list request by an explicit
            // cast before the call.
            return m_oAppLogic.GetSpitdelData((GServiceListRequest<FilSpitdel>)filters);
        }

        public GServiceListResponse<GDeleteFileDto> GetDataKeSmazani()
        {
            return m_oAppLogic.GetDataKeSmazani();
        }

        public GServiceListResponse<GDeleteFileDto> GetDataAktualneKeSmazani()
        {
            return m_oAppLogic.GetDataAktualneKeSmazani();
        }

        public GServiceListResponse<GDeleteFileDto> GetDataDriveNesmazana()
        {
            return m_oAppLogic.GetDataDriveNesmazana();
        }

        public GSpitdelDataSet.SeznamDataTable GetFilesToDelete()
        {
            var filters = new List<GFilter<FilSpitdel>>();
            // Convenience form: builds one filter, priz_del equal to KeSmazani, and passes it to
            // the params overload below. That overload forwards it to the server as it is.
            filters.Add<FilSpitdel, GInt16>(FilSpitdel.priz_del, OperatorEnum.equal, new GInt16((int)SpicdeuEnum.KeSmazani));
            return GetFilesToDelete(filters.ToArray());
        }

        public GSpitdelDataSet.SeznamDataTable GetDeletedFiles(params GFilter<FilWflsulo>[] filters)
        {
            return m_oAppLogic.GetDeletedFiles(filters);
        }

        public void UpdatePrizDelVeSpitdel(GString _ixsUlo, SpicdeuEnum _priznak)
        {
            m_oAppLogic.UpdatePrizDelVeSpitdel(_ixsUlo, _priznak);
        }

        public GSpitdelDataSet.SeznamDataTable GetFilesToDelete(params GFilter<FilSpitdel>[] filters)
        {
            return m_oAppLogic.GetFilesToDelete(filters);
        }

        public void SmazFileFyzicky(GDeleteFileDto row)
        {
            m_oAppLogic.SmazFileFyzicky(row);
        }

        public void OznacSouborJakoSmazany(GString _ixsUlo)
        {
            m_oAppLogic.OznacSouborJakoSmazany(_ixsUlo);
        }

        public void ZapisDuvodChybyMazani(GDeleteFileDto row, string _error)
        {
            // Only the file's ixs_ulo from the row is sent, together with the error text. The
            // other DTO fields stay on the client.
            m_oAppLogic.ZapisDuvodChybyMazani(row.ixs_ulo, _error);
        }

        public GResultInfo MazaniMetadatDleTempTabulky(GString[] _pids, TypOperaceMazaniMetadat _typ)
        {
            return m_oAppLogic.MazaniMetadatDleTempTabulky(_pids, _typ);
        }

        public void SmazDataElPodani(GString _ixbElPodani, GDateTime _datZmena)
        {
            m_oAppLogic.SmazDataElPodani(_ixbElPodani, _datZmena);
        }

        /// <summary>
        /// Deletes the metadata of a package's content after the shredding procedure. The content
        /// is listed with all four filter flags false, checked if _sKontrolou is set, and then
        /// deleted row by row. _report carries the text of the last step that ran, because
        /// SmazatMetadata starts its own report empty.
        /// </summary>
        public GBoolean VymazatDataPoSkartRizenim(GString _ixsZup, bool _sKontrolou, out string _report)
        {
            GBoolean ret = GBoolean.Null;
            try
            {
                _report = string.Empty;
                IList<GObsahBalikuDto> obsahBalikuList
                    = BalikAppLogicInst.ListObsahBaliku(IGSpiCommon.GetObsahBalikuFilterRequest(
                                                            _ixsZup, false, false, false, false)).Data;
                // An empty package is not an error. It returns false with a resource message in
                // _report, and no check or deletion runs.
                if (obsahBalikuList.Count == 0)
                {
                    _report = GResources.GetResourceText(ThisAssembly, 23120180, true);
                    ret = false;
                }
                else
                {
                    if (_sKontrolou)
                        ret = KontrolaPredSmazanim(obsahBalikuList, out _report);
                    else
                        ret = true;

                    // Only an explicit true goes on to deletion. GBoolean.Null from the check
                    // (archived rows without an external archive id) and false both skip deletion
                    // and are returned as they are.
                    if (ret == (GBoolean)true)
                    {
                        // True only when SmazatMetadata reports Success, which means every row was
                        // deleted. Info or Error gives false.
                        ret = SmazatMetadata(obsahBalikuList, out _report) == TypVysledkuOperace.Success;
                    }
                }
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100469, 23120054, e);
            }
            return ret;
        }

        /// <summary>
        /// Works in two passes. The first pass returns false, naming the row's ixp, for the first
        /// row whose state is not Archivovano, SkartovanoSpisy, MimorSkartovanoSpisy or
        /// MimorSkartovano. The second pass runs only when every row passed, and returns
        /// GBoolean.Null for the first Archivovano or MimorSkartovanoSpisy row with an empty
        /// id_ext_arch. An empty list gives true.
        /// </summary>
        public GBoolean KontrolaPredSmazanim(IList<GObsahBalikuDto> rows, out string _report)
        {
            _report = string.Empty;
            try
            {
                SpicsulEnum stavSul;
                foreach (GObsahBalikuDto row in rows)
                {
                    stavSul = IGSpiCommon.GetSpicsulByStavSul(row.stav_sul.Value);
                    if (stavSul != SpicsulEnum.Archivovano && stavSul != SpicsulEnum.SkartovanoSpisy && stavSul != SpicsulEnum.MimorSkartovanoSpisy && stavSul != SpicsulEnum.MimorSkartovano)
                    {
                        _report = GResources.GetResourceText(ThisAssembly, 23120179, row.ixp);
                        return false;
                    }
                }

                foreach (GObsahBalikuDto row in rows)
                {
                    stavSul = IGSpiCommon.GetSpicsulByStavSul(row.stav_sul.Value);
                    if ((stavSul == SpicsulEnum.Archivovano || stavSul == SpicsulEnum.MimorSkartovanoSpisy) && row.id_ext_arch.IsNullOrEmpty)
                    {
                        // The Null result is a third outcome, different from false. It tells
                        // VymazatDataPoSkartRizenim to stop without deleting, and the report joins
                        // two resource texts on separate lines.
                        _report = GResources.GetResourceText(ThisAssembly, 23120186, true) + Environment.NewLine + GResources.GetResourceText(23120255);
                        return GBoolean.Null;
                    }
                }
                return true;
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100494, 23120054, e);
            }
        }

        /// <summary>
        /// Counts successes and failures and works out the result again after every row. No success
        /// gives Info, successes with no failure give Success, and a mix gives Error. Example: A
        /// ok, B fails, C ok gives 2 and 1, so Error; three failures give Info. An empty list
        /// returns Info.
        /// </summary>
        public TypVysledkuOperace SmazatMetadata(IList<GObsahBalikuDto> rows, out string _report)
        {
            _report = string.Empty;
            try
            {
                int pocetOK = 0;
                int pocetChyb = 0;
                TypVysledkuOperace result = TypVysledkuOperace.Info;
                foreach (GObsahBalikuDto row in rows)
                {
                    // Each row's error text is appended to _report by SmazatMetadataEntity. A
                    // failed row does not stop the remaining rows.
                    if (SmazatMetadataEntity(row, ref _report))
                        pocetOK++;
                    else
                        pocetChyb++;

                    if (pocetOK == 0)
                        result = TypVysledkuOperace.Info;
                    else if (pocetChyb == 0)
                        result = TypVysledkuOperace.Success;
                    else
                        result = TypVysledkuOperace.Error;
                }
                return result;
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100495, 23120054, e);
            }
        }

        public bool SmazatMetadataEntity(GObsahBalikuDto row, ref string _report)
        {
            string errText = string.Empty;
            bool ret = false;
            try
            {
                // The deletion reason is derived from the row's stav_sul, and the operation type
                // is the enum's default value. Row id and change date are passed on as they are.
                ret = MazaniMetadat(row.ixp, row.dat_zmena, IGSpiCommon.GetTypDuvDelByStavSul(row.stav_sul), default(TypOperaceMazaniMetadat), out errText);
            }
            catch (GNonFatalException exc)
            {
                // A GNonFatalException counts as a failed row, with its trimmed short message
                // reported. Other GExceptions still propagate and end the whole batch.
                errText = exc.ShortMessage.Trim();
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100471, 23120054, e);
            }

            // Text is appended only when there is some, each piece followed by a new line. The
            // report therefore builds up one line per failing row.
            if (errText != string.Empty)
                _report = _report + errText + Environment.NewLine;

            return ret;
        }

        public bool KontrolaPredSmazanimMetadat(GString _ixp, Wfl.Interface.WflctddEnum _typSmazani, out string _errText)
        {
            return m_oAppLogic.KontrolaPredSmazanimMetadat(_ixp, _typSmazani, out _errText);
        }

        public void KontrolaArchivacePredMazanim(GString _ixp)
        {
            m_oAppLogic.KontrolaArchivacePredMazanim(_ixp);
        }

        public bool MazaniMetadat(GString _ixp, GDateTime _datZmena, Wfl.Interface.WflctddEnum _typSmazani, TypOperaceMazaniMetadat _typOperace, out string _errText)
        {
            return m_oAppLogic.MazaniMetadat(_ixp, _datZmena, _typSmazani, _typOperace, out _errText);
        }

        #region GenerovatSIP

        public Interface.GGenerovaniSIPResponseDto GenerovatSIP(Interface.GGenerovaniSIPReguestDto _imputDto)
        {
            return m_oAppLogic.GenerovatSIP(_imputDto);
        }

        #endregion GenerovatSIP

        #region MazatMetadata
        public Wfl.Interface.GResponseBaseDto MazatMetadata(Interface.GMazaniMetadatReguestDto _imputDto)
        {
            return m_oAppLogic.MazatMetadata(_imputDto);
        }
        #endregion MazatMetadata

        #region GenerSIP

        public GResultDto KontrolaGenerovaniSIP()
        {
            return m_oAppLogic.KontrolaGenerovaniSIP();
        }

        /// <summary>
        /// Generates the SIP package for one entity id and returns true only when the metadata
        /// check passed, at least one package came out clean and none reported an error.
        /// _newFileName and _outHlaska carry the generator's file name and the collected messages.
        /// Every generated id and root id is recorded in ResultInfoAkci for later calls.
        /// </summary>
        public bool GenerujSIPBalik(GString _ixp, Wfl.Interface.TypGenerovanehoBalickuDlePrijemce _typGenerovaniSIP
                                    , string _slozkaProGenerovani, out string _newFileName, out string _outHlaska)
        {
            try
            {
                bool ret = true;
                _outHlaska = string.Empty;
                _newFileName = string.Empty;

                // Switching type between calls drops the cached local-saving flag, so it is read
                // again from the shared setting unless PouzePlocha sets it below.
                if (TypPosledniGenerovaniSIP != _typGenerovaniSIP)
                {
                    UkladatSIPBalickyNaLocal = GBoolean.Null;
                    TypPosledniGenerovaniSIP = _typGenerovaniSIP;
                }

                // Takes over the result log kept in GWflClientCommon.LogInfo. Ids handled by
                // earlier calls are then recognised by this one.
                ResultInfoAkci = GWflClientCommon.LogInfo;
                Log.Debug("GenerujSIPBalik:GenerujSIPBalik START 23100487/0,  _ixp: {0}", _ixp);
                GResultInfo l_ResultInfo;
                // An id already in the log is not generated again. The call returns false with the
                // stored error text, or with a resource message naming the id when no error was
                // stored.
                if (ResultInfoAkci.TryGetValue(_ixp, out l_ResultInfo))
                {
                    Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/1,  _ixp: {0}, jiz bylo generovano", _ixp);
                    ret = false;
                    if (l_ResultInfo.ErrorText != null)
                    {
                        _outHlaska = l_ResultInfo.ErrorText;
                    }
                    else
                    {
                        _outHlaska = GResources.GetResourceText(23120254, _ixp);
                    }
                }
                else
                {
                    Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/2,  _ixp: {0}, _slozkaProGenerovani: {1}", _ixp, _slozkaProGenerovani);

                    // The trimmed folder is kept on the instance for ResolveResult, which needs it
                    // to build full paths of locally kept packages.
                    _slozkaProGenerovani = _slozkaProGenerovani.Trim();
                    SlozkaProUkladaniSIP = _slozkaProGenerovani;

                    bool l_bRovnouOvCopirovat = true; bool l_bUlozitNADisk = true;// out da se pouzit pro vnitrek generatoru
                    // PouzePlocha always keeps the package locally and clears the disk-saving
                    // flag. Every other type keeps both flags true and the configured local-saving
                    // choice.
                    if (_typGenerovaniSIP == Wfl.Interface.TypGenerovanehoBalickuDlePrijemce.PouzePlocha)// rucni mod
                    {
                        UkladatSIPBalickyNaLocal = true;
                        l_bUlozitNADisk = false;
                        Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/3,  _ixp: {0}, _slozkaProGenerovani: {1}, l_bUlozitNADisk: {2}"
                            , _ixp, _slozkaProGenerovani, UkladatSIPBalickyNaLocal);
                    }

                    // An empty id is rejected only at this point, after the log lookup and the
                    // folder handling.
                    if (_ixp.IsNullOrEmpty)
                        throw new GArgumentNullException(23100048);

                    bool l_otlaceni = _typGenerovaniSIP != Wfl.Interface.TypGenerovanehoBalickuDlePrijemce.PouzePlocha;//ignoruj otlaceni balicku 
                    // Files are placed into the package for every type except PouzePlocha.
                    GSip l_objSip = new GSip(UserProcess) { VkladatSoubory = l_otlaceni };

                    Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/4,  _ixp: {0}, _slozkaProGenerovani: {1}, l_bUlozitNADisk: {2}"
                            , _ixp, _slozkaProGenerovani, UkladatSIPBalickyNaLocal);

                    // Result informace o vygenerovaných balicích
                    List<GSipGenerationInfo> l_SipGenerationInfos = new List<GSipGenerationInfo>();

                    // The metadata check must pass before anything is generated. Its message lands
                    // in _outHlaska, and a failure skips straight to the failure prefix added
                    // below.
                    ret = KontrolaMetadatInst.KontrolaMetadat(_ixp, TypWflObjektu.wflSpisovyBalik, new GInt16(2), new GInt16(1), out _outHlaska);
                    if (ret)
                    {
                        if (UkladatSIPBalickyNaLocal)
                        {
                            bool l_evidovano = true;
                            // On an application server the package is not registered, and the
                            // generator gets an empty folder. The result comes back as a stored
                            // file id or as a stream, and this client writes it into the folder.
                            bool l_JeAppServer = GWflClientCommon.IfAplikacniServer();
                            if (l_JeAppServer)
                            {
                                l_evidovano = false;
                            }
                            GString outFile = GString.Null;
                            MemoryStream outStream = new MemoryStream();
                            l_SipGenerationInfos = l_objSip.VytvoritSipBalicek(_ixp, l_JeAppServer ? string.Empty : _slozkaProGenerovani, out _newFileName, out _outHlaska, out outFile, out outStream
                                , l_bRovnouOvCopirovat, string.Empty, l_bUlozitNADisk, l_evidovano);
                            // A returned file id is saved into the folder through the common
                            // helper. Otherwise a non-empty stream is written to the folder under
                            // the generated name. If both are empty, nothing is written here.
                            if (!outFile.IsNullOrEmpty)
                            {
                                Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/5 _slozkaProGenerovani: {0}", _slozkaProGenerovani);
                                try
                                {
                                    string l_filePath = GWflClientCommon.SaveElSouborNaDisk(outFile, _slozkaProGenerovani, UserProcess);
                                    Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/6 l_filePath: {0}", l_filePath);
                                }
                                catch (GException exc)
                                {
                                    Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/7 exc: {0}", exc.LongMessage);
                                    // A failure while saving the file is logged with its long
                                    // message and then propagates, which ends the call without the
                                    // log being written back.
                                    throw exc;
                                }
                            }
                            else if (outStream.Length > 0)
                            {
                                string l_filePath = Path.Combine(_slozkaProGenerovani, _newFileName.ToString());
                                GIOSupport.StreamToFile(outStream, l_filePath, true);
                                Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/8 l_filePath: {0}", l_filePath);
                            }
                        }
                        else
                        {
                            Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/9 ");
                            // Without local keeping, the generator receives the folder directly,
                            // and its list of generation infos is the only result handled here.
                            l_SipGenerationInfos = l_objSip.VytvoritSipBalicek(_ixp, _slozkaProGenerovani, out _newFileName, out _outHlaska, l_bRovnouOvCopirovat, string.Empty, l_bUlozitNADisk, false);
                        }

                        Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/10 newFileName: {0}, hlaska: {1}", _newFileName, _outHlaska);

                        int l_pocetOK = 0;
                        // With no generation infos the generator's message is dropped. l_pocetOK
                        // then stays 0, so the call fails below with only the prefix message.
                        if (l_SipGenerationInfos.Count == 0)
                        { _outHlaska = string.Empty; }

                        // An info with a non-blank Error turns the result false and adds the line
                        // "PID: <ixp> - <error>"; any other info counts as a success. Example:
                        // infos P1 clean and P2 with error E give l_pocetOK 1, ret false and one
                        // line for P2.
                        foreach (var item in l_SipGenerationInfos)
                        {
                            if ((item.Error != null) && ((item.Error.Trim() != string.Empty)))
                            {
                                ret = false;
                                _outHlaska = _outHlaska + "PID: " + item.Ixp + " - " + item.Error.Trim() + System.Environment.NewLine;
                            }
                            else
                            {
                                l_pocetOK++;
                            }

                            // Every info is recorded under its own id and under each of its root
                            // ids. ResolveResult keeps the first entry per id, so a root shared by
                            // several infos takes the result of the first one.
                            ResolveResult(item.Ixp, item);

                            if (item.Roots != null)
                                foreach (var root in item.Roots)
                                {
                                    ResolveResult(root, item);
                                }
                        }

                        Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/11 _ixp: {0}, lPocetOK: {1}, _outHlaska: {2}", _ixp, l_pocetOK, _outHlaska);
                        // At least one clean package is required, even when no info reported an
                        // error.
                        if (l_pocetOK == 0) ret = false;

                        if (ret)
                        {
                            Log.Debug("GenerujSIPBalik:GenerujSIPBalik 23100487/12 _ixp: {0}, lPocetOK: {1}", _ixp, l_pocetOK);
                            // After success a history entry is added for the id with a resource
                            // text.
                            new GWflhpis(UserProcess).PridejZmenuDoHistorie(_ixp
                            , new GInt16(580)
                            , new GInt16(580)
                            , GResources.GetResourceText(GAkceVeSpisovne.ThisAssembly, 23120188, true));

                            // For types other than PouzePlocha, the external state of the entity
                            // is set to NeexportovanoNeevidovano.
                            if (_typGenerovaniSIP != Wfl.Interface.TypGenerovanehoBalickuDlePrijemce.PouzePlocha)
                            {
                                new GDigitalniSpisovna(UserProcess).UpdateStavExt(_ixp
                                    , SpicsexEnum.NeexportovanoNeevidovano);
                            }
                        }
                    }
                    if (!ret)
                    {
                        // Any failure, including a failed metadata check, puts a resource message
                        // naming the id in front of the collected text.
                        _outHlaska = GResources.GetResourceText(GAkceVeSpisovne.ThisAssembly, 23120140, _ixp) + System.Environment.NewLine + _outHlaska;
                    }

                    // Writes the updated log back, so later calls see the ids handled here. The
                    // branch for an id that is already logged leaves the shared log as it was.
                    GWflClientCommon.LogInfo = ResultInfoAkci;
                }
                return ret;
            }
            catch (GException exc)
            {
                Log.Debug("GenerujSIPBalik:GenerujSIPBalik Exception 23100487/13 GException: {0}", exc);
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100171, 23120054, e);
            }
        }

        /// <summary>
        /// Adds at most one entry per id and never overwrites an existing one. A non-empty file
        /// name makes row.Info the name, joined with SlozkaProUkladaniSIP when packages are kept
        /// locally, with result Success. An error then changes the result to Error and appends " -
        /// " and the trimmed error. An error without a file name gives result Info with only the
        /// error text.
        /// </summary>
        private void ResolveResult(GString _ixp, GSipGenerationInfo item)
        {
            if (!ResultInfoAkci.ContainsKey(_ixp))
            {
                // Stays at the enum's zero value when the info carries neither a file name nor an
                // error.
                TypVysledkuOperace result = 0;
                GResultInfo row = new GResultInfo
                {
                    Ixs = _ixp
                };
                if (item.Filename != string.Empty)
                {
                    row.Info = UkladatSIPBalickyNaLocal ? Path.Combine(SlozkaProUkladaniSIP, item.Filename) : item.Filename;
                    result = TypVysledkuOperace.Success;
                }
                if (!string.IsNullOrEmpty(item.Error))
                {
                    if (result == TypVysledkuOperace.Success)
                    {
                        result = TypVysledkuOperace.Error;
                        row.Info = row.Info + " - ";
                    }
                    else result = TypVysledkuOperace.Info;
                    row.Info = row.Info + item.Error.Trim();
                }
                row.Vysledek = result;
                ResultInfoAkci.Add(_ixp, row);
            }
        }

        /// <summary>
        /// ZN pro jendotlive balicky
        /// </summary>
        /// <param name="_ixsZup">stari zapisu</param>
        /// <param name="_typ">interni/extra</param>
        /// <param name="skartZnakBaliku">cely balik - pokud bychom si chteli na serveru pocitat i dalsi veci</param>
        public bool IfGenerovatSIP(GString _ixsZup, Wfl.Interface.TypGenerovanehoBalickuDlePrijemce _typ, string skartZnakBaliku = "")
        {
            // Lists the whole content of the record with all four filter flags false. An empty
            // list gives false without an exception. Otherwise each content row is tested with the
            // same type and shredding mark.
            bool ret = true;
            try
            {
                IList<GObsahBalikuDto> obsahBalikuList
                    = BalikAppLogicInst.ListObsahBaliku(IGSpiCommon.GetObsahBalikuFilterRequest(
                                                            _ixsZup, false, false, false, false)).Data;//false - hledáme jen nahoru == pouze entity, false - hledani nahoru a dolu  v internich nasl.
                if (obsahBalikuList.Count == 0)
                {
                    ret = false;//nevyvolavat vyjimku aby se mohlo hlasit celkovy pocet generovanych balicku
                }
                foreach (GObsahBalikuDto obsahBalikuRow in obsahBalikuList)
                {
                    ret = IGSpiCommon.IfGenerovatSIP(_typ, obsahBalikuRow, skartZnakBaliku);
                    // The first qualifying row ends the loop with true. When no row qualifies, the
                    // false from the last row tested is returned.
                    if (ret) break;//staci jedna splnena podminka
                }

                Log.Debug("IfGenerovatSIP:IfGenerovatSIP 23100432 END ixs_zup: {0} ,l_ret: {1}", _ixsZup, ret);
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100433, 23120054, e);
            }
            return ret;
        }

        #endregion GenerSIP

        #region GenerDIP

        /// <summary>
        /// PURPOSE: Generovani DIP balicku
        /// HISTORY: 03.01.2006 - Created
        /// </summary>
        public void GenerujDIPBalik(GString _ixp, string _slozkaProGenerovani, out string newFileName, out string hlaska)
        {
            try
            {
                hlaska = string.Empty;

                // The folder is trimmed first, so a folder made of spaces counts as empty and is
                // rejected. The id is checked before the folder.
                _slozkaProGenerovani = _slozkaProGenerovani.Trim();
                if (_ixp.IsNullOrEmpty)
                    throw new GArgumentNullException(23100189);
                if (_slozkaProGenerovani == string.Empty)
                    throw new GArgumentNullException(23100190);

                GDip l_objDip = new GDip(UserProcess);
                // GDip creates the package in the given folder and fills the new file name and the
                // message through out.
                l_objDip.VytvoritDipBalicek(_ixp, (GString)_slozkaProGenerovani, out newFileName, out hlaska);
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100191, 23120054, e);
            }
        }
        #endregion GenerDIP

        #region Metody pro rizeni archivace

        /// <summary>
        /// PURPOSE: Metoda pro reset příznaku 529 - nenalezen v napojene archivu, aby bylo mozne uloze znovu
        /// prohledat napojene archivy kvuli vyordani nekterych entit
        /// HISTORY:
        /// 17.12.2012 - Created
        /// </summary>
        public void ResetVysledkyAkceMazani()
        {
            m_oAppLogic.ResetVysledkyAkceMazani();
        }

        #endregion Metody pro rizeni archivace

        #region Interface

        public void SetZnackuBaliku(GInt16 rezim)
        {
            // The user setting works as a one-time marker. The server call runs only while the
            // setting is null or empty, then the current time is stored, so later calls with any
            // rezim do nothing.
            var posledniNastaveni = UserProcess.UserSettings.GetUserSetting("GDEV00N0B5WZ") ?? string.Empty;
            if (posledniNastaveni == string.Empty)//pokud neni nastavene od posledni doby nastavime
            {
                m_oAppLogic.SetZnackuBaliku(rezim);
                UserProcess.UserSettings.SetUserSetting("GDEV00N0B5WZ", DateTime.Now.ToString());
                Log.Debug("SetZnackuBaliku:SetZnackuBaliku 23100105 : {0}", DateTime.Now);
            }
        }

        /// <summary>
        /// Vypůjčení ze spisovny - Z TĚCHTO komunikacnich casti se nedeji zprávy - PURPOSE: vypujcit ze spisovny
        /// HISTORY: 10.12.2007 - Created
        /// </summary>
        /// <returns>Return result status flag depending on action </returns>
        public GString VypujcitZeSpisovny(TypRezimuPraceSeznamu _typRezimu, GVypujceniDto vypujceniRow, bool ulozitDoSlozky, Wfl.Interface.TypFormyDokumentu _typFormy)
        {
            // Both the row and its object id are required before the call is handed to the
            // overload that takes the id separately.
            if (vypujceniRow == null)
                throw new GArgumentNullException(23100112);

            if (vypujceniRow.ixs_obj.IsNullOrEmpty)
                throw new GArgumentNullException(23100113);

            return VypujcitZeSpisovny(_typRezimu, vypujceniRow.ixs_obj, vypujceniRow, _typFormy);
        }

        /// <summary>
        /// Vypujceni ze spisovny
        /// </summary>
        /// <param name="_ixs">Idko funkce podle dodaného seznamu</param>
        public GString VypujcitZeSpisovny(TypRezimuPraceSeznamu _typRezimu, GString _ixs, GVypujceniDto vypujceniRow, Wfl.Interface.TypFormyDokumentu _typFormy)
        {
            GString retVypId = GString.Null;
            try
            {
                if (vypujceniRow == null)
                    throw new GArgumentNullException(23100108);

                // At least one of the two ids must be present. The row's own id is used in
                // preference below.
                if (_ixs.IsNullOrEmpty && vypujceniRow.ixs_obj.IsNullOrEmpty)
                    throw new GArgumentNullException(23100109);

                GInt16 rezimVyp = new GInt16(0);
                // rezim becomes 1 for wflVypujceno, wflVypVraceno and wflVypOdepsano, and 0 for
                // wflVypujcka. Any other mode keeps the initial 0.
                switch (_typRezimu)
                {
                    case TypRezimuPraceSeznamu.wflVypujceno:
                    case TypRezimuPraceSeznamu.wflVypVraceno:
                    case TypRezimuPraceSeznamu.wflVypOdepsano:
                        rezimVyp = new GInt16(1);
                        break;
                    case TypRezimuPraceSeznamu.wflVypujcka:
                        rezimVyp = new GInt16(0);
                        break;
                }

                // The caller's DTO is changed in place. rezim is always overwritten, and ixs_obj
                // is taken from _ixs only when the row has none, so an id already in the row wins.
                vypujceniRow.rezim = rezimVyp;
                if (vypujceniRow.ixs_obj.IsNullOrEmpty) vypujceniRow.ixs_obj = _ixs;
                // The prepared row goes to the single-argument overload, which passes it to the
                // server and returns the server's lending id.
                retVypId = VypujcitZeSpisovny(vypujceniRow);
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100111, 23120054, e);
            }
            return retVypId;
        }

        #region Generovani SIP

        public GResultDto KontrolaStavuGenerovaniSIP(GString ixp)
        {
            return m_oAppLogic.KontrolaStavuGenerovaniSIP(ixp);
        }

        public bool GenerovatSIPDleStavuGenerovani(GString ixp)
        {
            return m_oAppLogic.GenerovatSIPDleStavuGenerovani(ixp);
        }

        #endregion Generovani SIP

        #region doplň rok spouštěcí události

        public void DoplnRokSpousteciUdalosti(GString _ixs, TypRezimuPraceSeznamu _typRezimu, GInt16 _rokSpUdal, GDateTime _datZmena)
        {
            m_oAppLogic.DoplnRokSpousteciUdalosti(_ixs, _typRezimu, _rokSpUdal, _datZmena);
        }

        #endregion doplň rok spouštěcí události

        #region odstraň spouštěcí událost

        public void OdstranSpousteciUdalosti(GString _ixs_zup, GDateTime _datZmena)
        {
            m_oAppLogic.OdstranSpousteciUdalosti(_ixs_zup, _datZmena);
        }

        #endregion odstraň spouštěcí událost

        #region Kontrola vazeb spiszaznamu a organizacni jednotky

        public void KontrolaVazbyNaSpisovnu()
        {
            m_oAppLogic.KontrolaVazbyNaSpisovnu();
        }

        public void KontrolaVazbyFunkcedNaOrj()
        {
            m_oAppLogic.KontrolaVazbyFunkcedNaOrj();
        }

        /// <summary>
        /// PURPOSE: Metoda volana z modulu zpracu, ktera uklada konverzni datne entity a dale se prohleduji
        /// na serveru. Ta provede kontrolu, zda ma uzivatel route na spisovnu, ktera je typem datne, a
        /// dale provede kontrolu, zda uzivatel ma pristup ke funkcim, kterych se typ datne tyka, tj.
        /// UI na funkde.
        /// HISTORY:
        /// 30.03.2010 - Created
        /// </summary>
        /// <param name="_info">Info o chybe, pokud je metoda vysledek negativni</param>
        /// <returns>Informace o pritomnosti chyby</returns>
        public bool KontrolaVazeb(out string _info)
        {
            _info = string.Empty;

            try
            {
                // The two checks run in this order, and the second is skipped when the first
                // throws. Any exception, not only GException, becomes a false result with its
                // message in _info.
                m_oAppLogic.KontrolaVazbyNaSpisovnu();
                m_oAppLogic.KontrolaVazbyFunkcedNaOrj();

                return true;
            }
            catch (Exception exc)
            {
                _info = exc.Message;
                Log.Debug("KontrolaVazeb:KontrolaVazeb 23100473 _info: {0}", _info);
                return false;
            }
        }

        #endregion Kontrola vazeb spiszaznamu a organizacni jednotky

        #region Poznámky ke skartačnímu rízení

        /// <summary>
        /// PURPOSE: Update poznamky do DokSpisu v zavislosti na typu entity. Pokud je entita typu zbalicek,
        /// pak pole je pridano k zapisu a k balicku, pokud je entita zapisem, je pole uloženo pouze do zapisu.
        /// HISTORY:
        /// 20.07.2011 - Created
        /// </summary>
        /// <param name="_ixs">Idko do historie</param>
        /// <param name="_typEntity">Typ entity ke zmene (spravne je "wflHistSkartRizeniSpisovnyZbalicek"/"wflHistSkartRizeniSpisovnyZaznam")</param>
        /// <param name="_poznamka">Do poznamky ke skartacnimu rizeni</param>
        public void UpdatePoznamkyKeSkartRizeni(GString _ixs, TypRezimuPraceSeznamu _typEntity, GString _poznamka)
        {
            m_oAppLogic.UpdatePoznamkyKeSkartRizeni(_ixs, _typEntity, _poznamka);
        }

        #endregion Poznámky ke skartačnímu rízení

        #endregion Interface

        public void OdebratVlastnika(GString _ixp, GDateTime _datZmena)
        {
            m_oAppLogic.OdebratVlastnika(_ixp, _datZmena);
        }
    }
}
