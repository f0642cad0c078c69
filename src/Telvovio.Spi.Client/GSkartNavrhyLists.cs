/*
 * Client-side object for the shredding and delimitation lists of the filing office. Most public
 * methods pass their arguments to the IGSkartNavrhyLists application-logic object that the
 * constructor creates. Some work happens here instead: filter settings stored per user, gates
 * based on database version, the list of process types offered, checks on the shredding year and
 * numbering of selected IDs. The largest part imports an NDA batch: it parses and checks the XML,
 * stores the file as an e-document, matches its records to packages or entities, then applies
 * decisions or receipt data, collecting per-item outcomes in a GGroupResult and a message text.
 * IxbNDA_4 and TypSeznamu are shared state: the import sets them and the apply steps read them.
 */
using Telvovio.Gin.Client;
using Telvovio.Gin.Interface;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Interface;
using Telvovio.Support.Dms;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Telvovio.Esu.Client;

namespace Telvovio.Spi.Client
{
    /// <summary>
    /// The helper objects below are created on first use with this instance's UserProcess and then
    /// reused for the lifetime of this client object.
    /// </summary>
    public class GSkartNavrhyLists : GAppLogicClient
    {
        private GWflGlobal m_GWflGlobal;
        protected GWflGlobal WflGlobalInst
        {
            get
            {
                // The first call creates the instance and later calls return the same one; nothing
                // resets it.
                if (m_GWflGlobal == null)
                {
                    m_GWflGlobal = new GWflGlobal(UserProcess);
                }
                return m_GWflGlobal;
            }
        }

        private GWflEle m_GWflEle;
        protected GWflEle WflEleInst
        {
            get
            {
                if (m_GWflEle == null)
                {
                    m_GWflEle = new GWflEle(UserProcess);
                }
                return m_GWflEle;
            }
        }

        /// <summary>
        /// Starts in package mode. An anonymous NDA import may switch it to BalikyEntity, and the
        /// apply steps read it to decide whether group-result rows are keyed by package ID or by
        /// entity ID.
        /// </summary>
        public TypZobrazeniSeznamuSpi TypSeznamu { get; set; } = TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik;

        /// <summary>
        /// Holds the e-document ID of the stored NDA batch file. NacteniInformaciZNDA sets it and
        /// OpravDlePosouzeniZNDA and UlozInformaceOPrevzetiNDA pass it on as ixbNda, so those steps
        /// depend on the import having set it first.
        /// </summary>
        public GString IxbNDA_4 { get; set; }

        /// <summary>
        /// GBoolean.Null marks "not asked yet", so a false answer is cached as well as a true one
        /// and the query runs once per instance.
        /// </summary>
        GBoolean m_IsGDUInstalace = GBoolean.Null;
        protected bool IsGDUInstalace
        {
            get
            {
                if (m_IsGDUInstalace == GBoolean.Null)
                {
                    // A separate GWflGlobal is created for this single query rather than reusing
                    // WflGlobalInst.
                    m_IsGDUInstalace = new GWflGlobal(UserProcess).IsGDUInstalace();
                }
                return m_IsGDUInstalace;
            }
        }

        GAkceVeSpisovne m_GAkceVeSpisovne;
        protected GAkceVeSpisovne AkceVeSpisovneInst
        {
            get
            {
                if (m_GAkceVeSpisovne == null)
                {
                    m_GAkceVeSpisovne = new GAkceVeSpisovne(UserProcess);
                }
                return m_GAkceVeSpisovne;
            }
        }

        GGduCommon m_GGduCommon;
        protected GGduCommon GduCommonInst
        {
            get
            {
                if (m_GGduCommon == null)
                {
                    m_GGduCommon = new GGduCommon(UserProcess);
                }
                return m_GGduCommon;
            }
        }

        private static readonly IGLogger Log = GLogManager.CurrentClassLogger();

        /// <summary>
        /// Passed to GResources.GetResourceText so that texts with the 2312xxxx IDs are looked up
        /// in this assembly's resources.
        /// </summary>
        private static Assembly ThisAssembly
        {
            get
            {
                return typeof(GSkartNavrhyLists).Assembly;
            }
        }

        /// <summary>
        /// The application-logic object behind every forwarding method. The constructor sets it and
        /// nothing later replaces it.
        /// </summary>
        IGSkartNavrhyLists m_oAppLogic;

        public GSkartNavrhyLists(GUserProcess userProcess) : base(userProcess)
        {
            // UserProcess.CreateObject resolves the implementation from the interface type, and
            // the cast makes it typed.
            m_oAppLogic = (IGSkartNavrhyLists)UserProcess.CreateObject(typeof(IGSkartNavrhyLists));
        }

        /// <summary>
        /// Vlastni is always written under the given setting ID. RokSkartace is written only when
        /// it is non-null and above 2000; for example, 1999 is not written and the value saved
        /// earlier stays. GException passes through unchanged and any other exception is wrapped in
        /// a GException.
        /// </summary>
        public void SaveSettingsFiltru(GPripravaSkartNavrhuFiltrDto _dto, string ID = "000000N0CEK1")
        {
            try
            {
                UserProcess.UserSettings.SetUserSetting(ID, "Vlastni", _dto.Vlastni.ToString());

                if (!_dto.RokSkartace.IsNull && _dto.RokSkartace > 0 && _dto.RokSkartace > 2000)
                {
                    UserProcess.UserSettings.SetUserSetting(ID, "RokSkartace", _dto.RokSkartace.ToString());
                }
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception _e)
            {
                throw new GException(23100475, 23120239, _e);
            }
        }

        /// <summary>
        /// The counterpart of SaveSettingsFiltru; it must use the same ID to read back what was
        /// saved. A missing or unreadable setting falls back to false for Vlastni and to the
        /// current year of the local clock for RokSkartace.
        /// </summary>
        public void GetSettingsFiltru(ref GPripravaSkartNavrhuFiltrDto _dto, string ID = "000000N0CEK1")
        {
            try
            {
                _dto.Vlastni = Telvovio.Wfl.Client.GWflClientCommon.GetSettingBoolValue(
                    UserProcess.UserSettings.GetUserSetting(ID, "Vlastni"), false);

                _dto.RokSkartace = new GInt16(Telvovio.Wfl.Client.GWflClientCommon.GetSettingIntValue(
                    UserProcess.UserSettings.GetUserSetting(ID, "RokSkartace"), DateTime.Now.Year));
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception _e)
            {
                throw new GException(23100474, 23120239, _e);
            }
        }

        public GSpitskaDataSet.SeznamDataTable SeznamPripravaSkartNavrhu(TypZobrazeniSeznamuSpi _typSeznamu,
            GString[] _ixsUlozMist, TypFormyDokumentu _typFormyDok,
            bool _fyzicky, bool _hybridniFyzicky, bool _hybridniElektronicky, bool _elektronicky,
            params GFilter<FilSpitska>[] filters)
        {
            return m_oAppLogic.SeznamPripravaSkartNavrhu(_typSeznamu, _ixsUlozMist, _typFormyDok,
                _fyzicky, _hybridniFyzicky, _hybridniElektronicky, _elektronicky, filters);
        }

        public GSpitskaDataSet.SeznamDataTable SeznamPripravaSkartNavrhuEntit(GPripraveSkartRizeniFiltrDto _filtrDto)
        {
            return m_oAppLogic.SeznamPripravaSkartNavrhuEntit(_filtrDto);
        }

        /// <summary>
        /// Both conditions must hold: the database must pass the version test and the
        /// gin_n23_spis_sk parameter must equal 1, with 0 used when the parameter is absent. In a
        /// development environment the result is forced to true either way.
        /// </summary>
        public bool IfSkartRizeniPoEntitach()
        {
            bool _b = UserProcess.TestMinDbVersion(525, 2, 6, 525, 3, 1)
                && UserProcess.Configuration.GetDatabaseParameter("gin_n23_spis_sk", 0) == 1;
            if (IGWflCommon.IsVyvoj())
                _b = true;
            return _b;
        }

        /// <summary>
        /// Gated only by the database version test, and forced to true in a development
        /// environment.
        /// </summary>
        public bool IfUkladatIxpDokSInformaciNDA()
        {
            bool _b = UserProcess.TestMinDbVersion(525, 9, 46, 525, 9, 11);
            if (IGWflCommon.IsVyvoj())
                _b = true;
            return _b;
        }

        public GSpitskaDataSet.SeznamDataTable GetAktualSpitskaData(TypSkartacnihoDokladu _typ,
            TypZobrazeniSeznamuSpi _typSeznamu, GString[] _ixsUlozMist)
        {
            return m_oAppLogic.GetAktualSpitskaData(_typ, _typSeznamu, _ixsUlozMist);
        }

        public GSpitskaDataSet.SeznamDataTable GetAktualSpitskeData(TypSkartacnihoDokladu _typ, GInt64 _ikc, GString[] _ixsUlozMist, bool pozastavene = false)
        {
            return m_oAppLogic.GetAktualSpitskeData(_typ, _ikc, _ixsUlozMist, pozastavene);
        }

        public GSpitskaDataSet.SeznamDataTable AddBalikDoSkartNavrhu(GString _ixsZup, GSkartRizeniFiltrBaseDto _filtr)
        {
            return m_oAppLogic.AddBalikDoSkartNavrhu(_ixsZup, _filtr);
        }

        /// <summary>
        /// For the seven action types listed, the selected IDs are numbered first, then the action
        /// is sent to the application logic. The numbering is therefore stored before the action
        /// runs. Any other action type goes through unchanged.
        /// </summary>
        public GString Akce(GSkartRizeniAkceInputDto _input)
        {
            switch (_input.TypAkce)
            {
                // Order numbers follow the order of _input.IDs, as assigned by
                // SetPoradoveCislo(GString[]).
                case TypAkceSkartacnihoRizeni.PredlozitKEditaciVSS:
                case TypAkceSkartacnihoRizeni.Predlozit:
                case TypAkceSkartacnihoRizeni.ProvestEditaciSSK:
                case TypAkceSkartacnihoRizeni.NahratDelimitacniNavrh:
                case TypAkceSkartacnihoRizeni.ProvestEditaciSSKSSN:
                case TypAkceSkartacnihoRizeni.PredlozitKEditaciSSN:
                case TypAkceSkartacnihoRizeni.ProvestEditaciSSNSSK:
                    SetPoradoveCislo(_input.IDs);
                    break;
                default:
                    break;
            }
            return m_oAppLogic.Akce(_input);
        }

