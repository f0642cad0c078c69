/*
 * Moves SIP, AIP and DIP packages between stored documents and the external DigitSpi system, and
 * manages that system's users and code lists. Most public methods either forward directly to the
 * application-server proxy m_oAppLogic or chain three steps: open a stored document through
 * WflEleInst, push it to FTP, a WsDms service or the proxy, then record the new state with
 * UpdateStavExt or UpdateStavExtAIdExt. The branch taken depends on
 * GWflClientCommon.IsDESA_extSystem(), the connection type cached in TypNapojeni and, for the
 * storage target, the parameter "gdu_ele_typ_srv". Connection settings are read lazily from
 * database parameters and kept in fields for the life of the instance. DoAkceSeSIP is the per-row
 * entry point: it dispatches by operation and turns any failure into a false result plus a
 * message.
 */
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Interface;
using Telvovio.Support.Dms;
using Telvovio.WsDms.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Telvovio.Spi.Client {
    /// <summary>
    /// Client-side facade over IGDigitalniSpisovna. Instances hold cached configuration and lazily
    /// created workflow helpers, so reuse one instance for a batch of rows instead of building one
    /// per row.
    /// </summary>
    public class GDigitalniSpisovna : GAppLogicClient {
        private static readonly IGLogger Log = GLogManager.CurrentClassLogger();
        /// <summary>
        /// Assigned once in the constructor. Every forwarding method and the _DESA calls go through
        /// this proxy.
        /// </summary>
        private IGDigitalniSpisovna m_oAppLogic;
        /// <summary>
        /// These FTP fields use string.Empty to mean "not loaded yet". If a parameter is configured
        /// as empty, it is therefore read from the database again on every access.
        /// </summary>
        private string m_FTPServerName = string.Empty;
        private string m_FTPServerDir = string.Empty;
        private string m_FTPDiskName = string.Empty;
        private string m_FTPUsrLogin = string.Empty;
        private string m_FTPUsrPwd = string.Empty;
        /// <summary>
        /// Used as the resource source for every GResources.GetResourceText lookup in this class.
        /// </summary>
        private static Assembly ThisAssembly {
            get {
                return typeof(GDigitalniSpisovna).Assembly;
            }
        }
        public string FTPServerName {
            get {
                // The first non-empty read of "gdu_ele_srvname" is trimmed and cached; later calls
                // return the cached value without touching the database.
                if (m_FTPServerName == string.Empty) {
                    m_FTPServerName = this.Configuration.GetDatabaseParameter("gdu_ele_srvname", string.Empty).Trim();
                }
                return m_FTPServerName;
            }
        }

        /// <summary>
        /// Created on first use with the current user process, then shared by every method that
        /// opens a document by ixb through OtevriEDokument.
        /// </summary>
        protected Telvovio.Wfl.Client.GWflEle WflEleInst {
            get {
                if (m_GWflEle == null) {
                    m_GWflEle = new Telvovio.Wfl.Client.GWflEle(this.UserProcess);
                }
                return m_GWflEle;
            }
        }

        private Telvovio.Wfl.Client.GWflEle m_GWflEle;

        /// <summary>
        /// Lazily created and used here only to read password parameters through
        /// GetPasswordDbParam.
        /// </summary>
        private Telvovio.Wfl.Client.GWflGlobal WflGlobalInst {
            get {
                if (l_GWflGlobal == null) {
                    l_GWflGlobal = new Telvovio.Wfl.Client.GWflGlobal(this.UserProcess);
                }
                return l_GWflGlobal;
            }
        }

        private Telvovio.Wfl.Client.GWflGlobal l_GWflGlobal;

        /// <summary>
        /// Defaults to false. Nothing in this class assigns it, so a caller must set it before any
        /// upload or delete if passive mode is needed; it is passed to every GNetFtpClient built
        /// here.
        /// </summary>
        public bool FTPPasiveMod {
            get;
            set;
        }
        public string FTPServerDir {
            get {
                if (m_FTPServerDir == string.Empty) {
                    m_FTPServerDir = this.Configuration.GetDatabaseParameter("gdu_ele_pthname", string.Empty).Trim();
                    Telvovio.General.GLoggerExtensions.Debug(Log, "FTPServerDir:FTPServerDir 23100281: {0}", m_FTPServerDir);
                }
                return m_FTPServerDir;
            }
        }
        public string FTPDiskName {
            get {
                if (m_FTPDiskName == string.Empty) {
                    m_FTPDiskName = this.Configuration.GetDatabaseParameter("gdu_ele_dskname", string.Empty).Trim();
                    Telvovio.General.GLoggerExtensions.Debug(Log, "FTPDiskName:FTPDiskName 23100282: {0}", m_FTPDiskName);
                }
                return m_FTPDiskName;
            }
        }
        /// <summary>
        /// Unlike the other FTP getters, this one logs the login on every access, not only on the
        /// first load.
        /// </summary>
        public string FTPUsrLogin {
            get {
                if (m_FTPUsrLogin == string.Empty) {
                    m_FTPUsrLogin = this.Configuration.GetDatabaseParameter("gdu_ele_ldb", string.Empty).Trim();
                }
                Telvovio.General.GLoggerExtensions.Debug(Log, "FTPUsrLogin:FTPUsrLogin 23100283: {0}", m_FTPUsrLogin);
                return m_FTPUsrLogin;
            }
        }
        public string FTPUsrPwd {
            get {
                // IsNullOrEmpty is used because the field starts empty. A missing secret stores
                // "", so the lookup is repeated on the next access.
                if (string.IsNullOrEmpty(m_FTPUsrPwd)) {
                    // Only the length of the password is logged, never its value.
                    Telvovio.General.GLoggerExtensions.Debug(Log, "FTPUsrPwd:Probiha nacteni hesla: {0}", m_FTPUsrPwd.Length);
                    IPasswordSecret passwordSecret = this.WflGlobalInst.GetPasswordDbParam("gdu_ele_pdb");
                    m_FTPUsrPwd = (!passwordSecret.Exists ? "" : passwordSecret.Secret);
                }
                Telvovio.General.GLoggerExtensions.Debug(Log, "FTPUsrPwd:FTPUsrPwd 23100280 - FTPUsrPwd: {0}", m_FTPUsrPwd.Length);
                return m_FTPUsrPwd;
            }
        }

        /// <summary>
        /// Nenastaveno serves as the "not read yet" sentinel for the cached connection type.
        /// </summary>
        private TypNapojeniNaDigitSpi m_TypNapojeni = TypNapojeniNaDigitSpi.Nenastaveno;
        public TypNapojeniNaDigitSpi TypNapojeni {
            get {
                if (m_TypNapojeni == TypNapojeniNaDigitSpi.Nenastaveno) {
                    // The integer parameter, default 0, is cast straight to the enum. If the
                    // stored value equals Nenastaveno, the parameter is read again on the next
                    // access.
                    m_TypNapojeni = (TypNapojeniNaDigitSpi)this.Configuration.GetDatabaseParameter("spi_napoj_gdu", 0);
                }
                return m_TypNapojeni;
            }
        }
        /// <summary>
        /// Points at a static method because a field initializer cannot reference instance members.
        /// Only the upload client receives this handler; the delete client gets null and produces
        /// no trace output.
        /// </summary>
        private Telvovio.Support.Dms.GNetFtpClient.GFtpClientTraceEventHandler m_traceHandler = new Telvovio.Support.Dms.GNetFtpClient.GFtpClientTraceEventHandler(FtpTraceMethod);


        /// <summary>
        /// Obtains the application-server proxy that all delegating methods below depend on.
        /// </summary>
        public GDigitalniSpisovna(GUserProcess userProcess) : base(userProcess) {
            //Reference proxy objektů na straně aplikačních serverů.
            // Prostřednictvím tohoto objektu lze volat metody na aplikační vrstvě.
            m_oAppLogic = (IGDigitalniSpisovna)this.UserProcess.CreateObject(typeof(IGDigitalniSpisovna));
        }
        /// <summary>
        /// Throws only for Nenapojeno. Any other value, including an unread or unknown one, passes
        /// silently.
        /// </summary>
        public void TestNapojeni() {
            if (TypNapojeni == TypNapojeniNaDigitSpi.Nenapojeno) {
                // Uživatel nemá na formuláři Prostředí vybránu ani jednu z možností 'Do sítě' nebo 'Do samostatného'
                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120132, true));
            }
        }
        /// <summary>
        /// Maps each operation to its localized caption. Any value without its own case falls to
        /// the default text rather than throwing.
        /// </summary>
        public string GetTextAkce(TypOperaceProDigitSpi _typOperace) {
            switch (_typOperace) {
                case TypOperaceProDigitSpi.VypravitSIPBalicky:
                    //Připravit SIP balíčky
                    return GResources.GetResourceText(ThisAssembly, 23120127, true);
                case TypOperaceProDigitSpi.OdeslatSIPBalicky:
                    //Odeslat SIP balíčky do digitální spisovny
                    return GResources.GetResourceText(ThisAssembly, 23120128, true);
                case TypOperaceProDigitSpi.ZiskatAIPBalicky:
                    //Získat AIP balíčky z digitální spisovny
                    return GResources.GetResourceText(ThisAssembly, 23120129, true);
                case TypOperaceProDigitSpi.AktualizovatStav:
                    //Aktualizovat stav balíčků v digitalní spisovně
                    return GResources.GetResourceText(ThisAssembly, 23120136, true);
                case TypOperaceProDigitSpi.ArchivaceHromadne:
                    //Archivace dokumentů hromadně.
                    return GResources.GetResourceText(ThisAssembly, 23120158, true);
                case TypOperaceProDigitSpi.ZapujciDIP:
                    //Zapujčit DIP z digitální spisovny
                    return GResources.GetResourceText(ThisAssembly, 23120149, true);
                default:
                    //Jiná akce na CPS!
                    return GResources.GetResourceText(ThisAssembly, 23120130, true);
            }
        }
        /// <summary>
        /// Hlavni metoda spolupraci s DigitSpi
        /// </summary>
        public bool DoAkceSeSIP(GSpiUniversalListDto _row, TypOperaceProDigitSpi _typOperace, ref Dictionary<GString, string> _DictIxpSipname, out string _info) {
            // The result stays false unless the switch completes without an exception. Every
            // failure is caught below and reported through _info instead of propagating.
            bool retValue = false;
            GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP 23100177 - TypOperace: {0} START ixp: {1} - ixb_sip: {2}", _typOperace, _row.ixp, _row.ixb_sip);
            // Cleared up front so that a successful call never returns a stale message.
            _info = string.Empty;
            try {
                switch (_typOperace) {
                    case TypOperaceProDigitSpi.VypravitSIPBalicky: {
                            GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP 23100226");
                            // The returned FTP file name is recorded per ixp so that
                            // UlozDoDigitSpiZFTP can later send the whole batch. Dictionary.Add
                            // throws on a duplicate ixp after the upload has already happened, and
                            // that error surfaces here as a false result.
                            var filename = UlozSIPBalicekProDigitSpi(_row);
                            _DictIxpSipname.Add(_row.ixp, filename);
                        }
                        break;
                    case TypOperaceProDigitSpi.OdeslatSIPBalicky:
                        // When IsDESA_extSystem() is true, the row goes through the Start/End
                        // sequence of UlozSIPBalicekProDigitSpi_DESA regardless of TypNapojeni.
                        if (Telvovio.Wfl.Client.GWflClientCommon.IsDESA_extSystem()) {
                            GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP 23100225 DESA");
                            UlozSIPBalicekProDigitSpi_DESA(_row);
                        }
                        else {
                            GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP 23100227");
                            // PristupSitovy_FTP_Out is not listed here, so it falls to default and
                            // throws.
                            switch (this.TypNapojeni) {
                                case TypNapojeniNaDigitSpi.PristupSitovy:
                                case TypNapojeniNaDigitSpi.PristupSamostatny:
                                    //Posílat balíčky do DigitSpi ve formě SIP balíčků
                                    UlozSIPBalicekProDigitSpi(_row);
                                    break;
                                //Uživatel nemá na formuláři Prostředí vybránu ani jednu z možností 'Do sítě' nebo 'Do samostatného'
                                case TypNapojeniNaDigitSpi.Nenapojeno:
                                default:
                                    throw new GNonFatalException("ERROR 23100161");
                            }
                        }
                        break;
                    case TypOperaceProDigitSpi.ZiskatAIPBalicky:
                        GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP 23100228");
                        // With a network connection, retrieval only deletes the uploaded SIP file
                        // from FTP and marks the row as ready. The other connection types fetch an
                        // external id and store it with the state.
                        switch (this.TypNapojeni) {
                            case TypNapojeniNaDigitSpi.PristupSitovy:
                                SmazSIPBalicekZFTPByIxb(_row.ixb_sip);
                                UpdateStavExt(_row.ixp, Wfl.Interface.SpicsexEnum.DokumentyPripravenePrejiti);
                                break;
                            //Přístup do DS je nastaven jiným způsobem než Do sítě
                            case TypNapojeniNaDigitSpi.PristupSamostatny:
                            case TypNapojeniNaDigitSpi.PristupSitovy_FTP_Out:
                                GString A_IDext;
                                // When IsDESA_extSystem() is true, the row already carries its
                                // external id, so nothing is downloaded.
                                if (Telvovio.Wfl.Client.GWflClientCommon.IsDESA_extSystem()) {
                                    A_IDext = _row.id_ext_spi;
                                }
                                else {
                                    A_IDext = StahnoutZDigitSpi(_row.ixb_sip, _row.id_ext_spi);
                                }
                                UpdateStavExtAIdExt(_row.ixp, Wfl.Interface.SpicsexEnum.DokumentyPripravenePrejiti, A_IDext);
                                break;
                            default:
                                throw new GNonFatalException("ERROR 23100167");
                        }
                        break;
                    case TypOperaceProDigitSpi.AktualizovatStav:
                        // _info receives the text for the returned code even on success, so
                        // callers may show a status message with a true result.
                        if (Telvovio.Wfl.Client.GWflClientCommon.IsDESA_extSystem()) {
                            GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP AktualizujStavSIPVDigitSpi_DESA 23100249 STRT ixp: {0}, id_ext_spi: {1}", _row.ixp, _row.id_ext_spi);
                            string l_sDesaKod = string.Empty;
                            AktualizujStavSIPVDigitSpi_DESA(_row.ixp, _row.id_ext_spi,out l_sDesaKod);
                            _info = IGSpiCommon.GetTextByDesaCode(l_sDesaKod);
                            GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP AktualizujStavSIPVDigitSpi_DESA 23100250 END ixp: {0}, id_ext_spi: {1}, l_sDesaCode: {2}", _row.ixp, _row.id_ext_spi, l_sDesaKod);
                        }
                        else {
                            GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP 23100229");
                            // Only the standalone and FTP_Out connection types can refresh state.
                            // The network type is rejected just like Nenapojeno.
                            switch (this.TypNapojeni) {
                                //Je nastaveno posílání dokumentu z agendového systému do DigitSpi ve formě SIP balíčků
                                case TypNapojeniNaDigitSpi.PristupSitovy_FTP_Out:
                                case TypNapojeniNaDigitSpi.PristupSamostatny:
                                    AktualizujStavSIPVDigitSpi(_row.ixp, _row.ixb_sip, _row.id_ext_spi);
                                    break;
                                //Přístup do DigitSpi není nastavem
                                case TypNapojeniNaDigitSpi.Nenapojeno:
                                case TypNapojeniNaDigitSpi.PristupSitovy:
                                default:
                                    throw new GNonFatalException("ERROR 23100172");
                            }
                        }
                        break;
                    case TypOperaceProDigitSpi.ArchivaceHromadne: { break; }
                    case TypOperaceProDigitSpi.ZapujciDIP: {
                        // Returns directly, so a false result from the loan comes back with an
                        // empty _info. Exceptions from the loan are still caught below.
                        retValue = ZapujciDIPZDigitSpiAUlozit(_row);
                        return retValue;
                    }
                    default:
                        throw new GNonFatalException("ERROR 23100168");
                }
                retValue = true;
            }
            catch(GException ex) {
                GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP 23100175 - TypOperace: {0} CHYBA - ixp: {1} - {2}", _typOperace, _row.ixp, ex.LongMessage);
                GLoggerExtensions.Error(Log, ex, "");
                retValue = false;
                _info = ex.ShortMessage.Trim();
            }
            catch(Exception ex) {
                GLoggerExtensions.Debug(Log, "DoAkceSeSIP:DoAkceSeSIP 23100176 - TypOperace: {0} CHYBA - ixp: {1} - {2}", _typOperace, _row.ixp, ex.Message);
                GLoggerExtensions.Error(Log, ex, "");
                retValue = false;
                _info = ex.Message.Trim();
            }
            return retValue;
        }
        /// <summary>
        /// Aktualizuje stav SIP balíčku v DigitSpi
        /// </summary>
        public void AktualizujStavSIPVDigitSpi(GString _ixp, GString _ixbSip, GString _idExtSpi) {
            m_oAppLogic.AktualizujStavSIPVDigitSpi(_ixp, _ixbSip, _idExtSpi);
        }
        /// <summary>
        /// Metoda uloží SIP balíčky z FTP do DigitSpi
        /// </summary>
        public void UlozDoDigitSpiZFTP(Dictionary<GString, string> _ixp_SipName) {
            // Only the file names are sent, in the dictionary's enumeration order. The keys are
            // used afterwards just to update each row's state.
            var l_list = new List<string>();
            foreach (var _item in _ixp_SipName) {
                l_list.Add(_item.Value);
            }
            // This remote call sits outside the try, so its failures propagate unwrapped. The
            // state updates run only after the whole batch has been accepted.
            m_oAppLogic.UlozDoDigitSpiZFTP(l_list.ToArray());
            try {
                // If an update fails partway, the rows handled before it keep their new state.
                foreach (var _item in _ixp_SipName) {
                    UpdateStavExt(_item.Key, Wfl.Interface.SpicsexEnum.PredatZPodatelny);
                }
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100159, 23120054, ex);
            }
        }
        /// <summary>
        /// Metoda vytvoří SIP balíček a loži ho na FTP serveru
        /// </summary>
        public string UlozSIPBalicekProDigitSpi(GSpiUniversalListDto _row) {
            // Both identifiers are required before any connection-specific work starts.
            if (_row.ixp.IsNullOrEmpty) {
                throw new GArgumentNullException(23100152);
            }
            if (_row.ixb_sip.IsNullOrEmpty) {
                throw new GArgumentNullException(23100153);
            }
            string l_sFileName = string.Empty;
            try {
                // FTP_Out only uploads. Network uploads and marks the row PredatZPodatelny.
                // Standalone sends through the web service and stores both the state and the
                // returned external id. Any other value throws.
                switch (this.TypNapojeni) {
                    case TypNapojeniNaDigitSpi.PristupSitovy_FTP_Out:
                        // Dokumenty jsou na FTP
                        l_sFileName = UlozSIPBalicekDoUloziste(_row.ixb_sip);
                        if (l_sFileName.Trim() == string.Empty) {
                            throw new GArgumentNullException(23100158);
                        }
                        break;
                    case TypNapojeniNaDigitSpi.PristupSitovy:
                        // Do sítě
                        l_sFileName = UlozSIPBalicekDoUloziste(_row.ixb_sip);
                        if (l_sFileName.Trim() == string.Empty) {
                            throw new GArgumentNullException(23100155);
                        }
                        UpdateStavExt(_row.ixp, Wfl.Interface.SpicsexEnum.PredatZPodatelny);
                        break;
                    case TypNapojeniNaDigitSpi.PristupSamostatny:
                        // Připojení do samostatného WS - využije archivní rozhraní
                        GString IxpExtSpi = GString.Null;
                        // IxpExtSpi is filled through the out parameter. An empty name or an empty
                        // id is treated as failure even when the send itself did not throw.
                        l_sFileName = OdeslatSIPBalicekPresWS(_row.ixb_sip, out IxpExtSpi);
                        if (l_sFileName.Trim() == string.Empty) {
                            throw new GArgumentNullException(23100174);
                        }
                        if (IxpExtSpi.IsNullOrEmpty) {
                            throw new GArgumentNullException(23100173);
                        }
                        UpdateStavExtAIdExt(_row.ixp, Wfl.Interface.SpicsexEnum.PredatZPodatelny, IxpExtSpi);
                        break;
                    case TypNapojeniNaDigitSpi.Nenapojeno:
                    default:
                        throw new GNonFatalException("ERROR 23100161");
                }
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100154, 23120054, ex);
            }
            return l_sFileName;
        }
        /// <summary>
        /// Metoda vytvoří balíček přímo pro digitalní spisovnu
        /// </summary>
        public GString UlozDoDigitSpiJednotlive(GString _SipName, System.IO.Stream _sipStream) {
            return m_oAppLogic.UlozDoDigitSpiJednotlive(_SipName, _sipStream);
        }        
        public GString StahnoutZDigitSpi(GString _ixbSip, GString _idExtSpi) {
            return m_oAppLogic.StahnoutZDigitSpi(_ixbSip,_idExtSpi);
        }
        public SpicinbEnum GetStavSIPVDigitSpi(GString _ixbSip, ref GString _idExtSpi) {
            return m_oAppLogic.GetStavSIPVDigitSpi(_ixbSip, ref _idExtSpi);
        }
        /// <summary>
        /// Metoda vytvoří SIP balíček a uloží ho čitelně do spisovýho uložiště - jako jednotlivý soubory, soubor SIP.XML atd 
        /// </summary>
        public string UlozSIPBalicekDoUloziste(GString ixb_sip) {
            string l_sFileNameReturn = string.Empty;
            GString l_sFileName = GString.Null;
            // The document is written to l_sTempPath + file name with no separator added. The same
            // concatenation serves as the path prefix for the storage step and as the target of
            // the delete in finally.
            string l_sTempPath = GTempFiles.CreateTempFile();
            try {
                // Vytáhnout dokument
                using (Stream fileStream = WflEleInst.OtevriEDokument(ixb_sip, GInt32.Null, out l_sFileName)) {
                    if (l_sFileName.IsNullOrEmpty) {
                        throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120123, true));
                    }
                    // The last argument of StreamToFile is passed as true here and in every other
                    // call in this class.
                    GIOSupport.StreamToFile(fileStream, l_sTempPath + l_sFileName.ToString(), true);
                }
                // Runs after the using block has closed the source stream, so the storage step
                // reads only the local copy.
                l_sFileNameReturn = UlozSIPBalicekDoUlozisteDleTypu(l_sFileName.ToString(), l_sTempPath);
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100157, 23120054, ex);
            }
            finally {
                try {
                    System.IO.File.Delete(l_sTempPath + l_sFileName.ToString());
                }
                catch (Exception) {
                }
            }
            return l_sFileNameReturn;
        }

        private string UlozSIPBalicekDoUlozisteDleTypu(string _SIPName, string l_sTempPath) {
            string l_sFileNameReturn = string.Empty;
            // The storage type defaults to 10. Value 10 uploads over FTP, value 90 uploads to
            // WsDms, and any other value throws. In each case the caller gets back the stored file
            // name.
            int l_typUloziste = this.UserProcess.Configuration.GetDatabaseParameter("gdu_ele_typ_srv", 10);
            GLoggerExtensions.Debug(Log, "UlozSIPBalicekDoUlozisteDleTypu:UlozSIPBalicekDoUlozisteDleTypu 23100277 - l_typUloziste: {0}", l_typUloziste);
            switch (l_typUloziste) {
                case 10:
                    l_sFileNameReturn = UlozSIPBalicekNaFTP(l_sTempPath, _SIPName);
                    break;
                case 90:
                    l_sFileNameReturn = UlozSIPBalicekNaWsDms(l_sTempPath, _SIPName);
                    break;
                default:
                    throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120145, true));
            }
            return l_sFileNameReturn;
        }
        /// <summary>
        /// Smaže SIPbalíček z FTP - ixb
        /// </summary>
        public void SmazSIPBalicekZFTPByIxb(GString ixb_sip) {
            // The document is opened only to learn its file name; the stream is disposed unread,
            // and the name is used to delete the copy on FTP.
            GString l_sFileName = GString.Null;
            try {
                // Vytáhnout dokument
                using (System.IO.Stream fileStream = WflEleInst.OtevriEDokument(ixb_sip, GInt32.Null, out l_sFileName)) {
                    if (l_sFileName.IsNullOrEmpty) {
                        throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120123, true));
                    }
                }
                SmazSIPBalicekZFTPByName(l_sFileName.ToString());
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100166, 23120054, ex);
            }
        }
        /// <summary>
        /// Metoda odešle SIP balíček do DigitSpi přes webovou službu
        /// </summary>
        public string OdeslatSIPBalicekPresWS(GString ixb_sip, out GString _IxpExtSpi) {
            // Streams the document straight into UlozDoDigitSpiJednotlive without writing a local
            // copy. The file name is returned and the external id comes back through _IxpExtSpi.
            GString l_sFileName = GString.Null;
            _IxpExtSpi = GString.Null;
            string l_sTempPath = GTempFiles.CreateTempFile();
            try {
                // Vytáhnout dokument
                using (System.IO.Stream fileStream = WflEleInst.OtevriEDokument(ixb_sip, GInt32.Null, out l_sFileName)) {
                    if (l_sFileName.IsNullOrEmpty) {
                        throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120123, true));
                    }
                    // Odeslat SIP balíček do DigitSpi
                    _IxpExtSpi = UlozDoDigitSpiJednotlive(l_sFileName, fileStream);
                }
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100145, 23120054, ex);
            }
            finally {
                try {
                    System.IO.File.Delete(l_sTempPath + l_sFileName.ToString());
                }
                catch (Exception) {
                }
            }
            return l_sFileName.ToString();
        }
        /// <summary>
        /// Routes FTP client trace lines into the debug log.
        /// </summary>
        private static void FtpTraceMethod(string TraceLine) {
            GLoggerExtensions.Debug(Log, "FtpTraceMethod:FtpTraceMethod 23100288 - TraceLine: {0}", TraceLine);
        }

        /// <summary>
        /// Metoda vytvoří SIP balíček a loži ho na FTP serveru
        /// </summary>
        public string UlozSIPBalicekNaFTP(string _path, string _fileName) {
            // _path and _fileName are concatenated with no separator, so _path must already end
            // with one. A null argument fails at Trim before any check.
            string l_sFileNameReturn = string.Empty;
            if (_path.Trim() == string.Empty) {
                throw new GArgumentNullException(23100149);
            }
            if (_fileName.Trim() == string.Empty) {
                throw new GArgumentNullException(23100150);
            }
            string l_filePath = _path + _fileName;
            GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaFTP:UlozSIPBalicekNaFTP 23100278 - _path: {0}, _fileName: {1}", _path, _fileName);
            // Uložit SIP balíček FTP
            if (!System.IO.File.Exists(l_filePath)) {
                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120125, l_filePath));
            }
            try {
                GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaFTP:UlozSIPBalicekNaFTP START volani UploadFile 23100291 - _path: {0}, _fileName: {1}", _path, _fileName);
                // A new FTP client is built for each upload, using the cached server, login and
                // password and the trace handler.
                GNetFtpClient l_oFTPUtils = new GNetFtpClient(
                    FTPPasiveMod,
                    FTPServerName,
                    FTPUsrLogin,
                    FTPUsrPwd,
                    0,
                    m_traceHandler
                    );
                // Assigned before the upload, but an upload failure throws, so the name is
                // returned only after a successful transfer.
                l_sFileNameReturn = _fileName;
                // The remote folder is the disk name and the directory joined with "/". For
                // example, disk "D" and directory "sip" give "D/sip", and the file keeps its local
                // name.
                l_oFTPUtils.UploadFile(_path + _fileName, FTPDiskName + "/" + FTPServerDir, _fileName);
                GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaFTP:UlozSIPBalicekNaFTP END 23100279 - _path: {0}, _fileName: {1}", _path, _fileName);
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                // Non-G failures are wrapped together with the local path to help diagnose which
                // file failed.
                throw new GException(23100151, 23120126, ex, l_filePath);
            }
            GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaFTP:UlozSIPBalicekNaFTP END 23100284 - l_sFileNameReturn: {0}, _fileName: {1}", l_sFileNameReturn, _fileName);
            return l_sFileNameReturn;
        }
        /// <summary>
        /// Metoda vytvoří SIP balíček a uloží ho na WsDms
        /// </summary>
        public string UlozSIPBalicekNaWsDms(string _path, string _fileName) {
            string l_sFileNameReturn = string.Empty;
            string l_sChyba = string.Empty;
            if (_path.Trim() == string.Empty) {
                throw new GArgumentNullException(23100231);
            }
            if (_fileName.Trim() == string.Empty) {
                throw new GArgumentNullException(23100232);
            }
            string l_filePath = _path + _fileName;
            if (!System.IO.File.Exists(l_filePath)) {
                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120245, l_filePath));
            }
            try {
                #region Připojení na Úložiště
                // URL na webovou službu
                string sUrl = this.UserProcess.Configuration.GetDatabaseParameter("gdu_ele_srvname",string.Empty);
                // Přihlašovací údaje(doména, uživatelské jméno a heslo)
                string sDomena = this.UserProcess.Configuration.GetDatabaseParameter("gdu_ele_domena",string.Empty);
                IPasswordSecret HesloDomeny = this.WflGlobalInst.GetPasswordDbParam("gdu_ele_dompass");
                // With the two-argument NetworkCredential constructor, sDomena becomes the user
                // name and the domain password its password. A missing secret becomes "".
                NetworkCredential nwc = new System.Net.NetworkCredential(sDomena, HesloDomeny.Exists ? HesloDomeny.Secret : "");
                // Připojení na webovou službu
                Telvovio.WsDms.Client.GWsDmsClient l_oWsDmsClient = new GWsDmsClient(sUrl, nwc, null);

                GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaWsDms START 23100238 - sUrl: {0}, sDomena: {1}, sHeslo: {2}", sUrl, sDomena, "***");

                bool ok = false;
                string l_sProtocol = "1";
                if (l_sProtocol == "1") {
                    GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaWsDms ConnectPlain START 23100239 - FTPUsrLogin: {0}, FTPUsrPwd: {1}, _path: {2}", FTPUsrLogin, FTPUsrPwd.Length, _path);
                    // The service session authenticates with the FTP login and password. Any error
                    // text comes back through l_sChyba rather than as an exception.
                    l_oWsDmsClient.ConnectPlain(FTPUsrLogin, FTPUsrPwd, ref l_sChyba);
                    GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaWsDms ConnectPlain END 23100240 - l_sChybaOut: {0}", l_sChyba);
                }
                else {
                    throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120145, true));
                }
                // A non-empty error text from the connect call aborts the upload with that text as
                // the message.
                if (l_sChyba != string.Empty) {
                    throw new GNonFatalException(l_sChyba);
                }
                #endregion
                #region Uložení na Úložiště - Doplňek CRC
                GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaWsDms UploadFileCRC START 23100241 - l_filePath: {0}, FTPServerDir: {1}, _fileName: {2}", l_filePath, FTPServerDir, _fileName);
                try {
                    // The existence check is repeated just before upload, because a file missing
                    // at this point is reported with its own message.
                    if (!System.IO.File.Exists(l_filePath)) {
                        throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120147, l_filePath));
                    }
                    GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaWsDms UploadFileCRC EXIST 23100293 - l_filePath: {0}", l_filePath);
                    // Only FTPServerDir is used as the target folder here; the disk name that the
                    // FTP upload prepends is not included.
                    ok = l_oWsDmsClient.UploadFileCRC(l_filePath, FTPServerDir, _fileName, true, true);
                    GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaWsDms UploadFileCRC END 23100242 - OK: {0}", ok);
                    l_sFileNameReturn = _fileName;
                }
                catch (GException) {
                    throw;
                }
                catch (Exception ex) {
                    // The client's own ErrorText is logged next to the exception, and the
                    // exception is then rethrown for the outer handler to wrap.
                    GLoggerExtensions.Debug(Log, "UploadFileCRC CHYBA 23100294 {0}, l_oWsDmsClient.ErrorText {1}", ex.Message, l_oWsDmsClient.ErrorText);
                    GLoggerExtensions.Error(Log, ex, "");
                    throw;
                }
                finally {
                    l_oWsDmsClient.Disconnect();
                }
                // A false result from UploadFileCRC is turned into an exception only after the
                // session has been closed.
                if (!ok) {
                    throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120146, true));
                }
                #endregion
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                GLoggerExtensions.Error(Log, ex, "");
                throw new GException(23100233, 23120157, l_filePath, ex);
            }
            GLoggerExtensions.Debug(Log, "UlozSIPBalicekNaWsDms END 23100243 - l_sFileNameReturn: {0}", l_sFileNameReturn);
            return l_sFileNameReturn;
        }

        /// <summary>
        /// Smaže SIPbalíček z FTP - podle jména
        /// </summary>
        public void SmazSIPBalicekZFTPByName(string _fileName) {
            // Requires a non-blank name; a null name fails at Trim.
            if (_fileName.Trim() == string.Empty) {
                throw new GArgumentNullException(23100163);
            }
            try {
                GLoggerExtensions.Debug(Log, "SmazSIPBalicekZFTPByName:SmazSIPBalicekZFTPByName START 23100285 - _fileName: {0}", _fileName);
                // The delete client gets no trace handler, so deletes are not traced to the log.
                GNetFtpClient l_oFTPUtils = new GNetFtpClient(
                    FTPPasiveMod,
                    FTPServerName,
                    FTPUsrLogin,
                    FTPUsrPwd,
                    0,
                    null
                    );
                // The folder is the disk name and the directory joined with "//". For example, "D"
                // and "sip" give "D//sip".
                l_oFTPUtils.DeleteFile(FTPDiskName + "//" + FTPServerDir, _fileName);
                GLoggerExtensions.Debug(Log, "SmazSIPBalicekZFTPByName:SmazSIPBalicekZFTPByName END 23100286 - _fileName: {0}", _fileName);
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100162, 23120131, _fileName, ex);
            }
        }
        /// <summary>
        /// Importuje spisový plán ze souboru do DigitSpi
        /// </summary>
        public GString ImportSpisPlanuDoDigitSpi(GString _spPlan, string _filePath, out string _errors) {
            // The plan id must be non-empty. Only an exactly empty path is rejected here; a null
            // path fails inside File.Open and is wrapped below.
            GString l_sNazevSpPlanu = GString.Null;
            if (_spPlan.IsNullOrEmpty) {
                throw new GArgumentNullException(23100179);
            }
            if (_filePath == string.Empty) {
                throw new GArgumentNullException(23100180);
            }
            try {
                // FileMode.Open requires an existing file. A missing file raises a system
                // exception that is wrapped with code 23100178 and the path.
                using (System.IO.FileStream fileStream = System.IO.File.Open(_filePath, System.IO.FileMode.Open)) {
                    l_sNazevSpPlanu = ImportSpisPlanuDoDigitSpi(_spPlan, fileStream, out _errors);
                }
                // In debug mode the path of the imported file is appended to the error text
                // returned to the caller.
                if (this.UserProcess.DebugMode) {
                    _errors += _filePath + Environment.NewLine;
                }
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100178, 23120244, _filePath, ex);
            }
            return l_sNazevSpPlanu;
        }
        /// <summary>
        /// Importuje spisový plán ze streamu do DigitSpi
        /// </summary>
        public GString ImportSpisPlanuDoDigitSpi(GString _spPlan, System.IO.Stream _file, out string _errors) {
            // When IsDESA_extSystem() is true, the stream is imported as an external code list,
            // _spPlan is ignored and returned unchanged. Otherwise the proxy returns the plan
            // name.
            _errors = string.Empty;
            if (Telvovio.Wfl.Client.GWflClientCommon.IsDESA_extSystem()) {
                ImportExternalCiselniku_DESA(_file, out _errors);
                return(_spPlan);
            }
            else {
                return m_oAppLogic.ImportSpisPlanuDoDigitSpi(_spPlan, _file);
            }
        }
        /// <summary>
        /// Delegates with _uploadZaKazdouCenu set to false.
        /// </summary>
        public void ImportTypuDokumentuDoDigitSpi(out string _errors) {
            ImportTypuDokumentuDoDigitSpi(false, out _errors);
        }
        public void ImportTypuDokumentuDoDigitSpi(bool _uploadZaKazdouCenu, out string _errors) {
            _errors = string.Empty;
            try {
                // A single filter on typcis with the bounds 100 and 500 selects the types that go
                // into the generated XML.
                ArrayList filtry = new ArrayList();
                filtry.Add(new GFilter<Ssl.Interface.ColSslstyp>(Ssl.Interface.ColSslstyp.typcis, (GInt16)100, (GInt16)500));
                Telvovio.Ssl.Client.GSslstyp l_oSslTyp = new Ssl.Client.GSslstyp(this.UserProcess);
                XmlDocument l_oXmlDoc = l_oSslTyp.GenerovatSeznamTypuProDesa((GFilter<Ssl.Interface.ColSslstyp>[])filtry.ToArray(typeof(GFilter<Ssl.Interface.ColSslstyp>)));
                // The XML is saved under the fixed name "TypyDok.xml" inside the location returned
                // by CreateTempFile, then reopened as a stream.
                string l_sTempFilePath = System.IO.Path.Combine(GTempFiles.CreateTempFile(), "TypyDok.xml");
                l_oXmlDoc.Save(l_sTempFilePath);
                using (System.IO.FileStream fileStream = System.IO.File.Open(l_sTempFilePath, System.IO.FileMode.Open)) {
                    // The import runs only when IsDESA_extSystem() is true. Otherwise the XML is
                    // generated and saved, but nothing is sent and _errors stays empty.
                    if (Telvovio.Wfl.Client.GWflClientCommon.IsDESA_extSystem()) {
                        ImportCiselniku_DESA(fileStream, _uploadZaKazdouCenu, out _errors);
                    }
                }
                if (this.UserProcess.DebugMode) {
                    _errors += l_sTempFilePath + Environment.NewLine;
                }
                // Runs after the import in both branches and clears the "UploadTypuDokDesa" user
                // parameter by setting it to an empty string.
                new Telvovio.Wfl.Client.GWflGlobal(this.UserProcess).SetGlobalUserParametr("UploadTypuDokDesa", string.Empty);
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100224, 23120137, ex);
            }
        }

        /// <summary>
        /// Změnní stav přepravěnosti digitalní spisovny - DO PRŮBĚŽNÉ
        /// </summary>
        public void UpdateStavExt(GString _ixp, Telvovio.Wfl.Interface.SpicsexEnum _typ) {
            // Forwards to the proxy and changes only the external state of row _ixp.
            m_oAppLogic.UpdateStavExt(_ixp, _typ);
        }

        /// <summary>
        /// UpdateIdExt
        /// </summary>
        public void UpdateIdExt(GString _ixp, GString _idExt) {
            m_oAppLogic.UpdateIdExt(_ixp, _idExt);
        }
        /// <summary>
        /// UpdateStavExtAIdExt
        /// </summary>
        public void UpdateStavExtAIdExt(GString _ixp, Telvovio.Wfl.Interface.SpicsexEnum _typ, GString _idExt) {
            // Stores the state and the external id in a single proxy call. The send, retrieve and
            // DESA paths use this after obtaining an id.
            m_oAppLogic.UpdateStavExtAIdExt(_ixp, _typ, _idExt);
        }
        /// <summary>
        /// KontrolaAIPBalicku
        /// </summary>
        public bool KontrolaAIPBalicku(GString _ixsZup, out string _hlaska) {
            // Checks the package id first, then loads the package detail and checks its ixb_aip
            // through the overload below.
            bool l_oOk = false;
            _hlaska = string.Empty;
            try {
                // Compares the trimmed id with an empty GString. This rejects empty or
                // whitespace-only ids before the detail lookup.
                if (_ixsZup.Trim() == (GString)string.Empty) {
                    throw new GArgumentException(23100195);
                }
                GSpiszupDataSet.SeznamRow l_detail = new GDetailBaliku(this.UserProcess).Detail(_ixsZup);
                l_oOk = KontrolaAIPBalicku(_ixsZup, l_detail.ixb_aip, out _hlaska);
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100199, 23120054, ex);
            }
            return l_oOk;
        }
        /// <summary>
        /// KontrolaAIPBalicku
        /// </summary>
        /// <returns>true - Vše v pořádku    /    false - Nastala chyba</returns>
        public bool KontrolaAIPBalicku(GString _ixsZup, GString _ixbAIP, out string _hlaska) {
            // Returns true only when every check passes. Failures of individual checks produce
            // false with a message, while missing arguments and a missing package throw.
            bool l_oOk = false;
            _hlaska = string.Empty;
            try {
                if (_ixsZup.IsNullOrEmpty) {
                    throw new GArgumentNullException(23100193);
                }
                if (_ixbAIP.IsNullOrEmpty) {
                    throw new GArgumentNullException(23100200);
                }
                // A SIP that IsNulakSIP flags cannot be verified, so the call stops with a
                // resource message.
                if (Telvovio.Spi.Interface.IGSpiCommon.IsNulakSIP(_ixbAIP)) {
                    throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120161, true));
                }
                Telvovio.General.GLoggerExtensions.Debug(Log, "KontrolaAIPBalicku:KontrolaAIPBalicku 23100331 _ixsZup: {0}, _ixbAIP: {1}", _ixsZup, _ixbAIP);
                // Verification runs against the entry that GetIxsTreDleISU returns for the
                // session's IxsIsu.
                Telvovio.Wfl.Interface.GVerifAipResult result = new Telvovio.Wfl.Client.GWflSecurity(UserProcess).KontrolaAip(_ixbAIP, _ixsZup, new Telvovio.Gin.Client.GGinstre(UserProcess).GetIxsTreDleISU(UserProcess.SessionInfo.IxsIsu));
                Telvovio.General.GLoggerExtensions.Debug(Log, "KontrolaAIPBalicku:KontrolaAIPBalicku 23100332 _ixsZup: {0}, _ixbAIP: {1}", _ixsZup, _ixbAIP);
                // A value of -1 for existence is handled as a hard failure and throws. Any other
                // value leads to the detailed report below.
                if (result.KontrolaExistence == -1) {
                    throw new GNonFatalException(Telvovio.General.GResources.GetResourceText(ThisAssembly, 23120138, _ixsZup, _ixbAIP));
                }
                else {
                    // Starts from true, and each of the four checks whose value is 0 turns it
                    // false. For example, existence 1, hash 0, signature 1 and mirroring 1 give
                    // false.
                    StringBuilder _popis = new StringBuilder();
                    l_oOk = true;
                    Telvovio.General.GLoggerExtensions.Debug(Log, "KontrolaAIPBalicku:KontrolaAIPBalicku 23100333 _ixsZup: {0}, _ixbAIP: {1}", _ixsZup, _ixbAIP);
                    if (result.KontrolaExistence == (Int16)0) {
                        l_oOk = false;
                    }
                    // All four error texts are appended on separate lines whether or not their
                    // check failed, so the message always covers every check.
                    _popis.Append(result.KontrolaExistenceErrText + Environment.NewLine);
                    if (result.KontrolaHash == (Int16)0) {
                        l_oOk = false;
                    }
                    _popis.Append(result.KontrolaHashErrText + Environment.NewLine);
                    if (result.KontrolaPodpisu == (Int16)0) {
                        l_oOk = false;
                    }
                    _popis.Append(result.KontrolaPodpisuErrText + Environment.NewLine);
                    if (result.KontrolaZrcadleni == (Int16)0) {
                        l_oOk = false;
                    }
                    _popis.Append(result.KontrolaZrcadleniErrText + Environment.NewLine);

                    // Trim drops the trailing newline, plus the blank lines left when the texts at
                    // the ends are empty.
                    _hlaska = _popis.ToString().Trim();
                    Telvovio.General.GLoggerExtensions.Debug(Log, "KontrolaAIPBalicku:KontrolaAIPBalicku 23100334 _ixsZup: {0}, _ixbAIP: {1}, _hlaska: {2}", _ixsZup, _ixbAIP, _hlaska);
                }
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100198, 23120054, ex);
            }
            return l_oOk;
        }
        /// <summary>
        /// UlozTransakcniLog
        /// </summary>
        public void UlozTransakcniLog(GString _ixsZup) {
            // Forwards to the proxy with the package id unchanged.
            m_oAppLogic.UlozTransakcniLog(_ixsZup);
        }

        /// <summary>
        /// GetPodrizenyBalik
        /// </summary>
        public GString GetPodrizenyBalik(GString _ixsZupNad) {
            return m_oAppLogic.GetPodrizenyBalik(_ixsZupNad);
        }
        /// <summary>
        /// GetPodrizenyBalikTransLogu
        /// </summary>
        public GString GetPodrizenyBalikTransLogu(GString _ixsZupNad) {
            return m_oAppLogic.GetPodrizenyBalikTransLogu(_ixsZupNad);
        }
        /// <summary>
        /// CreateBalikTransLogu
        /// </summary>
        public void CreateBalikTransLogu(GString ixsZup, GString _ixb) {
            m_oAppLogic.CreateBalikTransLogu(ixsZup, _ixb);
        }
        /// <summary>
        /// GetIxbTransLogu
        /// </summary>
        public GString GetIxbTransLogu(GString _ixsZup, out GString _ixsZupTransLog) {
            // The id of the related transaction-log package is returned through _ixsZupTransLog.
            return m_oAppLogic.GetIxbTransLogu(_ixsZup, out _ixsZupTransLog);
        }



        public void ImportCiselniku_DESA(System.IO.Stream _file, bool _uploadZaKazdouCenu, out string _errors) {
            // The caller's flag is passed to the proxy, and import errors come back as text
            // through _errors.
            m_oAppLogic.ImportCiselniku_DESA(_file, _uploadZaKazdouCenu, out _errors);
        }
        public void ImportExternalCiselniku_DESA(System.IO.Stream _file, out string _errors) {
            m_oAppLogic.ImportExternalCiselniku_DESA(_file, out _errors);
        }

        /// <summary>
        /// Uloží SIP balíček do digitální spisovny DESA
        /// </summary>
        public void UlozSIPBalicekProDigitSpi_DESA(GSpiUniversalListDto _row) {
            // The order matters. The call validates, opens the SIP, obtains an external id from
            // StartUlozeniDoDigitSpi_DESA, writes a local copy named after that id, uploads it
            // according to the storage type, confirms with EndUlozeniDoDigitSpi_DESA, and finally
            // stores state and id.
            if (_row.ixp.IsNullOrEmpty) {
                throw new GArgumentNullException(23100222);
            }
            // An empty or IsNulakSIP package gives a user-facing message containing the ixp rather
            // than an argument exception.
            if (_row.ixb_sip.IsNullOrEmpty || IGSpiCommon.IsNulakSIP(_row.ixb_sip)) {
                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120151, _row.ixp));
            }

            string l_sSipName = string.Empty;
            string l_oIdExtSpi = string.Empty;
            // Uses the system temp folder, whose path ends with a directory separator, so
            // appending the file name yields a path inside it.
            string l_sTempPath = System.IO.Path.GetTempPath();
            try {
                GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA START 23100267/1 - _row.ixp: {0}, _row.ixb_sip: {1}", _row.ixp, _row.ixb_sip);

                GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/2 - _row.ixp: {0}", _row.ixp);

                try {
                    GString l_sFileName = GString.Null;
                    // Vytáhnout dokument z WflEle
                    using (Stream fileStream = WflEleInst.OtevriEDokument(_row.ixb_sip, GInt32.Null, out l_sFileName)) {
                        GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/3 - _row.ixb_sip:{0}, l_sSipName{1}", _row.ixb_sip, l_sFileName);
                        if (l_sFileName.IsNullOrEmpty) {
                            throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120123, true));
                        }
                        GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/4 - _row.ixb_sip:{0}", _row.ixb_sip);

                        // The external id is requested before any upload. An empty id stops the
                        // process before a file is written.
                        l_oIdExtSpi = m_oAppLogic.StartUlozeniDoDigitSpi_DESA(_row.ixp, fileStream);
                        GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/5 - l_oIdExtSpi:{0}", l_oIdExtSpi);

                        if (l_oIdExtSpi.Trim() == string.Empty) {
                            throw new GArgumentNullException(23100218);
                        }
                        
                        // The local file is named after the external id, so id "ABC" produces
                        // "ABC.sip", and that name is also the uploaded name.
                        l_sSipName = l_oIdExtSpi + ".sip";
                        GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/6 - l_sFileName:{0}", l_sSipName);

                        GIOSupport.StreamToFile(fileStream, l_sTempPath + l_sSipName, true);
                        GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/7 - l_sTempPath + l_sFileName: {0}{1}", l_sTempPath, l_sSipName);

                    }
                }
                catch (Exception ex) {
                    GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/8 ERROR - CHYBAOtevriEDokument _row.ixb_sip: {0}", _row.ixb_sip);
                    GLoggerExtensions.Error(Log, ex, "");
                    throw new GException(23100276, 23120153, _row.ixb_sip, ex);
                }

                GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/9 - _row.ixp: {0}", _row.ixp);

                // The storage type selects FTP or WsDms. An empty returned name counts as failure
                // and stops before EndUlozeniDoDigitSpi_DESA.
                if (UlozSIPBalicekDoUlozisteDleTypu(l_sSipName, l_sTempPath).Trim() == string.Empty)
                    throw new GArgumentNullException(23100219);

                GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/10 - l_idExtSpi: {0}", l_oIdExtSpi);
                if (l_oIdExtSpi.Trim() == string.Empty) {
                    throw new GArgumentNullException(23100220);
                }

                // The end call runs only after the upload has succeeded. The row's state and
                // external id are updated only after it returns.
                m_oAppLogic.EndUlozeniDoDigitSpi_DESA(l_oIdExtSpi);

                UpdateStavExtAIdExt(_row.ixp, Wfl.Interface.SpicsexEnum.PredatZPodatelny, l_oIdExtSpi);

                GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA 23100267/11 - l_idExtSpi: {0}", l_oIdExtSpi);
                GLoggerExtensions.Debug(Log, "UlozSIPBalicekProDigitSpi_DESA EBD 23100267/12 - _row.ixp: {0}", _row.ixp);

            }
            catch (GException ex) {
                GLoggerExtensions.Error(Log, ex, "");
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100221, 23120054, ex);
            }
            finally {
                try {
                    System.IO.File.Delete(l_sTempPath + l_sSipName);
                }
                catch (Exception) {
                }
            }
        }
        public void AktualizujStavSIPVDigitSpi_DESA(GString _ixp, GString _idExtSpi, out string _desaKod) {
            // The state code comes back through _desaKod; DoAkceSeSIP converts it into display
            // text.
            m_oAppLogic.AktualizujStavSIPVDigitSpi_DESA(_ixp, _idExtSpi,out _desaKod);
        }
        public void UpdateStavExt_DESA(DateTime _odData) {
            m_oAppLogic.UpdateStavExt_DESA(_odData);
        }
        /// <summary>
        /// When IsDESA_extSystem() returns false, this method throws instead of updating.
        /// </summary>
        public void UpdateStavArchivaceHromadne() {
            if (Telvovio.Wfl.Client.GWflClientCommon.IsDESA_extSystem()) {
                GLoggerExtensions.Debug(Log, "UpdateStavArchivaceHromadne:UpdateStavArchivaceHromadne 23100310 DESA");
                m_oAppLogic.UpdateStavArchivace_DESA();
            }
            else {
                //Hromadnou archivaci jinak než přes DESA negeneruji.
                throw new GNonFatalException("ERROR 23100311");
            }
        }
        /// <summary>
        /// Calls the same proxy method as above but skips the IsDESA_extSystem() check.
        /// </summary>
        public void UpdateStavArchivace_DESA() {
            m_oAppLogic.UpdateStavArchivace_DESA();
        }


        /// <summary>
        /// Zapujceni DIP z digitalni spisovny a ulozeni pro prohlizeni aplikace DIP
        /// </summary>
        public bool ZapujciDIPZDigitSpiAUlozit(GSpiUniversalListDto _row) {
            // Chooses the DIP source: the external id when IsDESA_extSystem() is true, otherwise
            // the stored SIP document by ixb.
            bool Res = false;
            try {
                if (Telvovio.Wfl.Client.GWflClientCommon.IsDESA_extSystem()) {
                    Res = ZapujciDIPZDigitSpiAUlozit_DESA(_row.id_ext_spi);
                }
                else {
                    Res = ZapujciDIPZDigitSpiAUlozit_Telvovio(_row.ixb_sip);
                }
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100315, 23120054, ex);
            }
            return Res;
        }
        /// <summary>
        /// Zapujceni DIP z digitalni spisovny a ulozeni pro prohlizeni aplikace DIP
        /// </summary>
        public bool ZapujciDIPZDigitSpiAUlozit_Telvovio(GString _ixbSIP) {
            bool result = false;
            if (_ixbSIP.IsNullOrEmpty) {
                throw new GArgumentNullException(23100328);
            }
            // A configured loan folder takes precedence; if none is set, CreateTempFile is used as
            // is. A configured folder gets a trailing separator so the concatenation below lands
            // inside it.
            string l_sTempPath = UserProcess.UserSettings.GetUserSetting("GDEV00N0B30T", "vypujckyDIP").Trim();
            if (l_sTempPath == string.Empty) {
                l_sTempPath = GTempFiles.CreateTempFile();
            }
            else if (!Path.EndsInDirectorySeparator(l_sTempPath)) {
                l_sTempPath += Path.DirectorySeparatorChar;
            }
            try {
                // Vytáhnout DIP z WflEle
                GString l_sSipDIPExt;
                // The document's own file name is used as the local name. For example, folder
                // "C:\loans\" and name "a.zip" give "C:\loans\a.zip".
                using (Stream fileStream = WflEleInst.OtevriEDokument(_ixbSIP, GInt32.Null, out l_sSipDIPExt)) {
                    if (l_sSipDIPExt.IsNullOrEmpty) {
                        throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120123, true));
                    }
                    GIOSupport.StreamToFile(fileStream, l_sTempPath + l_sSipDIPExt.ToString(), true);
                    result = true;
                    // Deleting and re-adding the group ensures that only this loan's path remains
                    // under ZapujceniDIP/DIPPath in the process context.
                    UserProcess.Context.DeleteGroup("ZapujceniDIP");
                    UserProcess.Context.AddGroup("ZapujceniDIP");
                    UserProcess.Context.SetAddParam("ZapujceniDIP", "DIPPath", l_sTempPath + l_sSipDIPExt.ToString());
                }
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100330, 23120054, ex);
            }
            return result;
        }

        public System.IO.Stream ZapujciDIPZDigitSpi_DESA(string _idExtSpi) {
            return m_oAppLogic.ZapujciDIPZDigitSpi_DESA(_idExtSpi);
        }
        /// <summary>
        /// Zapujceni DIP z digitalni spisovny a ulozeni pro prohlizeni aplikace DIP
        /// </summary>
        public bool ZapujciDIPZDigitSpiAUlozit_DESA(string _idExtSpi) {
            // An empty or whitespace-only external id throws before any folder is chosen.
            bool result = false;
            if (_idExtSpi.Trim() == string.Empty) {
                throw new GArgumentNullException(23100253);
            }
            // The file name is derived from the id, so id "42" gives "DIP_42.zip".
            string l_sDIPName = "DIP_" + _idExtSpi + ".zip";
            string l_sTempPath = UserProcess.UserSettings.GetUserSetting("GDEV00N0B30T", "vypujckyDIP").Trim();
            if (l_sTempPath == string.Empty) {
                l_sTempPath = GTempFiles.CreateTempFile();
            }
            try {
                GLoggerExtensions.Debug(Log, "ZapujciDIPZDigitSpiAUlozit_DESA START 23100256/1  _idExtSpi: {0}", _idExtSpi);
                using (Stream fileStream = m_oAppLogic.ZapujciDIPZDigitSpi_DESA(_idExtSpi)) {
                    // A backslash is always inserted between folder and name. For example, folder
                    // "C:\loans" gives "C:\loans\DIP_42.zip".
                    string path = l_sTempPath + "\\" + l_sDIPName;
                    GIOSupport.StreamToFile(fileStream, path, true);
                    // The logged length is read from the stream returned by the proxy.
                    GLoggerExtensions.Debug(Log, "ZapujciDIPZDigitSpiAUlozit_DESA 23100256/2  fileStream: {0}l_sTempPath + l_sDIPName: {1}{2}", fileStream.Length, l_sTempPath, l_sDIPName);
                    // The context group is reset as in the non-DESA loan, so DIPPath holds only
                    // the path just written.
                    UserProcess.Context.DeleteGroup("ZapujceniDIP");
                    UserProcess.Context.AddGroup("ZapujceniDIP");
                    UserProcess.Context.SetAddParam("ZapujceniDIP", "DIPPath", path);
                }
                GLoggerExtensions.Debug(Log, "ZapujciDIPZDigitSpiAUlozit_DESA END 23100256/3  _idExtSpi: {0}l_sTempPath + l_sDIPName: {1}{2}", _idExtSpi, l_sTempPath, l_sDIPName);
                // Set only after the file is written and its path stored. Failures throw rather
                // than return false.
                result = true;
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100252, 23120054, ex);
            }
            return result;
        }



        /// <summary>
        /// Nastaví uživatele pro spolupráci s digitalní spisovnou DESA
        /// </summary>
        public void SetupUser_DESA(GDesaUsersSeznamDto _user) {
            // The user record is passed unchanged to the proxy.
            m_oAppLogic.SetupUser_DESA(_user);
        }
        /// <summary>
        /// Nastaví role uživatele pro spolupráci s digitalní spisovnou DESA
        /// </summary>
        public void SetUserRoles_DESA(GString _login, List<GString> _role) {
            m_oAppLogic.SetUserRoles_DESA(_login, _role);
        }
        /// <summary>
        /// Uloži spisy uživatele pro spolupráci s digitalní spisovnou DESA
        /// </summary>
        public void SetUserLocations_DESA(GString _login, List<GString> _locations) {
            m_oAppLogic.SetUserLocations_DESA(_login, _locations);
        }
        /// <summary>
        /// Smaže uživatele pro spolupráci s digitalní spisovnou DESA
        /// </summary>
        public void DeleteUser_DESA(GDesaUsersSeznamDto _user) {
            m_oAppLogic.DeleteUser_DESA(_user);
        }
        /// <summary>
        /// Vrátí seznam zařazení do DSS uživatele pro spolupráci s digitalní spisovnou DESA
        /// </summary>
        public List<GDesaUsersRoleDto> GetRoleDesaUserInfo(GString _login) {
            // The login is checked only for emptiness. The list returned comes from the shared
            // DesaUserInfo cache, whatever login is passed.
            try {
                if (_login.IsNullOrEmpty) {
                    throw new GArgumentNullException(23100260);
                }
                return DesaUserInfo.Roles;
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100261, 23120054, ex);
            }
        }
        /// <summary>
        /// Vrátí seznam práv - vždy ze závodu kde je uživatel registrován v něm
        /// vyžaduje minium práv
        /// </summary>
        public List<GDesaUsersLocationDto> GetLocationsDesaUserInfo(GString _login) {
            // As with roles, the login is only validated and the list comes from the shared
            // DesaUserInfo cache.
            try {
                if (_login.IsNullOrEmpty) {
                    throw new GArgumentNullException(23100263);
                }
                return DesaUserInfo.Locations;
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100262, 23120054, ex);
            }
        }

        /// <summary>
        /// Instance-level cache behind DesaUserInfo; it starts as null.
        /// </summary>
        private GDesaUsersDto  m_DesaUserInfo;

        /// <summary>
        /// Vrátí globální informace o spolupráci s digitalní spisovnou DESA
        /// </summary>
        public GDesaUsersDto DesaUserInfo {
            // Lookup order is the instance field, then the "Desa"/"GetDesaUserInfo" entry in the
            // process context, then the proxy. Other instances in the same user process reuse the
            // context entry. A null result from the proxy leaves the cache empty, so the next read
            // calls the proxy again.
            get {
                if (m_DesaUserInfo == null) {
                    if((UserProcess.Context.GetParam("Desa", "GetDesaUserInfo")) == null) {
                        DesaUserInfo = m_oAppLogic.GetUsers_DESA();
                    }
                    else {
                        m_DesaUserInfo = (GDesaUsersDto)UserProcess.Context.GetParam("Desa", "GetDesaUserInfo");
                    }
                }
                return m_DesaUserInfo;
            }
            // Adds the "Desa" group and stores the value there, then sets the field, so the
            // context and this instance hold the same object.
            set {
                UserProcess.Context.AddGroup("Desa");
                UserProcess.Context.SetAddParam("Desa", "GetDesaUserInfo", value);
                m_DesaUserInfo = value;
            }
        }



        /// <summary>
        /// Builds a fresh fixed list on each call, with codes "1" to "3" and their acronyms and
        /// names, so callers may modify it freely.
        /// </summary>
        public static List<RoleUserDto> GetRoleUserCislenik_DESA() {
            try {
                List<RoleUserDto> l_lOut = new List<RoleUserDto>();
                l_lOut.Add(new RoleUserDto() { role = "1", roleAcr = "producer_admin", roleNazev = "administrátor" });
                l_lOut.Add(new RoleUserDto() { role = "2", roleAcr = "producer_archivist", roleNazev = "archivátor" });
                l_lOut.Add(new RoleUserDto() { role = "3", roleAcr = "producer_read_only", roleNazev = "čtenář" });
                return l_lOut;
            }
            catch (GException) {
                throw;
            }
            catch (Exception ex) {
                throw new GException(23100259, 23120054, ex);
            }
        }
        

    }
}