        /// <summary>
        /// The list order is the order of the Add calls. With the Slovak culture only ObsahSpisu
        /// and Skartace are returned. Outside it, phase Ginis8 or Ginis9 gives 11 entries, Ginis12
        /// gives 9 because the two delimitation entries are left out, and MimoGin or VlastniGin
        /// gives 4: the two removal entries plus ObsahSpisu and Skartace.
        /// </summary>
        public List<TypSkartacnihoRizeni> GetPripravaSkartRizeniList()
        {
            bool _bSlovenskaVerze = Telvovio.Wfl.Client.GWflClientCommon.IsSlovenskoDbCulture();
            FazeGinisuEnum _fazeGinisu = WflGlobalInst.GetFazeGinisuTyp();

            List<TypSkartacnihoRizeni> _skartRizeni = new List<TypSkartacnihoRizeni>();
            if (!_bSlovenskaVerze)
            {
                // Vyřadit ze skartačních rozhodnutí
                _skartRizeni.Add(TypSkartacnihoRizeni.VyraditZeSkartNavrhu);
                // Předřadit
                _skartRizeni.Add(TypSkartacnihoRizeni.Pretridit);
            }
            // The five proposal and check types, and the delimitation pair, are offered only when
            // the phase is neither MimoGin nor VlastniGin and the culture is not Slovak.
            if (_fazeGinisu != FazeGinisuEnum.MimoGin && _fazeGinisu != FazeGinisuEnum.VlastniGin
                && !_bSlovenskaVerze)
            {
                // Navrh na skartaci fyzickych dokumentu
                // Navrh na skartaci elektronickych dokumentu
                // Navrh na skartaci elektronickych dokumentu s ukladanim
                // Kontrola skartacniho rozhodnuti
                // Definitivni navrh
                if (_fazeGinisu == FazeGinisuEnum.Ginis8
                    || _fazeGinisu == FazeGinisuEnum.Ginis9
                    || _fazeGinisu == FazeGinisuEnum.Ginis12)
                {
                    _skartRizeni.Add(TypSkartacnihoRizeni.NavrhFyzicky);
                    _skartRizeni.Add(TypSkartacnihoRizeni.NavrhElektronicky);
                    _skartRizeni.Add(TypSkartacnihoRizeni.NavrhElektronickySNalohanim);
                    _skartRizeni.Add(TypSkartacnihoRizeni.Kontrola);
                    _skartRizeni.Add(TypSkartacnihoRizeni.DefinitivniNavrh);
                }
                // Delimitace a delimitacni navrh
                if (_fazeGinisu == FazeGinisuEnum.Ginis8
                    || _fazeGinisu == FazeGinisuEnum.Ginis9)
                {
                    _skartRizeni.Add(TypSkartacnihoRizeni.Delimitace);
                    _skartRizeni.Add(TypSkartacnihoRizeni.DelimitacniNavrh);
                }
            }
            // Obsah spisu
                _skartRizeni.Add(TypSkartacnihoRizeni.ObsahSpisu);
            // Předložit zprávu o provedené akci
            _skartRizeni.Add(TypSkartacnihoRizeni.Skartace);

            return _skartRizeni;
        }

        public GSpitixpDataSet.SeznamDataTable GetAktualSpitixpData()
        {
            return m_oAppLogic.GetAktualSpitixpData();
        }

        public void AddDoSeznamuProDelimitaci(params GFilter<FilSpitspi>[] filters)
        {
            m_oAppLogic.AddDoSeznamuProDelimitaci(filters);
        }

        /// <summary>
        /// A null or empty year returns false with _info left empty. On a development database or
        /// in debug mode the year check is skipped, and so is the document-type check, so any year
        /// and any type pass.
        /// </summary>
        public bool GetEnabledAkceSkartRizeni(TypSkartacnihoDokladu _typ, GInt16 _rokSkartace, out string _info)
        {
            _info = string.Empty;
            if (_rokSkartace == null || _rokSkartace.IsNull)
            {
                return false;
            }

            // Outside development, the year is compared with the server clock, not the local one.
            if (!WflGlobalInst.IsVyvojDb() && !UserProcess.DebugMode)
            {
                Int16 _rok = WflGlobalInst.GetServerDateTime().Year;
                switch (_typ)
                {
                    // Taking server year Y: a physical document allows years up to Y, so Y+1
                    // returns false with the message in _info. An electronic document allows up to
                    // Y+1, so Y+2 is the first year refused.
                    case TypSkartacnihoDokladu.Fyzicky:
                        if (_rokSkartace > _rok)
                        {
                            _info = GResources.GetResourceText(23120257);
                            return false;
                        }
                        break;
                    case TypSkartacnihoDokladu.Elektronicky:
                        if (_rokSkartace > _rok + 1)
                        {
                            _info = GResources.GetResourceText(23120257);
                            return false;
                        }
                        break;
                    // Any other document type is an argument error, but only when the year check
                    // actually runs.
                    default:
                        throw new GArgumentException(23100496, "TypSkartacnihoDokladu: " + _typ.ToString());
                }
            }
            return true;
        }

        public void AddDoDelimitacnihoNavrhu(GString ixp, GString ixsDelim, bool oznacit)
        {
            m_oAppLogic.AddDoDelimitacnihoNavrhu(ixp, ixsDelim, oznacit);
        }

        public GString GetIxsSka(GString _ixs, bool _isBalik, out GString _ixsSpi, out GInt16 _prizSke)
        {
            return m_oAppLogic.GetIxsSka(_ixs, _isBalik, out _ixsSpi, out _prizSke);
        }

        public void VyraditZDelimitacnihoNavrhu(GString[] pids, GString ixsDelim)
        {
            m_oAppLogic.VyraditZDelimitacnihoNavrhu(pids, ixsDelim);
        }

        public GString PripravDelimitacniNavrh(GString[] pids, GString ixsEsu)
        {
            return m_oAppLogic.PripravDelimitacniNavrh(pids, ixsEsu);
        }

        public void ProvestDelimitaci(GString _ixsDelim, GString[] pids)
        {
            m_oAppLogic.ProvestDelimitaci(_ixsDelim, pids);
        }

        public GSpitskaDataSet.SeznamDataTable SeznamPripravaNavrhuMimoradSkart(params GFilter<FilSpitska>[] filters)
        {
            return m_oAppLogic.SeznamPripravaNavrhuMimoradSkart(filters);
        }

        public void AddDoSeznamuProMimoradSkart(GString ixsBaliku, GInt16 rezim)
        {
            m_oAppLogic.AddDoSeznamuProMimoradSkart(ixsBaliku, rezim);
        }

        public void SmazZaznamZeSpitska(GString ixsBaliku)
        {
            m_oAppLogic.SmazZaznamZeSpitska(ixsBaliku);
        }

        public void SmazZaznamZeSpitske(GString _ixp)
        {
            m_oAppLogic.SmazZaznamZeSpitske(_ixp);
        }

        /// <summary>
        /// For each selected ID, ZobrazeniPoEntitach chooses between the entity-level and the
        /// package-level delete. If a delete throws, the loop stops; deletions already done are not
        /// rolled back here.
        /// </summary>
        public void SmazZTempTable(GString[] _selected, bool ZobrazeniPoEntitach)
        {
            foreach (GString _pid in _selected)
            {
                if (ZobrazeniPoEntitach)
                {
                    SmazZaznamZeSpitske(_pid);
                }
                else
                    SmazZaznamZeSpitska(_pid);
            }
        }

        public void Kontrola(GSkartRizeniKontrolaInputDto _filtrDto)
        {
            m_oAppLogic.Kontrola(_filtrDto);
        }

        /// <summary>
        /// Inverted gate: true when the database does NOT pass the version test.
        /// </summary>
        public bool MazatSpitkonPredKontrolouMetadat()
        {
            return !UserProcess.TestMinDbVersion(390, 4, 50, 524, 2, 13);
        }

        public GSpitskaDataSet.SeznamDataTable SkartacniRizeni(GSkartRizeniFiltrDto _filtr)
        {
            return m_oAppLogic.SkartacniRizeni(_filtr);
        }

        public GSpitixpDataSet.SeznamDataTable DelimitacniProtokol(GString ixsDel, bool oznacit)
        {
            return m_oAppLogic.DelimitacniProtokol(ixsDel, oznacit);
        }

        public void VyraditZeSkartNavrhu(GVyrazeniZeSkartRizeniInputDto _input)
        {
            m_oAppLogic.VyraditZeSkartNavrhu(_input);
        }

        public void Pretridit(GProvedeniSkartRizeniInputBaseDto _input)
        {
            m_oAppLogic.Pretridit(_input);
        }

        public void SetPoradoveCislo(Dictionary<GString, GInt32> table)
        {
            m_oAppLogic.SetPoradoveCislo(table);
        }

        public void Preradit(GString[] pids, GString ixsSka, GString ixsSkaNew, GInt16 rezim, bool prepocet)
        {
            m_oAppLogic.Preradit(pids, ixsSka, ixsSkaNew, rezim, prepocet);
        }

        public void ProvestSkartacniRizeni(GProvedeniSkartRizeniInputBaseDto _inputDto)
        {
            m_oAppLogic.ProvestSkartacniRizeni(_inputDto);
        }

        public GSpitskaDataSet.SeznamDataTable ObsahSpisu(GString _ixp)
        {
            return m_oAppLogic.ObsahSpisu(_ixp);
        }

        public void VyjmoutNeboPreradit(GString ixp, GString ixsSka, ref GString ixsSkaNew,
            bool _novyBalik, GDateTime _datZmena, GInt16 rezim)
        {
            m_oAppLogic.VyjmoutNeboPreradit(ixp, ixsSka, ref ixsSkaNew, _novyBalik, _datZmena, rezim);
        }

        public void UpdatePrizSkar(GString ixsSka, SpicskaEnum _prizSkarEnum)
        {
            m_oAppLogic.UpdatePrizSkar(ixsSka, _prizSkarEnum);
        }

        public void ZapisInfoODavceZNDA(GSpisskrDto _row)
        {
            m_oAppLogic.ZapisInfoODavceZNDA(_row);
        }

        public bool IsDavkaZNDAVUlozisti(GSpisskrDto _row, TypDavkyZNDA _typDavky, out GString _ixb_nda_4)
        {
            return m_oAppLogic.IsDavkaZNDAVUlozisti(_row, _typDavky, out _ixb_nda_4);
        }

        /// <summary>
        /// An empty array does nothing. IDs are numbered from 1 in array order, so [A, B, C]
        /// becomes A=1, B=2, C=3, and the map goes to the dictionary overload. A repeated ID makes
        /// Dictionary.Add throw before anything is sent. Because the only catch is for Exception,
        /// every failure is wrapped, including a GException from the forwarded call. A null array
        /// fails at Length, outside the try, and is not wrapped.
        /// </summary>
        public void SetPoradoveCislo(GString[] _pids)
        {
            if (_pids.Length != 0)
            {
                try
                {
                    int _oCount = 1;
                    Dictionary<GString, GInt32> _pidsTable = new Dictionary<GString, GInt32>();
                    foreach (GString _pid in _pids)
                    {
                        _pidsTable.Add(_pid, new GInt32(_oCount));
                        _oCount++;
                    }
                    SetPoradoveCislo(_pidsTable);
                }
                catch (Exception _e)
                {
                    throw new GException(23100128, 23120054, _e);
                }
            }
        }

        public GOpravaSkartRizeniOutputDto OpravaSkartRizeni(GOpravaSkartRizeniImputDto _imput)
        {
            return m_oAppLogic.OpravaSkartRizeni(_imput);
        }

        public void UpdateNazevSkartNavrhu(GString _ixsSka, GString _nazev)
        {
            m_oAppLogic.UpdateNazevSkartNavrhu(_ixsSka, _nazev);
        }

        public void UlozInfoOPrevzetiNDA(GSkartRizeniDleNDAStru _stru, GDateTime _datumZmeny, GString _ixbNda4)
        {
            m_oAppLogic.UlozInfoOPrevzetiNDA(_stru, _datumZmeny, _ixbNda4);
        }

        public bool KontrolavatMetadataPredSkartacnimRizenim(TypSkartacnihoRizeni _typSkartRizeni)
        {
            string _dotaz;
            return KontrolavatMetadataPredSkartacnimRizenim(_typSkartRizeni, out _dotaz);
        }

        /// <summary>
        /// Only the five process types in the case list can require a metadata check, and only when
        /// spi_konmet_sr equals 1 (1 is also the default when the parameter is missing). If the
        /// parameter is set to another value, the result is false and _dotaz holds two resource
        /// lines, a blank line and a third line. Every other type returns false with an empty
        /// _dotaz.
        /// </summary>
        public bool KontrolavatMetadataPredSkartacnimRizenim(TypSkartacnihoRizeni _typSkartRizeni, out string _dotaz)
        {
            _dotaz = string.Empty;
            bool _bKontrolaMetadat = false;

            switch (_typSkartRizeni)
            {
                case TypSkartacnihoRizeni.NavrhFyzicky:
                case TypSkartacnihoRizeni.NavrhElektronickySNalohanim:
                case TypSkartacnihoRizeni.Kontrola:
                case TypSkartacnihoRizeni.DelimitacniProtokol:
                case TypSkartacnihoRizeni.VyraditZeSkartNavrhu:
                    if (UserProcess.Configuration.GetDatabaseParameter("spi_konmet_sr", 1) == 1)
                    {
                        _bKontrolaMetadat = true;
                    }
                    else
                    {
                        // The text is built from three resource entries joined with
                        // Environment.NewLine, with an extra newline before the last one.
                        _dotaz = GResources.GetResourceText(ThisAssembly, 23120190, true) + Environment.NewLine +
                            GResources.GetResourceText(ThisAssembly, 23120191, true) + Environment.NewLine + Environment.NewLine +
                            GResources.GetResourceText(ThisAssembly, 23120192, true);
                    }
                    break;
            }
            Log.Debug("KontrolavatMetadataPredSkartacnimRizenim 23900015 _typSkartRizeni: {0}, l_bKontrolaMetadat: {1}",
                _typSkartRizeni.ToString(),
                _bKontrolaMetadat);
            return _bKontrolaMetadat;
        }

        #region NacteniInformaciZNDA
        /// <summary>
        /// Načtení informací ze ZNDA v závislosti na typu davky
        /// </summary>
        /// <param name="_imputDto"></param>
        /// <param name="_hlaska"></param>
        /// <param name="_groupResult"></param>
        /// <param name="ANONYMNE"></param>
        /// <returns></returns>
        public bool NacteniInformaciZNDA(GNacteniDatNDAImputDto _imputDto,
            out string _hlaska, out GGroupResult _groupResult, out GString _ixsSka, bool ANONYMNE = false)
        {
            // _seznamBaliku = null pokud ANONYMNE; v tomto případě se načte seznam balíků a typ sknu ze zaslaných dat
            // Načtení na úrovni balíků: Zpracování NDA se omezuje na ExtIDDA, datum zmeny extID
            // Načtení na úrovni entit: Zpracování NDA se rozširuje o IDSpisu, datum zmeny spisu

            if (!ANONYMNE && _imputDto.data.Count == 0)
            {
                // A normal call must bring the list of packages or entities to process. An
                // anonymous call may come with none, because the list is built later from the
                // shredding process found through the first matching record.
                throw new GArgumentException(23100349);
            }

            // _zmena is the return value. It becomes true only when one of the decision phrases is
            // recognised or an apply step reports a change.
            bool _zmena = false;
            _hlaska = string.Empty;
            _groupResult = new GGroupResult();
            _ixsSka = GString.Null;
            bool insertDavkuDoUloziste = false;

            // GSsltprd is cleared before processing starts and again after a successful finish. An
            // exception skips the final clear.
            GSsltprd _oSsltprd = new GSsltprd(UserProcess);

            string _IDSkartRizeni = string.Empty;
            try
            {
                _oSsltprd.SmazVsechnyZaznamy();
                Log.Debug("NacteniInformaciZNda 23100366/1 START _typDavky: {0}, _seznamBaliku.Count.ToString(): {1}",
                    _imputDto.typDavky, _imputDto.data?.Count);

                // With an empty file path nothing is parsed or stored, and the method returns
                // false with an empty message.
                if (_imputDto.filePath != string.Empty)
                {
                    // Ulozit adresář pro další použití
                    if (!GWflClientCommon.IsFazeWebApp())
                    {
                        // The batch folder is remembered as a user setting for later use, except
                        // when the code runs as the web application.
                        UserProcess.UserSettings.SetUserSetting("GDEV00N0A9MY", "davkaZNDA", Path.GetDirectoryName(_imputDto.filePath));
                    }

                    // Column stands for "type not yet known" until the header attributes or the
                    // content decide it.
                    TypDavkyZNDA l_typDavkyInXml = TypDavkyZNDA.Column;
                    string l_IDPrejimky = string.Empty;
                    DateTime _datumVytvoreni = new DateTime();
                    bool l_hasSkartRozhodnuti = false;
                    bool l_hasPrejimka = false;
                    GSpisskrDto _spisskrDto = new GSpisskrDto();
                    XmlNode _rootXml;
                    List<GSkartRizeniDleNDAStru> _Davka;
                    Dictionary<GString, bool> _seznamZpracovani;
                    bool _bExtidda;
                    GString _ixsBaliku;
                    int _i;
                    XmlDocument _xmlDoc;
                    string _ID, _IDarchivu, _IDpuvodce;
                    try
                    {
                        _xmlDoc = new XmlDocument();
                        // A document already loaded by GetTypDavku is reused. Otherwise the file
                        // is loaded from the path.
                        if (_imputDto.davkaXml != null)
                        {
                            _xmlDoc = _imputDto.davkaXml;
                        }
                        else
                        {
                            _xmlDoc.Load(_imputDto.filePath);
                        }
                        _rootXml = _xmlDoc.DocumentElement;
                        // The ID, archive and originator attributes are required. A missing
                        // attribute causes a NullReferenceException, which the general catch below
                        // turns into the non-fatal "cannot read file" message naming the file. An
                        // empty value raises GArgumentNullException, which the GException catch
                        // passes on unchanged.
                        _ID = _rootXml.Attributes["ID"].Value;
                        _IDarchivu = _rootXml.Attributes["identifikatorArchivu"].Value;
                        _IDpuvodce = _rootXml.Attributes["identifikatorPuvodce"].Value;
                        if (_rootXml.Attributes["identifikatorSkartacnihoRizeni"] != null)
                        {
                            _IDSkartRizeni = _rootXml.Attributes["identifikatorSkartacnihoRizeni"].Value.Trim();
                            if (_IDSkartRizeni != string.Empty)
                                l_typDavkyInXml = TypDavkyZNDA.SkartRozhodnuti;
                        }
                        // This is checked after the decision ID, so when both header IDs are
                        // non-empty the batch is taken as Prejimka.
                        if (_rootXml.Attributes["identifikatorPrejimky"] != null)
                        {
                            l_IDPrejimky = _rootXml.Attributes["identifikatorPrejimky"].Value.Trim();
                            if (l_IDPrejimky != string.Empty)
                                l_typDavkyInXml = TypDavkyZNDA.Prejimka;
                        }
                        // The creation date is required because it becomes dat_vytvoreni and, for
                        // receipt records, DatExtArch. A missing or unparsable value gives a
                        // non-fatal error. DateTime.Parse uses the current culture.
                        if (_rootXml.Attributes["datumVytvoreni"] == null)
                        {
                            Log.Debug("NacteniInformaciZNDA 23900016/1 - datumVytvoreni");
                            throw new GNonFatalException(GResources.GetResourceText(23920008));
                        }
                        try
                        {
                            _datumVytvoreni = DateTime.Parse(_rootXml.Attributes["datumVytvoreni"].Value);
                        }
                        catch (Exception)
                        {
                            Log.Debug("NacteniInformaciZNDA 23900016/2 - datumVytvoreni");
                            throw new GNonFatalException(GResources.GetResourceText(23920008));
                        }

                        if (_ID == string.Empty)
                        {
                            throw new GArgumentNullException(23100341, "l_ID");
                        }
                        if (_IDarchivu == string.Empty)
                        {
                            throw new GArgumentNullException(23100336, "l_identifikatorArchivu");
                        }
                        if (_IDpuvodce == string.Empty)
                        {
                            throw new GArgumentNullException(23100337, "l_identifikatorPuvodce");
                        }
                        //hodnoty do tabulky SPISSKR
                        _spisskrDto.id_seznamu = new GString(_ID);
                        _spisskrDto.id_archivu = new GString(_IDarchivu);
                        _spisskrDto.id_puvodce = new GString(_IDpuvodce);
                        _spisskrDto.id_skart_riz = new GString(_IDSkartRizeni);
                        _spisskrDto.id_prejimky = new GString(l_IDPrejimky);
                        _spisskrDto.dat_vytvoreni = _datumVytvoreni;

                        // The first child of the root must be named after one of the two NDA
                        // element types. Only that first child is then checked for ExtIDDA
                        // (receipt content) and DatumExtAG (decision content).
                        if (_rootXml.FirstChild.Name != NDAImportFileElementType.SkartRozhodnuti.ToString()
                            && _rootXml.FirstChild.Name != NDAImportFileElementType.Prejimka.ToString())
                        {
                            throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120256, NDAImportFileElementType.SkartRozhodnuti.ToString()));
                        }

                        l_hasPrejimka = _rootXml.FirstChild.SelectSingleNode(NDAImportFileElementType.ExtIDDA.ToString()) != null;
                        l_hasSkartRozhodnuti = _rootXml.FirstChild.SelectSingleNode(NDAImportFileElementType.DatumExtAG.ToString()) != null;
                    }
                    catch (GException _exc)
                    {
                        Log.Debug("NacteniInformaciZNda 23100366/11 ERROR chyba: {0}", _exc.Message);
                        throw;
                    }
                    catch (Exception _se)
                    {
                        string l_fileName = Path.GetFileName(_imputDto.filePath);
                        Log.Debug("NacteniInformaciZNda 23100366/11 ERROR l_fileName: {0}, chyba: {1}",
                            l_fileName, _se.Message);
                        throw new GNonFatalException(GResources.GetResourceText(23920006, l_fileName));
                    }

                    // Header and content must agree. A decision header with ExtIDDA content, or a
                    // receipt header with DatumExtAG content, is refused. With no header ID, the
                    // content decides, and ExtIDDA wins when both are present.
                    switch (l_typDavkyInXml)
                    {
                        case TypDavkyZNDA.SkartRozhodnuti:
                            if (l_hasPrejimka)
                                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120178, true));
                            break;
                        case TypDavkyZNDA.Prejimka:
                            if (l_hasSkartRozhodnuti)
                                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120178, true));
                            break;
                        case TypDavkyZNDA.Column:
                            if (l_hasPrejimka)
                                l_typDavkyInXml = TypDavkyZNDA.Prejimka;
                            else if (l_hasSkartRozhodnuti)
                                l_typDavkyInXml = TypDavkyZNDA.SkartRozhodnuti;
                            break;
                    }

                    // The type the caller asked for must match the type found. When the caller
                    // asked for neither type, any resolved type is accepted and a batch still at
                    // Column is refused. Column therefore never gets past this switch.
                    switch (_imputDto.typDavky)
                    {
                        case TypDavkyZNDA.SkartRozhodnuti:
                            if (l_typDavkyInXml != TypDavkyZNDA.SkartRozhodnuti)
                                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120172, true));
                            break;
                        case TypDavkyZNDA.Prejimka:
                            if (l_typDavkyInXml != TypDavkyZNDA.Prejimka)
                                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120171, true));
                            break;
                        default:
                            if (l_typDavkyInXml == TypDavkyZNDA.Column)
                            {
                                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120177, true)); // Dávka neobsahuje žadné informace ze ZNDA, které by se daly načíst.
                            }
                            break;
                    }

                    Log.Debug("NacteniInformaciZNda 23100366/2 l_typDavky: {0}, _seznamBaliku.Count.ToString(): {1}",
                        l_typDavkyInXml, _imputDto.data?.Count);
                    IxbNDA_4 = new GString(12);

                    // The stream is always opened from filePath, even when davkaXml was supplied,
                    // and it is disposed once the document has been stored.
                    using (Stream _stream = GIOSupport.FileToStream(_imputDto.filePath))
                    {
                        GString _obsah;
                        // If this batch is already in storage, a new version of the existing
                        // e-document is written and insertDavkuDoUloziste is set, which later
                        // skips writing the batch record again. Otherwise a new e-document is
                        // created, and its record is written after parsing.
                        if (IsDavkaZNDAVUlozisti(_spisskrDto, l_typDavkyInXml, out _obsah))
                        {
                            IxbNDA_4 = _obsah;
                            GString _typVazby = GString.Null;
                            GString _vyraditAG = GString.Null;
                            GInt32 _revision = null;
                            GString _fileSize = null;
                            Log.Debug("NacteniInformaciZNda 23100366/3 _filePath: {0}, _seznamBaliku.Count.ToString(): {1}", _imputDto.filePath, _imputDto.data?.Count);
                            IxbNDA_4 = WflEleInst.VlozNovouVerziEDokumentBezNastaveniVazby(IxbNDA_4,
                                _typVazby, _spisskrDto.id_seznamu, "Davka z NDA", Path.GetFileName(_imputDto.filePath), _stream, _vyraditAG, ref _revision, ref _fileSize);

                            insertDavkuDoUloziste = true;
                        }
                        else
                        {
                            Log.Debug("NacteniInformaciZNda 23100366/4 _filePath: {0}, _seznamBaliku.Count.ToString(): {1}", _imputDto.filePath, _imputDto.data?.Count);
                            IxbNDA_4 = WflEleInst.VlozEDokument(_spisskrDto.id_seznamu, "Davka z NDA", Path.GetFileName(_imputDto.filePath), _stream);
                        }
                    }
                    // Processing cannot go on without the stored document ID, because every
                    // correction or receipt record refers to it.
                    if (IxbNDA_4.IsNullOrEmpty)
                    {
                        throw new GArgumentNullException(23100342);
                    }
                    _spisskrDto.ixb_nda_4 = IxbNDA_4;

                    _Davka = new List<GSkartRizeniDleNDAStru>();
                    _seznamZpracovani = new Dictionary<GString, bool>();
                    _bExtidda = false;
                    Log.Debug("NacteniInformaciZNda 23100366/5");
                    _ixsBaliku = GString.Null;

                    _i = 0;
                    // Each child of the root is one record. For each record, _info is rebuilt, and
                    // the record is matched either by entity (BalikyEntity) or by the package that
                    // contains it.
                    foreach (XmlNode _skartRozhodnutiovyListXml in _rootXml.ChildNodes) // package, message
                    {
                        _i += 1;
                        GSkartRizeniDleNDAStru _info = new GSkartRizeniDleNDAStru();
                        string _atribut_Ext_AG= string.Empty;
                        XmlNode _prvkyDleNDAXml = null;
                        XmlNode _etext = null;
                        XmlNode _etextPosouzeni = null;

                        // Only Tagy, ExtIDDA and DatumExtAG child nodes are used. If a name
                        // appears more than once, the last one wins.
                        foreach (XmlNode _prvekDleNDAXml in _skartRozhodnutiovyListXml.ChildNodes)
                        {
                            if (_prvekDleNDAXml.Name == NDAImportFileElementType.Tagy.ToString())
                            {
                                _prvkyDleNDAXml = _prvekDleNDAXml;
                            }
                            else if (_prvekDleNDAXml.Name == NDAImportFileElementType.ExtIDDA.ToString())
                            {
                                _etext = _prvekDleNDAXml;
                            }
                            else if (_prvekDleNDAXml.Name == NDAImportFileElementType.DatumExtAG.ToString())
                            {
                                _etextPosouzeni = _prvekDleNDAXml;
                            }
                        }

                        // Every record must have Tagy, and the first child of Tagy gives the
                        // external document ID.
                        if (_prvkyDleNDAXml == null)
                        {
                            throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120256, NDAImportFileElementType.Tagy.ToString()));
                        }

                        _bExtidda = false;
                        if (_prvkyDleNDAXml.FirstChild == null)
                        {
                            throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120187, true)); //ID dokumentu nebo spisu
                        }
                        string l_IDdok = _prvkyDleNDAXml.FirstChild.Value.Trim();
                        GString l_ixpNase = GString.Null;
                        // On a GDU installation the external ID is mapped to the internal ixp.
                        // Otherwise the ID is used as it is.
                        if (IsGDUInstalace)
                        {
                            l_ixpNase = GduCommonInst.GetIxpByIdExt(l_IDdok);
                            Log.Debug("NacteniInformaciZNda 23100366/6 l_IDdok: {0}, l_ixpNase: {1}", l_IDdok, l_ixpNase);
                        }
                        else
                        {
                            l_ixpNase = new GString(l_IDdok);
                            Log.Debug("NacteniInformaciZNda 23100366/7  l_IDdok: {0}", l_IDdok);
                        }
                        // Matching is tried only for a 12-character trimmed ID that
                        // AkceVeSpisovneInst accepts. Any other record keeps an empty _info with
                        // _bExtidda false, so in package mode its ExtIDDA or DatumExtAG part adds
                        // nothing.
                        if ((!l_ixpNase.IsNullOrEmpty)
                            && l_ixpNase.Trimmed.ToString().Length == 12
                            && AkceVeSpisovneInst.JeEntitaVhodnaKNacteniDatZNDA(l_ixpNase))
                        {
                            // In anonymous mode the first accepted entity sets the shredding
                            // process. If the process has priz 1, it must belong to the current
                            // filing office, and list mode switches to BalikyEntity on both the
                            // input DTO and the TypSeznamu property. If no process is found,
                            // nothing is set and the next record tries again.
                            if (ANONYMNE && _ixsSka.IsNullOrEmpty)
                            {
                                _ixsSka = GetIxsSka(l_ixpNase, false, out GString _ixsZupSpi, out GInt16 _prizSke);
                                if (!_ixsSka.IsNullOrEmpty)
                                {
                                    if (_prizSke == 1)
                                    {
                                        if (_ixsZupSpi != WflGlobalInst.AktualniSpisovna)
                                        {
                                            throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120194, true));
                                        }
                                        _imputDto.typSeznamu = TypSeznamu = TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity;
                                    }
                                    _imputDto.ixsSka = _ixsSka;
                                }
                            }

                            // Entity mode: each record is matched to an item by its own ixp, not
                            // by its package.
                            if (_imputDto.typSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity)
                            {
                                // In anonymous entity mode, the full item list of the process is
                                // read with all four document forms enabled. This branch has no
                                // first-time guard, so it runs again for each accepted record.
                                if (ANONYMNE)
                                {
                                    // Читаем данные по списку
                                    GSkartRizeniFiltrDto _filtrAll = new GSkartRizeniFiltrDto();
                                    _filtrAll.IxsSka = _ixsSka;
                                    _filtrAll.TypSkartDokladu = TypSkartacnihoDokladu.Fyzicky;
                                    _filtrAll.TypZobrazeniSeznamu = TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik;
                                    _filtrAll.Fyzicky = true;
                                    _filtrAll.HybridniFyzicky = true;
                                    _filtrAll.Elektronicky = true;
                                    _filtrAll.HybridniElektronicky = true;
                                    GSpitskaDataSet.SeznamDataTable _oSkartaceAll = SkartacniRizeni(_filtrAll);
                                    _imputDto.data = IGSpiCommon.GetSeznamProZpracovaniDavky(_oSkartaceAll,
                                        _imputDto.typSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity ? true : false);
                                    Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/9  _ixsSka: {0}", _ixsSka);
                                }

                                //načtenú dávku z NDA
                                Log.Debug("NacteniInformaciZNda 23100366/10 START  _ixsSka: {0}", _ixsSka);
                                // Seznam _imputDto.data je predelany v akci SkartacniRizeni
                                foreach (GSkartRizeniDleNDAStru item in _imputDto.data)
                                {
                                    // On the first match, _info gets the ixp and the change date
                                    // of the document or file, and the ixp is recorded once in
                                    // _seznamZpracovani. _bExtidda stays false, because acceptance
                                    // in this mode is checked through that dictionary.
                                    if (item.Ixp == l_ixpNase)
                                    {
                                        _info = new GSkartRizeniDleNDAStru();
                                        _bExtidda = false;
                                        _info.Ixp = l_ixpNase;
                                        _info.DatZmenaDokSpis = item.DatZmenaDokSpis;
                                        if (_seznamZpracovani.ContainsKey(l_ixpNase))
                                        {
                                            break;
                                        }
                                        _seznamZpracovani.Add(l_ixpNase, false);
                                        break;
                                    }
                                }
                                Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/10 END _ixsSka: {0}", _ixsSka);
                            }
                            else
                            {
                                // Package mode: the entity's package is looked up. If there is
                                // none, the record is only logged and gets no _info.
                                GString _ixsZup = new GWflSpiCommon(UserProcess).GetIxsZup(l_ixpNase);
                                if (_ixsZup.IsNullOrEmpty)
                                {
                                    Log.Debug("NacteniInformaciZNda POZOR NENALEZEN BALIK  23100366/8 pro ID dokumentu: {0}", l_ixpNase);
                                }
                                else
                                {
                                    // In anonymous mode the first package found sets _ixsBaliku.
                                    // That guard makes the process lookup and the data load below
                                    // run only once. The process must exist, must have a filing
                                    // office, and that office must be the current one.
                                    if (ANONYMNE && _ixsBaliku.IsNullOrEmpty)
                                    {
                                        // Читаем данные по списку
                                        _ixsBaliku = _ixsZup;

                                        if (_ixsSka.IsNullOrEmpty)
                                        {
                                            _ixsSka = GetIxsSka(_ixsBaliku, true, out GString _ixsZupSpi, out GInt16 _prizSke);
                                            if (_ixsSka.IsNullOrEmpty)
                                            {
                                                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120193, _ixsZup));
                                            }
                                            if (_ixsZupSpi.IsNullOrEmpty)
                                            {
                                                throw new GNonFatalException("ERROR 23100437");
                                            }
                                            if (_ixsZupSpi != WflGlobalInst.AktualniSpisovna)
                                            {
                                                throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120194, true));
                                            }
                                            _imputDto.ixsSka = _ixsSka;
                                        }

                                        // The same all-forms filter as in entity mode loads the
                                        // process items, and the result replaces _imputDto.data.
                                        GSkartRizeniFiltrDto _filtrAll = new GSkartRizeniFiltrDto();
                                        _filtrAll.IxsSka = _ixsSka;
                                        _filtrAll.TypSkartDokladu = TypSkartacnihoDokladu.Fyzicky;
                                        _filtrAll.TypZobrazeniSeznamu = TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik;
                                        _filtrAll.Fyzicky = true;
                                        _filtrAll.HybridniFyzicky = true;
                                        _filtrAll.Elektronicky = true;
                                        _filtrAll.HybridniElektronicky = true;
                                        GSpitskaDataSet.SeznamDataTable _oSkartaceAll = SkartacniRizeni(_filtrAll);
                                        _imputDto.data = IGSpiCommon.GetSeznamProZpracovaniDavky(_oSkartaceAll,
                                            _imputDto.typSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity ? true : false);
                                        Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/9  _ixsSka: {0}", _ixsSka);
                                    }

                                    //načtenú dávku z NDA
                                    Log.Debug("NacteniInformaciZNda 23100366/10 START  _ixsSka: {0}", _ixsSka);
                                    // Seznam _imputDto.data je predelany v akci SkartacniRizeni
                                    foreach (GSkartRizeniDleNDAStru _item in _imputDto.data)
                                    {
                                        // _info is replaced on each pass. When no item has this
                                        // package, _info ends as an empty instance. On a match,
                                        // _bExtidda becomes true and the package is recorded once,
                                        // so several records from one package give a single key.
                                        _info = new GSkartRizeniDleNDAStru();
                                        if (_item.IxsBaliku == _ixsZup)
                                        {
                                            _bExtidda = true;
                                            _info.IxsBaliku = _ixsZup;
                                            _info.Ixp = l_ixpNase;
                                            _info.DatZmenaBaliku = _item.DatZmenaBaliku;
                                            if (_seznamZpracovani.ContainsKey(_ixsZup))
                                            {
                                                break;
                                            }
                                            _seznamZpracovani.Add(_ixsZup, false);
                                            break;
                                        }
                                    }
                                    Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/10 END _ixsSka: {0}", _ixsSka);
                                }
                            }
                        }

                        // A non-empty ExtIDDA value makes a receipt record. It is accepted in
                        // entity mode when the ixp was recorded, and in package mode when
                        // _bExtidda was set for this record. The batch creation date is used as
                        // the archive date.
                        if (_etext != null)
                        {
                            Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/11 START _ixsSka: {0}", _ixsSka);
                            if (_etext.FirstChild == null)
                            {
                                _atribut_Ext_AG = string.Empty;
                            }
                            else
                            {
                                _atribut_Ext_AG = _etext.FirstChild.Value.Trim();
                            }
                            if (_atribut_Ext_AG != string.Empty)
                            {
                                bool bAGOk = false;
                                // In entity mode _bExtidda is always false, so a record whose ixp
                                // was not recorded is refused by the fallback as well.
                                if (_imputDto.typSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity
                                    && _seznamZpracovani.ContainsKey(_info.Ixp))
                                {
                                    bAGOk = true;
                                }
                                else
                                {
                                    bAGOk = _bExtidda;
                                }
                                if (bAGOk)
                                {
                                    _info.IdentifikatorDA = new GString(_atribut_Ext_AG);
                                    _info.DatExtArch = _datumVytvoreni;
                                    _info.TypOperace = SpicposEnum.SpicposEnumPrevzitArchivem;
                                    _Davka.Add(_info);
                                }
                            }
                            Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/11 END _ixsSka: {0}", _ixsSka);
                        }

                        // The DatumExtAG element carries the decision text. The acceptance rule is
                        // the same as for ExtIDDA. An empty element in an accepted record is an
                        // error.
                        if (_etextPosouzeni != null)
                        {
                            Log.Debug("NactenInformaciZNda ANONYMNE 23100366/12 START _ixsSka: {0}", _ixsSka);
                            // overeni pushodnosti
                            bool bAGOk = false;
                            if (_imputDto.typSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity
                                && _seznamZpracovani.ContainsKey(_info.Ixp))
                            {
                                bAGOk = true;
                            }
                            else
                            {
                                bAGOk = _bExtidda;
                            }
                            if (bAGOk)
                            {
                                if (_etextPosouzeni.FirstChild == null)
                                {
                                    throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120187, true));
                                }
                                // The text is lowercased before matching, so capitalisation in the
                                // file does not matter, but the spelling and diacritics must be
                                // exact. Anything other than the four phrases is refused, and the
                                // message includes the text that was read.
                                string l_operace = _etextPosouzeni.FirstChild.Value.ToLower();
                                Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/12-1 START l_operace: {0}", l_operace);
                                switch (l_operace)
                                {
                                    case "vybrat za archiválii":
                                        _info.TypOperace = SpicposEnum.SpicposEnumVybratZaArchivni;
                                        _zmena = true;
                                        break;
                                    case "zničit":
                                        _info.TypOperace = SpicposEnum.SpicposEnumZnicit;
                                        _zmena = true;
                                        break;
                                    case "předložit k výběru":
                                        _info.TypOperace = SpicposEnum.SpicposEnumPredlozitKVyberu;
                                        _zmena = true;
                                        break;
                                    case "vyřadit z výběru":
                                        _info.TypOperace = SpicposEnum.SpicposEnumVyraditZVyberu;
                                        _zmena = true;
                                        break;
                                    default:
                                        throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120181, true) + Environment.NewLine + l_operace);
                                }
                                _Davka.Add(_info);
                                Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/12 DO-  l_infoIxp: {0}", _info);
                            }
                            Log.Debug("NacteniInformaciZNda ANONYMNE 23100366/12 END _ixsSka: {0}", _ixsSka);
                        }
                    }
                    Log.Debug("NacteniInformaciZNda 23100366/13 id_seznamu: {0}", _spisskrDto.id_seznamu);
                    // The batch record is written only when the file went in as a new e-document.
                    // For an existing one, only a new version was stored.
                    if (!insertDavkuDoUloziste)
                    {
                        ZapisInfoODavceZNDA(_spisskrDto);
                    }
                    Log.Debug("NacteniInformaciZNda 23100366/14");

                    // If no record produced a change item, the result is false with the "nothing
                    // loaded" message.
                    if (_Davka.Count == 0)
                    {
                        _hlaska += GResources.GetResourceText(ThisAssembly, 23120169, true);
                        Log.Debug("NacteniInformaciZNda 23100366/15 PROBLEM _hlaska: {0}", _hlaska);
                        _zmena = false;
                    }
                    else
                    {
                        Log.Debug("NacteniInformaciZNda 23100366/16 l_typDavky: {0}, l_oDavka: {1}",
                            l_typDavkyInXml, _Davka.Count);

                        // Column never arrives here because the earlier check refuses it. The
                        // called method assigns _hlaska through out, which replaces any earlier
                        // text.
                        switch (l_typDavkyInXml)
                        {
                            case TypDavkyZNDA.SkartRozhodnuti:
                                // ZobrazeniPoEntitach tells OpravDlePosouzeniZNDA to skip
                                // whole-package corrections.
                                OpravaSkartRizeniImputBaseDto _dataDto = new OpravaSkartRizeniImputBaseDto();
                                _dataDto.idSkartRizeniNDA = _IDSkartRizeni;
                                _dataDto.ixpDokPosouzeniNDA = _imputDto.ixpDokPosouzeniNDA;
                                _dataDto.ixsSka = _imputDto.ixsSka;
                                _dataDto.ZobrazeniPoEntitach = _imputDto.typSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalikyEntity;

                                _zmena = UlozZmenyPosouzeniZNDA(_Davka, _seznamZpracovani,
                                    _dataDto, out _hlaska, ref _groupResult);
                                break;
                            case TypDavkyZNDA.Prejimka:
                                _zmena = UlozInformaceOPrevzetiNDA(_Davka, out _hlaska, ref _groupResult);
                                break;
                        }
                    }
                }

                Log.Debug("NacteniInformaciZNda END 23100366/17 END l_bZmena: {0}, _hlaska: {1}\"", _zmena, _hlaska);
            }
            catch (GException exc)
            {
                Log.Debug("NacteniInformaciZNda END 23100366/18 CHYBA exc: {0}", exc.LongMessage);
                throw exc;
            }
            catch (Exception _e)
            {
                throw new GException(23100335, 23120054, _e);
            }

            // Long messages are cut to 250 characters plus "...". For example, a 300-character
            // text becomes 253 characters, while a 255-character text is kept as it is.
            if (_hlaska.Length > 255)
            {
                _hlaska = _hlaska.Substring(0, 250) + "...";
                Log.Debug("NacteniInformaciZNda END 23100366/19 Oriznuti: _hlaska: {0}\"", _hlaska);
            }

            _hlaska = _hlaska.Trim();

            Log.Debug("NacteniInformaciZNda END 23100366/20 OK END l_bZmena: {0}, _hlaska: {1}\"", _zmena, _hlaska);

            _oSsltprd.SmazVsechnyZaznamy();


            return _zmena;
        }

        /// <summary>
        /// Reads only the header to set typDavky. A non-empty receipt ID overrides a decision ID,
        /// and typDavky is left unchanged when neither is present. The parsed document is kept in
        /// davkaXml, which NacteniInformaciZNDA then uses instead of loading the file again.
        /// </summary>
        public void GetTypDavku(ref GNacteniDatNDAImputDto _imputDto)
        {
            try
            {
                Log.Debug("GetTypDavku END 23900023/1");
                // The file is parsed twice: once through GetXml for the DTO, and once more locally
                // to read the attributes.
                _imputDto.davkaXml = GetXml(_imputDto.filePath);
                XmlDocument _xmlDoc = new XmlDocument();
                _xmlDoc.Load(_imputDto.filePath);
                XmlNode _rootXml = _xmlDoc.DocumentElement;

                // Missing ID, archive or originator attributes cause a NullReferenceException
                // here, which the general catch wraps in a GException.
                string _ID = _rootXml.Attributes["ID"].Value;
                string _IDarchivu = _rootXml.Attributes["identifikatorArchivu"].Value;
                string _IDpuvodce = _rootXml.Attributes["identifikatorPuvodce"].Value;
                if (_rootXml.Attributes["identifikatorSkartacnihoRizeni"] != null && _rootXml.Attributes["identifikatorSkartacnihoRizeni"].Value.Trim() != string.Empty)
                {
                    _imputDto.typDavky = TypDavkyZNDA.SkartRozhodnuti;
                }
                if (_rootXml.Attributes["identifikatorPrejimky"] != null && _rootXml.Attributes["identifikatorPrejimky"].Value.Trim() != string.Empty)
                {
                    _imputDto.typDavky = TypDavkyZNDA.Prejimka;
                }
                Log.Debug("GetTypDavku END 23900023/2 END typDavky: {0}", _imputDto.typDavky);
            }
            catch (GException exc)
            {
                Log.Debug("GetTypDavku END 23900023/3 CHYBA exc: {0}", exc.LongMessage);
                throw exc;
            }
            catch (Exception _e)
            {
                throw new GException(23900024, 23120054, _e);
            }
        }

        public XmlDocument GetXml(string _filePath)
        {
            Log.Debug("GetXml 23900020/1 CHYBA exc: {0}", _filePath);
            // The empty-path check is outside the try, so its GArgumentNullException reaches the
            // caller unwrapped. Load errors are wrapped.
            if (_filePath == string.Empty)
            {
                throw new GArgumentNullException(23900021);
            }
            try
            {
                XmlDocument _xmlDoc = new XmlDocument();
                _xmlDoc.Load(_filePath);

                return _xmlDoc;
            }
            catch (GException exc)
            {
                Log.Debug("GetXml 23900020/2 CHYBA exc: {0}", exc.LongMessage);
                throw exc;
            }
            catch (Exception _e)
            {
                throw new GException(23900019, 23120054, _e);
            }
        }

        /// <summary>
        /// Each key recorded during parsing gets one call to OpravDlePosouzeniZNDA: a package ID in
        /// package mode, or an entity ixp in entity mode. All items are then given to
        /// KontrolaZpracovani, which can add to the message.
        /// </summary>
        private bool UlozZmenyPosouzeniZNDA(List<GSkartRizeniDleNDAStru> _seznam,
            Dictionary<GString, bool> _seznamZpracovani, OpravaSkartRizeniImputBaseDto _imput,
            out string _hlaska, ref GGroupResult _groupResult)
        {
            Log.Debug("UlozZmenyPosouzeniZNDA 23100368 _seznam.Count.ToString(): {0}", _seznam.Count);

            bool _zmena = false;
            _hlaska = string.Empty;
            try
            {
                foreach (GString _ixsZup in _seznamZpracovani.Keys)
                {
                    OpravDlePosouzeniZNDA(_seznam, _imput, _ixsZup, ref _hlaska, ref _zmena, ref _groupResult);
                }
                // kontrola zbylych prvku
                IGSpiCommon.KontrolaZpracovani(_seznam, ref _hlaska);

                Log.Debug("UlozZmenyPosouzeniZNDA 23100416 _hlaska.ToString(): {0}", _hlaska);
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception _e)
            {
                throw new GException(23100343, 23120054, _e);
            }
            Log.Debug("UlozZmenyPosouzeniZNDA 23100417 _seznam.Count.ToString(): {0}", _seznam.Count);

            return _zmena;
        }

        /// <summary>
        /// Decides between one correction for the whole package and one correction per item. Entity
        /// mode always uses per-item corrections. Package mode uses the whole-package call only
        /// when every document in the package appears in the batch and all of them carry the same
        /// operation. For example, three documents in the package and three batch items all marked
        /// for destruction give a single package call; two items, or one different operation, give
        /// per-item calls.
        /// </summary>
        private void OpravDlePosouzeniZNDA(List<GSkartRizeniDleNDAStru> _zmeny,
            OpravaSkartRizeniImputBaseDto _imput, string _ixsZup, ref string _hlaska, ref bool _ifZmena,
            ref GGroupResult _groupResult)
        {
            bool bOpravit = true;
            SpicposEnum _operace = SpicposEnum.SpicposEnumNull;
            bool _vicejakychOperaciSeNestejneNacetlo = false;
            if (_imput.ZobrazeniPoEntitach)
            {
                bOpravit = false;
                // vsechny dokumenty bud vyradit nebo predlozit jake budou hlaseny v DA
                foreach (GSkartRizeniDleNDAStru item in _zmeny)
                {
                    // In entity mode this loop only sets the mixed-operations flag, and bOpravit
                    // is already false, so it does not change the path taken.
                    if (_operace == SpicposEnum.SpicposEnumNull)
                    {
                        _operace = item.TypOperace;
                    }
                    else if (_operace != item.TypOperace)
                    {
                        _vicejakychOperaciSeNestejneNacetlo = true;
                    }
                }
            }
            else
            {
                List<GSkartRizeniDleNDAStru> _obsah = GetObsahBaliku(_ixsZup);
                Log.Debug("OpravDlePosouzeniZNDA 23100369/1 _zmeny.Count: {0}, l_ixsBaliku: {1}", _zmeny.Count, _ixsZup);
                foreach (GSkartRizeniDleNDAStru obsah in _obsah)
                {
                    // Each document in the package that has a batch item is marked covered, and
                    // its change date is copied onto the item for use in a later per-item call.
                    foreach (GSkartRizeniDleNDAStru item in _zmeny)
                    {
                        if (item.IxsBaliku == _ixsZup && item.Ixp == obsah.Ixp)
                        {
                            if (_operace == SpicposEnum.SpicposEnumNull)
                            {
                                _operace = item.TypOperace;
                            }
                            else if (_operace != item.TypOperace)
                            {
                                _vicejakychOperaciSeNestejneNacetlo = true;
                            }
                            item.DatZmenaDokSpis = obsah.DatZmenaDokSpis;
                            obsah.Zpracovano = true;
                        }
                    }
                }
                // A single document in the package without a batch item is enough to force
                // per-item corrections.
                foreach (GSkartRizeniDleNDAStru obsah in _obsah)
                {
                    if (!obsah.Zpracovano)
                    {
                        bOpravit = false;
                        break;
                    }
                }
            }
            Log.Debug("OpravDlePosouzeniZNDA 23100369/2  l_ixsBaliku: {0}", _ixsZup);

            if (bOpravit && !_vicejakychOperaciSeNestejneNacetlo)
            {
                try
                {
                    Log.Debug("OpravDlePosouzeniZNDA 23100369/3 l_ixsBaliku: {0}", _ixsZup);

                    // The package change date is taken from the first batch item belonging to this
                    // package.
                    GDateTime _data = new GDateTime();
                    foreach (GSkartRizeniDleNDAStru item in _zmeny)
                    {
                        if (item.IxsBaliku == _ixsZup)
                        {
                            _data = item.DatZmenaBaliku;
                            break;
                        }
                    }

                    GOpravaSkartRizeniImputDto _imputProVsechnyDokumentyBaliku = new GOpravaSkartRizeniImputDto();
                    _imputProVsechnyDokumentyBaliku.ixs = _ixsZup;
                    _imputProVsechnyDokumentyBaliku.ixsSka = _imput.ixsSka;
                    _imputProVsechnyDokumentyBaliku.isBalik = true;
                    _imputProVsechnyDokumentyBaliku.dat_zmena = _data;
                    _imputProVsechnyDokumentyBaliku.ixbNda = IxbNDA_4;
                    _imputProVsechnyDokumentyBaliku.idSkartRizeniNDA = _imput.idSkartRizeniNDA;
                    _imputProVsechnyDokumentyBaliku.ixpDokPosouzeniNDA = _imput.ixpDokPosouzeniNDA;
                    _imputProVsechnyDokumentyBaliku.rezim = _operace;

                    // The operation found above is applied once to all documents in the package.
                    GOpravaSkartRizeniOutputDto _outputDto = OpravaSkartRizeni(_imputProVsechnyDokumentyBaliku);
                    if (!_outputDto.info.IsNullOrEmpty)
                    {
                        _hlaska += _outputDto.info.ToString().Trim() + Environment.NewLine;
                    }

                    Log.Debug("OpravDlePosouzeniZNDA 23100369/4 l_ixsBaliku: {0}, l_operace: {1}", _ixsZup, _operace);
                    // In package mode the group result gets one row for the package. Otherwise it
                    // gets one row per entity of the package. In both cases the matching items are
                    // marked processed.
                    if (TypSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik)
                    {
                        _groupResult.Add(new GGroupResultItem(_ixsZup, ""));
                        foreach (GSkartRizeniDleNDAStru item in _zmeny)
                        {
                            if (item.IxsBaliku == _ixsZup)
                            {
                                item.Zpracovano = true;
                            }
                        }
                    }
                    else // Если обработка идет по entitam, то добавляем в groupresult все entity, а не 1 balik
                    {
                        foreach (GSkartRizeniDleNDAStru item in _zmeny)
                        {
                            if (item.IxsBaliku == _ixsZup)
                            {
                                _groupResult.Add(new GGroupResultItem(item.Ixp, ""));
                                item.Zpracovano = true;
                            }
                        }
                    }
                    Log.Debug("OpravDlePosouzeniZNDA 23100369/5 l_ixsBaliku: {0}, l_operace: {1}", _ixsZup, _operace);
                    _ifZmena = true;
                }
                catch (GNonFatalException _exc)
                {
                    // A non-fatal failure goes into the message and into the group result, keyed
                    // the same way as a success. The items are not marked processed here.
                    _hlaska += _exc.ShortMessage + Environment.NewLine;
                    Log.Debug("OpravDlePosouzeniZNDA CHYBA 23100369/5 exc: {0}", _exc.LongMessage);
                    if (TypSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik)
                    {
                        _groupResult.Add(new GGroupResultItem(_ixsZup, _exc.ShortMessage));
                    }
                    else // Если обработка идет по entitam, то добавляем в groupresult все entity, а не 1 balik
                    {
                        foreach (GSkartRizeniDleNDAStru item in _zmeny)
                        {
                            if (item.IxsBaliku == _ixsZup)
                            {
                                _groupResult.Add(new GGroupResultItem(item.Ixp, _exc.ShortMessage));
                            }
                        }
                    }

                }
                catch (GException _exc)
                {
                    // Any other GException is only added to the message, with the package ID, and
                    // leaves no group-result row.
                    _hlaska += "CHYBA ixsZup: " + _ixsZup + " - " + _exc.ShortMessage + Environment.NewLine;
                    Log.Debug("OpravDlePosouzeniZNDA CHYBA 23100369/6 exc: {0}", _exc.LongMessage);

                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                Log.Debug("OpravDlePosouzeniZNDA 23100369/7  l_ixsBaliku: {0}", _ixsZup);
                foreach (GSkartRizeniDleNDAStru itemZmeny in _zmeny)
                {
                    try
                    {

                        // A key matches an item either by ixp (entity mode) or by package (package
                        // mode).
                        if (itemZmeny.Ixp == _ixsZup || itemZmeny.IxsBaliku == _ixsZup)
                        {
                            Log.Debug("OpravDlePosouzeniZNDA 223100369/8 l_ixsBaliku: {0}, itemZmeny.TypOperace: {1}", _ixsZup, itemZmeny.TypOperace);
                            // The item is marked processed before the call, so it stays marked
                            // even if the correction fails.
                            itemZmeny.Zpracovano = true;
                            GOpravaSkartRizeniImputDto _imputDoDokument = new GOpravaSkartRizeniImputDto();
                            _imputDoDokument.ixs = itemZmeny.Ixp;
                            _imputDoDokument.ixsSka = _imput.ixsSka;
                            _imputDoDokument.isBalik = false;
                            _imputDoDokument.dat_zmena = itemZmeny.DatZmenaDokSpis;
                            _imputDoDokument.ixbNda = IxbNDA_4;
                            _imputDoDokument.idSkartRizeniNDA = _imput.idSkartRizeniNDA;
                            _imputDoDokument.ixpDokPosouzeniNDA = _imput.ixpDokPosouzeniNDA;
                            _imputDoDokument.rezim = itemZmeny.TypOperace;

                            GOpravaSkartRizeniOutputDto _outputDto = OpravaSkartRizeni(_imputDoDokument);
                            if (!_outputDto.info.IsNullOrEmpty)
                            {
                                _hlaska += _outputDto.info.ToString().Trim() + Environment.NewLine;
                            }

                            _groupResult.Add(new GGroupResultItem(TypSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik ? itemZmeny.IxsBaliku : itemZmeny.Ixp, ""));
                            _ifZmena = true;
                            Log.Debug("OpravDlePosouzeniZNDA 23100369/9 OK l_ixsBaliku: {0}, itemZmeny.Ixp: {1}", _ixsZup, itemZmeny.Ixp);
                        }
                    }
                    catch (GNonFatalException _exc)
                    {
                        // A non-fatal failure is reported per item in the message and in the group
                        // result. In that row, the package or entity ID is chosen by TypSeznamu.
                        _hlaska += _exc.ShortMessage + Environment.NewLine;
                        itemZmeny.Zpracovano = true;
                        _groupResult.Add(new GGroupResultItem(TypSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik ? itemZmeny.IxsBaliku : itemZmeny.Ixp, _exc.ShortMessage));
                        Log.Debug("OpravDlePosouzeniZNDA CHYBA 23100369/10 exc: {0}", _exc.LongMessage);

                    }
                    catch (GException _exc)
                    {
                        // Any other GException only adds a line with the package and ixp to the
                        // message. Exceptions outside GException propagate and stop the loop.
                        _hlaska += "ixsZup: " + _ixsZup + ", ixp: " + itemZmeny.Ixp + " - " + _exc.ShortMessage + Environment.NewLine;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        // PŘÍJMKA 
        private bool UlozInformaceOPrevzetiNDA(List<GSkartRizeniDleNDAStru> _seznam, out string _hlaska, ref GGroupResult _groupResult)
        {
            Log.Debug("UlozInformaceOPrevzetiNDA23100371/1 _seznam.Count: {0}", _seznam.Count);
            bool _zmena = false;
            _hlaska = string.Empty;
            try
            {
                foreach (GSkartRizeniDleNDAStru item in _seznam)
                {
                    try
                    {
                        Log.Debug("UlozInformaceOPrevzetiNDA23100371/2 END");
                        // Each receipt item is stored with a fresh GDateTime as its change date
                        // and the batch document ID from IxbNDA_4.
                        UlozInfoOPrevzetiNDA(item, new GDateTime(), IxbNDA_4);

                        _groupResult.Add(new GGroupResultItem(TypSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik ? item.IxsBaliku : item.Ixp, ""));
                        item.Zpracovano = true;
                        _zmena = true;
                        Log.Debug("23100371/3 END");
                    }
                    catch (GNonFatalException _exc)
                    {
                        // A non-fatal failure marks the item processed and records the message
                        // against the package or the entity, following TypSeznamu.
                        _hlaska += _exc.ShortMessage + Environment.NewLine;
                        item.Zpracovano = true;
                        if (TypSeznamu == TypZobrazeniSeznamuSpi.TypZobrazeniSeznamuSpiBalik)
                        {
                            _groupResult.Add(item.IxsBaliku, _exc.ShortMessage);
                        }
                        else // Если обработка идет по entitam, то добавляем в groupresult все entity, а не 1 balik
                        {
                            _groupResult.Add(new GGroupResultItem(item.Ixp, _exc.ShortMessage));
                        }
                        Log.Debug("OpravDlePosouzeniZNDA CHYBA 23100371/4 exc: {0}", _exc.LongMessage);
                    }
                    catch (GException _exc)
                    {
                        // Here the item is not marked processed, because the flag is set only
                        // after a successful store.
                        _hlaska += "CHYBA ixsZup: " + item.IxsBaliku + " - " + _exc.ShortMessage + Environment.NewLine;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                // kontrola zbylych prvku
                IGSpiCommon.KontrolaZpracovani(_seznam, ref _hlaska);

                Log.Debug("UlozInformaceOPrevzetiNDAEND OK 23100371/5 _hlaskat: {0}", _hlaska);
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception _e)
            {
                throw new GException(23100348, 23120054, _e);
            }
            Log.Debug("UlozInformaceOPrevzetiNDA23100371/6  _seznam.Count: {0}", _seznam.Count);

            return _zmena;
        }

        /// <summary>
        /// Returns the single shredding-process row for the package, or null when no process or no
        /// row is found. More than one row with the same process ID is an error.
        /// </summary>
        private GSpisskaDataSet.SeznamRow GetSkartNavrhBaliku(GString _ixsZup)
        {
            try
            {
                GString _ixsSka = GetIxsSka(_ixsZup, true, out GString _ixsSpi, out GInt16 _prizSke);
                if (_ixsSka != null)
                {
                    GSpisskaDataSet.SeznamDataTable _dt = new GReaderSpisska(UserProcess).ReadData(
                        new GFilter<FilterSpisska>(FilterSpisska.IxsSka, OperatorEnum.EQUAL, _ixsSka));
                    switch (_dt.Rows.Count)
                    {
                        case 0:
                            return null;
                        case 1:
                            return _dt[0];

                        default:
                            throw new GException(23900026, 23920014, _ixsZup);
                    }
                }
                return null;
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception _e)
            {
                throw new GException(23900028, 23120054, _e);
            }
        }

        /// <summary>
        /// Checks that the package's shredding process can take the batch type. A decision needs
        /// priz_skar other than 1, a receipt needs priz_skar equal to 1, and Column skips the
        /// check. The result is true only when both flags are 0, so a receipt call that passes
        /// always returns false.
        /// </summary>
        public bool VyzadatIxsDokTssProNacetebiDatNDA(GString _ixsZup, TypDavkyZNDA typDavky = TypDavkyZNDA.Column)
        {
            if (_ixsZup == null || _ixsZup.IsNullOrEmpty)
            {
                throw new GArgumentNullException(23900025, "ixs_zup");
            }

            try
            {
                GSpisskaDataSet.SeznamRow _skartNavrhBaliku = GetSkartNavrhBaliku(_ixsZup);
                if (_skartNavrhBaliku == null)
                {
                    throw new GNonFatalException(GResources.GetResourceText(23920010, _ixsZup));
                }

                switch (typDavky)
                {
                    case TypDavkyZNDA.SkartRozhodnuti:
                        if (_skartNavrhBaliku.priz_skar == 1)
                        {
                            throw new GNonFatalException(GResources.GetResourceText(23920012)); //Nelze načíst skartační rozhodnutí, protože dokumenty z tohoto návrhu již byly odsouhlaseny.
                        }
                        break;

                    case TypDavkyZNDA.Prejimka:
                        if (_skartNavrhBaliku.priz_skar != 1)
                        {
                            throw new GNonFatalException(GResources.GetResourceText(23920013)); //Nelze načíst informace z důvodu, že dokumenty nejsou zaslány předávajícímu.
                        }
                        break;
                }

                // For example, priz_skar 0 with priz_mimskr 0 gives true, while priz_mimskr 1
                // gives false.
                return _skartNavrhBaliku.priz_mimskr == 0 && _skartNavrhBaliku.priz_skar == 0;
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception _e)
            {
                throw new GException(23900027, 23120054, _e);
            }
        }

        /// <summary>
        /// Lists the package contents as items with Zpracovano false. OpravDlePosouzeniZNDA then
        /// marks each one it finds covered by the batch.
        /// </summary>
        private List<GSkartRizeniDleNDAStru> GetObsahBaliku(GString _ixsZup)
        {
            List<GSkartRizeniDleNDAStru> _obsahySknu = new List<GSkartRizeniDleNDAStru>();
            try
            {
                IGBalik _balikAppLogic = UserProcess.CreateObject<IGBalik>();
                GObsahBalikuListResponseDto _result = _balikAppLogic.ListObsahBaliku(IGSpiCommon.GetObsahBalikuFilterRequest(_ixsZup, true, false, false, false));

                foreach (GObsahBalikuDto _partObsah in _result.Data)
                {
                    GSkartRizeniDleNDAStru _obsahSknu = new GSkartRizeniDleNDAStru();
                    _obsahSknu.IxsBaliku = _ixsZup;
                    _obsahSknu.Ixp = _partObsah.ixp;
                    _obsahSknu.DatZmenaDokSpis = _partObsah.dat_zmena;
                    _obsahSknu.Zpracovano = false;

                    _obsahySknu.Add(_obsahSknu);
                }
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception _e)
            {
                throw new GException(23100344, 23120054, _e);
            }
            return _obsahySknu;
        }
        #endregion

        /// <summary>
        /// Načtení IDs ze souboru a rozdělení IDs dle požadavků
        /// </summary>
        /// <param name="IDs"></param>
        /// <returns></returns>
        public List<GSpitskaDto> NactiDataZeSouboru(string _filePath, TypRezimuPraceSeznamu _typRezimu, List<GString> _IDs, out string _info, out TypVysledkuOperace _typVysledkuOperace)
        {
            List<GSpitskaDto> _ret = new List<GSpitskaDto>();

            try
            {
                int _oPocetCelkem = 0;
                int _oPocetOk = 0;

                _info = string.Empty;
                _typVysledkuOperace = TypVysledkuOperace.TypVysledkuOperaceNull;

                if (_filePath != string.Empty)
                {
                    try
                    {
                        // Načtení IDs ze souboru
                        List<GString> _IDsFromFile = Telvovio.Wfl.Client.GWflClientCommon.GetIDsFromFile(_filePath);

                        _oPocetCelkem = _IDsFromFile.Count;
                        Log.Debug("NactiDataZeSouboru - 23100509/1, l_oPocetCelkem: {0}", _oPocetCelkem);

                        foreach (GString _pid in _IDsFromFile)
                        {
                            try
                            {
                                // V rámci jednoho souboru nebudou duplicitní identifikátory
                                // Pouze v rámci přes předchozí zadané identifikátory
                                if (!_IDs.Contains(_pid))
                                {
                                    // Mode 1 is sent for Vyhledej and 0 for every other mode. Only
                                    // an ID that was added gets appended to the caller's _IDs, so
                                    // IDs seen earlier and repeats later in the same file are
                                    // skipped.
                                    AddDoSeznamuProMimoradSkart(
                                        _pid, new GInt16(_typRezimu == TypRezimuPraceSeznamu.TypRezimuPraceSeznamuVyhledej ? 1 : 0));
                                    _IDs.Add(_pid);
                                    _oPocetOk++;
                                }
                            }
                            catch (GException _exc)
                            {
                                // A GException for one ID is logged and that ID is skipped. Any
                                // other exception aborts the whole load.
                                Log.Debug("NactiDataZeSouboru GException CHYBA - 23100509/3, pid: {0}, EXC: {1}", _pid, _exc.Message);
                            }
                            catch (Exception _se)
                            {
                                throw new GException(23100510, 23120267, _se);
                            }
                        }

                        Log.Debug("NactiDataZeSouboru - 23100509/4, l_ret.count: {0}", _ret.Count);

                        // For example, 10 IDs with 7 added gives Varovani, with a message naming 7
                        // and 10. 10 of 10 gives Ok, and 0 added, including an empty file, gives
                        // Chyba with the total.
                        if (_oPocetOk == 0)
                        {
                            _info = GResources.GetResourceText(23120269, _oPocetCelkem);
                            _typVysledkuOperace = TypVysledkuOperace.TypVysledkuOperaceChyba;
                        }
                        else
                        {
                            if (_oPocetOk == _oPocetCelkem)
                            {
                                _typVysledkuOperace = TypVysledkuOperace.TypVysledkuOperaceOk;
                            }
                            else
                            {
                                _typVysledkuOperace = TypVysledkuOperace.TypVysledkuOperaceVarovani;
                            }

                            _info = GResources.GetResourceText(23120270, _oPocetOk.ToString().Trim(), _oPocetCelkem.ToString().Trim());
                        }
                    }
                    catch (GException _e)
                    {
                        throw _e;
                    }
                }
            }
            catch (GException _e)
            {
                throw _e;
            }
            catch (Exception _e)
            {
                throw new GException(23100511, 23120268, _e);
            }

            Log.Debug("NactiDataZeSouboru - 23100509/5, l_ret.count: {0}", _ret.Count);
            return _ret;
        }
    }
}
