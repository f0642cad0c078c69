/*
 * Turns a package-search form into column filters, runs them through the workflow search service,
 * and returns the matching packages as a data table or DTO list. It also builds the narrower
 * filters used when listing packages for insertion against a shredding profile.
 * GetFiltersHledaniBaliku combines fixed state rules, configuration parameters, the session's node
 * and the current spisovna with the optional form fields. HledaniBaliku feeds that list to
 * GWflSearch and derives a display type for each row. The workflow helpers are created lazily and
 * reused, and a depth-first walk fills a shared list of subordinate nodes that is reset before
 * each walk.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Gin.Client;
using Telvovio.Gin.Interface;
using Telvovio.Spi.Interface;
using Telvovio.Spi.Resources;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using static Telvovio.Wfl.Interface.IGWflCommon;


namespace Telvovio.Spi.Client
{
    /// <summary>
    /// Instances hold lazily created workflow helpers and the mutable state of the subordinate-node
    /// walk, all tied to the UserProcess passed to the constructor.
    /// </summary>
    public class GSpiHledani : GAppLogicClient
    {
        #region "Private constants"
        #endregion

        #region "Private declares"
        /// <summary>
        /// Class-level logger; the filter builders write their decisions and every produced filter
        /// at debug level.
        /// </summary>
        static readonly IGLogger Log = GLogManager.CurrentClassLogger();

        /// <summary>
        /// Cached workflow globals, created on first use of WflGlobalInst; they supply the current
        /// spisovna and the phase used by the search rules.
        /// </summary>
        private GWflGlobal m_GWflGlobal = null;

        /// <summary>
        /// Cached search service, created on first use of WflSearchInst and reused by both search
        /// paths.
        /// </summary>
        private GWflSearch m_oWflSearchInst = null;

        /// <summary>
        /// Application-logic proxy obtained from the user process in the constructor; only
        /// HledatBalik delegates to it.
        /// </summary>
        private IGSpiHledani m_oAppLogic = null;
        #endregion

        #region "Private properties"

        #endregion

        #region "Protected properties"
        protected GWflGlobal WflGlobalInst
        {
            get
            {
                // Lazy creation: the first reader builds the instance for this user process, and
                // every later read returns the same object.
                if (m_GWflGlobal == null)
                {
                    m_GWflGlobal = new GWflGlobal(UserProcess);
                }

                return m_GWflGlobal;
            }
        }

        /// <summary>
        /// Same lazy pattern as WflGlobalInst; HledaniBaliku and SeznamBalikuKVlozeni both run
        /// their queries through this one instance.
        /// </summary>
        protected GWflSearch WflSearchInst
        {
            get
            {
                if (m_oWflSearchInst == null)
                {
                    m_oWflSearchInst = new GWflSearch(UserProcess);
                }

                return m_oWflSearchInst;
            }
        }

        /// <summary>
        /// Assembly whose resources hold the fallback message text read in HledejBalikDlePID.
        /// </summary>
        static Assembly ThisAssembly { get { return typeof(GSpiHledani).Assembly; } }

        /// <summary>
        /// Count of subordinate nodes added during the current walk; GetFiltrAktSUIPodrizeneSU sets
        /// it back to 0 before each walk.
        /// </summary>
        int PocCykluNum { get; set; } = 0;

        /// <summary>
        /// Cap on that count: once PocCykluNum reaches 20, GenerArrayPodrizeneUzly stops fetching
        /// children, which bounds how far the walk goes.
        /// </summary>
        int m_nMaxPocCykluNum { get; set; } = 20;


        /// <summary>
        /// Result of the walk: the session node first, then its subordinates in depth-first order.
        /// A new list replaces it at the start of each walk.
        /// </summary>
        protected List<GString> PodrizeneUzly { get; set; } = new List<GString>();
        #endregion

        #region "Private methods"

        #endregion
        #region "Public constructors"

        /// <summary>
        /// Create instance
        /// </summary>
        /// <param name="userProcess">User Process</param>
        public GSpiHledani(GUserProcess userProcess)
            : base(userProcess)
        {
            // The cast assumes the created object implements IGSpiHledani; any other type would
            // throw InvalidCastException here, during construction.
            m_oAppLogic = (IGSpiHledani)UserProcess.CreateObject(typeof(IGSpiHledani));
        }
        #endregion

        #region "Public methods"
        public GString HledatBalik(GInt32 _porCislo, GInt16 _rok, GString _ixsSpi)
        {
            // Pure pass-through: the number, year and spisovna index go unchanged to the
            // application logic, and its string result is returned as is.
            return m_oAppLogic.HledatBalik(_porCislo, _rok, _ixsSpi);
        }

        /// <summary>
        /// Builds the list in a fixed order. The three opening-style search types first get
        /// mandatory state, item-type and ownership rules. Next comes one filter per filled form
        /// field, then the current-node rule unless configuration disabled it. Besides returning
        /// filters, it overwrites _model.HledatIVeVnorenychULM, which HledaniBaliku reads
        /// afterwards.
        /// </summary>
        public List<GFilter<ColHledaniBaliku>> GetFiltersHledaniBaliku(GHledaniBalikuDto _model, Spi.Interface.TypHledaniBaliku TypHledBaliku = TypHledaniBaliku.HledaningpSpisovny)
        {
            // A null model is rejected before anything is built, so the caller never receives a
            // partial list.
            if (_model == null) throw new GArgumentNullException(23900313);
            List<GFilter<ColHledaniBaliku>> filtr = new List<GFilter<ColHledaniBaliku>>();

            try
            {
                // Cleared only by the BezOmezeni setting of usu_spi_vlo_zup. When false, the later
                // current-node block adds neither an ixs_spi_akt nor an ixs_su_akt filter.
                bool hledatAktualniUzel = true;
                // HledaningpSpisovny, OtevreniBalikuNaZadostSpisovny and TisGinp09 get the
                // mandatory rules below; any other type starts directly with the form fields.
                if (TypHledBaliku == TypHledaniBaliku.HledaningpSpisovny || TypHledBaliku == TypHledaniBaliku.OtevreniBalikuNaZadostSpisovny || TypHledBaliku == TypHledaniBaliku.TisGinp09)
                {
                    // HLEDÁNÍ BALÍKŮ NA OTEVŘENÍ
                    // ve stavech 20 - 'V K.U', 30 - 'Z K.U.' a 40 - 'Z K.U.A  odebírání', 50 - 'D K.U', 80 - 'D K.U. jednorázová', 90 - 'D K.U. vlastní'
                    // kontrola typu balíků na otevřeni
                    bool l_nepredaneSpisovne = !GWflClientCommon.IsFazeTypuSpisovna()
                                    || WflGlobalInst.AktualniSpisovna.IsNullOrEmpty; // 19/10/2015 eSSL už neexistuje
                    // The flag computed just above is true outside a spisovna phase or when no
                    // current spisovna is set. It decides whether the extra first-opened states
                    // and the ownership restriction are added.
                    Log.Debug("GetFiltersHledaniBaliku 23100508/2 l_nepredaneSpisovne: " + l_nepredaneSpisovne);

                    // ticket #94302 - rozlišení funkce TIS_GINP09 od otevírání balíků 
                    if (!l_nepredaneSpisovne && TypHledBaliku == TypHledaniBaliku.TisGinp09)
                    {
                        // TisGinp09 is forced onto the true branch, so it always gets the
                        // ownership restriction below, even inside a spisovna phase with a current
                        // spisovna set.
                        l_nepredaneSpisovne = true;
                        Log.Debug("GetFiltersHledaniBaliku 23100508/3 l_nepredaneSpisovne: " + l_nepredaneSpisovne);

                    }

                    // Allowed package states for kod_tyz. The list is extended by the conditions
                    // below before it becomes a single filter with several values.
                    List<GOperatorValue> operatorValues = new List<GOperatorValue>
                    {
                        new GOperatorValue( OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.BalikKeZpracovani),
                        new GOperatorValue( OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.BalikKeZpracovaniNaKontrolu),
                        new GOperatorValue( OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.Uzavreny),
                        new GOperatorValue( OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.KDispozici),
                        new GOperatorValue( OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.KVybrani),
                        new GOperatorValue( OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.KVybraniJednora),
                        new GOperatorValue( OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.KVybraniAutonomni)
                    };

                    // při hledání na otevření balíků je třeba vybrat i balíky s prioritou 10
                    if (l_nepredaneSpisovne && TypHledBaliku == TypHledaniBaliku.HledaningpSpisovny)
                    {
                        // The two first-opened states are added only for HledaningpSpisovny while
                        // the flag is true; OtevreniBalikuNaZadostSpisovny and TisGinp09 never get
                        // them.
                        operatorValues.Add(new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.OtevrenyPrvni));
                        operatorValues.Add(new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.OtevrenyPrvniJednora));
                    }

                    // #58587-Statistiky balíků, které nejsou ve stavu předané spravovatelem
                    int usu_spi_prizupv = UserProcess.Configuration.GetDatabaseParameter("usu_spi_prizupv", 1);
                    // usu_spi_prizupv defaults to 1 when the parameter is missing, so only an
                    // explicit 0 appends the KVybraniJednora value here.
                    if (usu_spi_prizupv == 0)
                    {
                        operatorValues.Add(new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)Spi.Interface.TypBaliky.KVybraniJednora));
                    }

                    // When cancelled packages are not requested, Zruseno joins the allowed kod_tyz
                    // values. When they are requested, a separate stav_sul filter for Zruseno is
                    // added further down instead.
                    if (!_model.Zrusene)
                    {
                        // zátěže větším hledáním - hledat balíky už v systému známé a na vstupu s přidělením stavu 900 - byl zrušen
                        operatorValues.Add(new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)TypBaliky.Zruseno));

                    }

                    // ToArray snapshots the collected values, so assigning new lists to
                    // operatorValues for the next filters leaves this kod_tyz filter unchanged.
                    filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.kod_tyz, operatorValues.ToArray()));

                    // přidat do filtru filtraci na typ položek
                    operatorValues = new List<GOperatorValue>
                    {
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)CCTypPolozky.Balik),
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)CCTypPolozky.Dokument),
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)CCTypPolozky.Rocenka) //#44463-zarazeni-typu-polozek-hledany-baliky-na-otevreni-222
                    };
                    // Restricts typ_polozky to the Balik, Dokument and Rocenka item types.
                    filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.typ_polozky, operatorValues.ToArray()));

                    // #29539-Zpracování vrácení
                    // přidat do filtru zákaz pro zrušené aip a odmítnuté požadavky na
                    operatorValues = new List<GOperatorValue>
                    {
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)TypystavuSkartaceASkartacnihoRizeniBaliku.AipNavrhVytvoren) , //= 1, 
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)TypystavuSkartaceASkartacnihoRizeniBaliku.AipProSNakontrolovan) , //= 2, 
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)TypystavuSkartaceASkartacnihoRizeniBaliku.AipProSZvolen) //= 3 
                    };
                    // The three AIP states are passed with the operator set that GWflSearch
                    // returns for Neshoduje, rather than with the per-value Shoduje alone used by
                    // the neighbouring filters.
                    filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.stav_aip, GWflSearch.GetOperators(GWflSearch.TypOperatoru.Neshoduje), operatorValues.ToArray()));

                    // #29539-Zpracování vrácení
                    // přidat do filtru zákaz pro zrušené požádavky na předání do spisovny //DEPRECATED
                    operatorValues = new List<GOperatorValue>
                    {
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)TypStavuPozadavku.VytvorenKlientem),
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)TypStavuPozadavku.OdeslanKeSchvaleni ) // Odeslán na schválení
                    };
                    // stav_pop and stav_pov each get the same two request states, VytvorenKlientem
                    // and OdeslanKeSchvaleni, as separate filters.
                    filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.stav_pop, operatorValues.ToArray()));

                    // #29539-Zpracování vrácení
                    // přidat do filtru zákaz pro zrušené požádavky na vrácení z vyřízení
                    operatorValues = new List<GOperatorValue>
                    {
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)TypStavuPozadavku.VytvorenKlientem),
                        new GOperatorValue(OperatorEnum.Shoduje, (GInt16)(int)TypStavuPozadavku.OdeslanKeSchvaleni) // Odeslán na schválení
                    };
                    filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.stav_pov, operatorValues.ToArray()));

                    operatorValues = new List<GOperatorValue>
                    {
                        new GOperatorValue(OperatorEnum.Shoduje, new GInt16(0)),
                        new GOperatorValue(OperatorEnum.Shoduje, new GInt16(10)),
                        new GOperatorValue(OperatorEnum.Shoduje, new GInt16(20))
                    };

                    // priz_ext accepts exactly the values 0, 10 and 20, compared by equality.
                    filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.priz_ext, operatorValues.ToArray())); //#99738 do hledání powershell - jsou-li za přípoji další znaky filtr nenajde balíky např. 20 16D

                    // usu_spi_vlo_zup defaults to 0. It is read even when the restriction below is
                    // skipped, in which case it is only logged.
                    int usu_spi_vlo_zup = UserProcess.Configuration.GetDatabaseParameter("usu_spi_vlo_zup", 0);
                    Log.Debug("GetFiltersHledaniBaliku 23100508/1 usu_spi_vlo_zup: " + usu_spi_vlo_zup);

                    // vyhledávat a tudíž otevírat pouze balíky tvůrců které mají pod sebou uživatele, který přihlášen
                    // V SOUVISLOSTI S XPŘIDĚLOVÁNÍM ÚDAJŮ O PŘEDÁNÍ A PŘEVZETÍ BALÍKŮ
                    if (l_nepredaneSpisovne)
                    {
                        Log.Debug("GetFiltersHledaniBaliku 23100508/2 usu_spi_vlo_zup: " + usu_spi_vlo_zup);
                        // A second kod_tyz filter with Neshoduje values for KVybraniAutonomni and
                        // KVybraniJednora. It is added next to the earlier kod_tyz filter rather
                        // than replacing it, and both go to the search.
                        operatorValues = new List<GOperatorValue>
                        {
                            new GOperatorValue(OperatorEnum.Neshoduje, (GInt16)(int)Spi.Interface.TypBaliky.KVybraniAutonomni),
                            new GOperatorValue(OperatorEnum.Neshoduje, (GInt16)(int)Spi.Interface.TypBaliky.KVybraniJednora)
                        };

                        filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.kod_tyz, operatorValues.ToArray()));

                        // Chooses how far the ownership restriction reaches, from the session node
                        // alone up to no restriction at all.
                        switch (usu_spi_vlo_zup)
                        {
                            case (int)SpiVlozeniZupNaSus.ProUzelSU:
                                // Only packages whose current node is the session node.
                                filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.ixs_su_akt,
                                    OperatorEnum.Shoduje, UserProcess.SessionInfo.IxsSu));
                                break;
                            case (int)SpiVlozeniZupNaSus.ProUzelSUaJehoPodrizeneUzly:
                                // Expands the session node into itself plus every subordinate
                                // found by the walk, as one ixs_su_akt filter.
                                filtr.Add(GetFiltrAktSUIPodrizeneSU());
                                break;
                            case (int)SpiVlozeniZupNaSus.ProUzelSUaProJehoRoleVAplikaci:
                                // Requires both the session node and the session's IxsFun, as two
                                // separate filters.
                                filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.ixs_su_akt,
                                    OperatorEnum.Shoduje, UserProcess.SessionInfo.IxsSu));
                                filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.ixs_fun_akt,
                                    OperatorEnum.Shoduje, UserProcess.SessionInfo.IxsFun));
                                break;
                            case (int)SpiVlozeniZupNaSus.BezOmezeni:
                                // No ownership filter here, and hledatAktualniUzel is cleared so
                                // the later current-node block adds nothing either.
                                hledatAktualniUzel = false;
                                break;
                            default:
                                // An unknown setting throws only when IsVyvoj() is true; otherwise
                                // it is logged and handled like ProUzelSU, filtering on the
                                // session node.
                                string chyba1 = $"usu_spi_vlo_zup: {usu_spi_vlo_zup}";
                                if (IsVyvoj())
                                    throw new GNonFatalException("ERROR 23100505 " + chyba1);
                                Log.Debug($"GetFiltersHledaniBaliku 23100507 CHYBA {chyba1}");

                                filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.ixs_su_akt,
                                    OperatorEnum.Shoduje, UserProcess.SessionInfo.IxsSu));
                                break;
                        }
                    }
                }

                // Popis balíku
                if (_model.popis != null && !_model.popis.IsNullOrEmpty)
                {
                    // Each optional field is skipped when null or empty, so blank form fields
                    // never narrow the search. Contains-searches wrap the trimmed text in percent
                    // signs, e.g. " shelf 3 " becomes "%shelf 3%".
                    filtr.Add(ColHledaniBaliku.popis, OperatorEnum.Obsahuje, new GString($"%{_model.popis.Trimmed}%"));
                }

                // Značka polic
                if (_model.police != null && !_model.police.IsNullOrEmpty)
                {
                    // Exact-match fields such as police and paprsek are passed as entered, without
                    // trimming.
                    filtr.Add(ColHledaniBaliku.police, OperatorEnum.Shoduje, _model.police);
                }

                // Značka paprsku
                if (_model.paprsek != null && !_model.paprsek.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.paprsek, OperatorEnum.Shoduje, _model.paprsek);
                }

                // ULM
                bool bHledatIVeVnorenychULM = false;
                if (_model.ixs_ulm != null && !_model.ixs_ulm.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.ixs_ulm, OperatorEnum.Shoduje, _model.ixs_ulm);
                    if (_model.HledatIVeVnorenychULM)
                        bHledatIVeVnorenychULM = true;
                }
                // The nested-ULM flag survives only when an ixs_ulm value is given; otherwise the
                // model's flag is reset to false. HledaniBaliku later passes its negation to the
                // search.
                _model.HledatIVeVnorenychULM = bHledatIVeVnorenychULM;

                // Vlozeny dokument
                if (_model.vecVlozenehoDokumentu != null && !_model.vecVlozenehoDokumentu.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.vec_dokumentu, OperatorEnum.Obsahuje, new GString($"%{_model.vecVlozenehoDokumentu.Trimmed}%"));
                }

                // Vlozeny detail dokumentu
                if (_model.vecPodrobneVlozenehoDokumentu != null && !_model.vecPodrobneVlozenehoDokumentu.IsNullOrEmpty)
                {
                    // vecPodrobneVlozenehoDokumentu is matched against vec_rady, not
                    // vec_dokumentu.
                    filtr.Add(ColHledaniBaliku.vec_rady, OperatorEnum.Obsahuje, new GString($"%{_model.vecPodrobneVlozenehoDokumentu.Trimmed}%"));
                }

                // uzly v bazi MAZAT nelze, jen se jim pridava priznak
                if (_model.Zrusene)
                {
                    // With Zrusene set, only packages whose stav_sul is Zruseno qualify. A
                    // stav_sul value from the form, further down, adds a second stav_sul filter
                    // beside this one.
                    filtr.Add(ColHledaniBaliku.stav_sul, OperatorEnum.Shoduje, (GInt16)(int)TypBaliky.Zruseno);
                }

                // tvurce
                if (_model.ixs_zup != null && !_model.ixs_zup.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.ixs_zup, OperatorEnum.Shoduje, _model.ixs_zup);
                }

                // Cislo budovy
                if (_model.budova_kod != null && !_model.budova_kod.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.kod_bud, OperatorEnum.Shoduje, _model.budova_kod);
                }

                // Datum prijmu v spisovne balik od
                if ((object)_model.dat_prij_spi != null)
                {
                    // The cast to object makes the null test a plain reference check that no
                    // overloaded == on the range type can alter. A range may carry just a start,
                    // just an end, or both.
                    if (_model.dat_prij_spi.start != null && !_model.dat_prij_spi.start.IsNull)
                    {
                        // Both bounds are inclusive: start uses NovejsiNeboRovno and end uses
                        // StarsiNeboRovno. For example, start and end on the same day give two
                        // dat_prijmu filters that both admit that day.
                        filtr.Add(ColHledaniBaliku.dat_prijmu, OperatorEnum.NovejsiNeboRovno, _model.dat_prij_spi.start);
                    }

                    // Datum prijmu v spisovne balik do
                    if (_model.dat_prij_spi.end != null && !_model.dat_prij_spi.end.IsNull)
                    {
                        filtr.Add(ColHledaniBaliku.dat_prijmu, OperatorEnum.StarsiNeboRovno, _model.dat_prij_spi.end);
                    }
                }

                // Datum zmeny od
                if ((object)_model.dat_zmena != null)
                {
                    if (_model.dat_zmena.start != null && !_model.dat_zmena.start.IsNull)
                    {
                        // The change-date range follows the same inclusive rule on dat_aktual.
                        filtr.Add(ColHledaniBaliku.dat_aktual, OperatorEnum.NovejsiNeboRovno, _model.dat_zmena.start);
                    }

                    // Datum zmeny do
                    if (_model.dat_zmena.end != null && !_model.dat_zmena.end.IsNull)
                    {
                        filtr.Add(ColHledaniBaliku.dat_aktual, OperatorEnum.StarsiNeboRovno, _model.dat_zmena.end);
                    }
                }

                // Ext ID spisu
                if (_model.id_ext_spi != null && !_model.id_ext_spi.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.id_ext_spis, OperatorEnum.Shoduje, _model.id_ext_spi);
                }

                // Ixb AIP
                if (_model.ixb_aip != null && !_model.ixb_aip.IsNullOrEmpty)
                {
                    // ixb_aip maps to the ixb_skar_aip column.
                    filtr.Add(ColHledaniBaliku.ixb_skar_aip, OperatorEnum.Shoduje, _model.ixb_aip);
                }

                // aktualni fukcionar
                if (_model.ixs_fun_akt != null && !_model.ixs_fun_akt.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.ixs_fun_akt, OperatorEnum.Shoduje, _model.ixs_fun_akt);
                }

                // Ixs zmenu od
                if (_model.ixs_fun_od != null && !_model.ixs_fun_od.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.ixs_fun_od, OperatorEnum.Shoduje, _model.ixs_fun_od);
                }

                // Aktuání spisovna
                if (hledatAktualniUzel)
                {
                    // An explicit ixs_spi_akt from the form takes precedence; only without it does
                    // the search type choose a node filter.
                    if (_model.ixs_spi_akt != null && !_model.ixs_spi_akt.IsNullOrEmpty) // @Q ??? => PROČ "NEBO", KONEČNÁ že HLEDÁ SPÍŠE DALŠÍ IXS_SÚ
                    {
                        filtr.Add(ColHledaniBaliku.ixs_spi_akt, OperatorEnum.Shoduje, _model.ixs_spi_akt);
                    }
                    else
                    {
                        switch (TypHledBaliku)
                        {
                            // TisGinp09 adds no node filter in this block.
                            case TypHledaniBaliku.TisGinp09:
                                // 04.11.2021 -  #90871-Ukládání mezihodnot do BM_MEZIHODN RK
                                //               nepřidávat IXS_SÚ, omezení na jednotku se určuje ve WS_P_CCPOLOZKY - procedura PREVKT 
                                break;


                            case TypHledaniBaliku.HledaningpSpisovny:
                                // Without a current spisovna, only the session node matches. With
                                // one, ixs_su_akt may equal either value; e.g. session node S and
                                // spisovna P give one filter with two Shoduje values, S and P.
                                if (WflGlobalInst.AktualniSpisovna.IsNullOrEmpty)
                                {
                                    filtr.Add(ColHledaniBaliku.ixs_su_akt, OperatorEnum.Shoduje, UserProcess.SessionInfo.IxsSu);
                                    Log.Debug("GetFilterHledaniBaliku:GetFilterHledaniBaliku 23100439/1 + UserProcess.SessionInfo.IxsSu: {0}", UserProcess.SessionInfo.IxsSu);
                                }
                                else
                                {
                                    List<GOperatorValue> operatorValues = new List<GOperatorValue>
                                    {
                                        new GOperatorValue(OperatorEnum.Shoduje, UserProcess.SessionInfo.IxsSu),
                                        new GOperatorValue(OperatorEnum.Shoduje, WflGlobalInst.AktualniSpisovna)
                                    };
                                    filtr.Add(new GFilter<ColHledaniBaliku>(ColHledaniBaliku.ixs_su_akt, operatorValues.ToArray()));
                                    Log.Debug("GetFilterHledaniBaliku:GetFilterHledaniBaliku 23100439/2 + UserProcess.SessionInfo.IxsSu: {0}, WflGlobalInst.AktualniSpisovna: {1}",
                                        UserProcess.SessionInfo.IxsSu, WflGlobalInst.AktualniSpisovna);
                                }
                                break;

                            default: //04.11.2021 -  #90871-Ukládání mezihodnot do BM_MEZIHODN RK - do DEFAULT se předávají TypHledaniBaliku.HledaniRegistraturKIP a TypHledaniBaliku.HledaningpDOhrazeni při hledání spisovnách podle platby
                                // True only inside a spisovna phase, with a current spisovna set,
                                // and outside the SSD phase. Then the search is limited to the
                                // session node; otherwise it is limited to the current spisovna
                                // via ixs_spi_akt.
                                bool defaultSpisovnaHledani =
                                                GWflClientCommon.IsFazeTypuSpisovna()
                                                && !WflGlobalInst.AktualniSpisovna.IsNullOrEmpty
                                                && !GWflClientCommon.IsFaze_SSD();
                                // #59896-new modul skartace
                                // V případě, že se přihlásím do spisovny a rozhodnu se 
                                // prohlížet svůj vlastní úřednický katalog dokumentů, potřebuju 
                                // vyloučit balíky s neexistující spisovnou, tj. v SESSIONU ixs_su != ixskl (IXS_FUN)
                                // Bylo by to stříleno takhle -> ixs_su  NOT IN ( SELECT ixs_su FROM rs_gin_tvu ) 
                                // pokud jsem ve WFL, v oblasti hledání na registratuře, nebo mám v SESSION eSSL
                                if (!defaultSpisovnaHledani)
                                {
                                    // V aktuálním sessionu je ixs_su rovno ixskl (tj eSSL)
                                    // nebo oblast hledaní v registratuře
                                    // nebo TypHledaniBaliku.TISGinp09 atp..
                                    // Ukládej z oblasti registratury v AIP_ExportDoZS205() (*.zip) aj.

                                    if (TypHledBaliku != TypHledaniBaliku.HledaningpSpisovny)
                                    {
                                        // Filters ixs_spi_akt on the current spisovna taken from
                                        // the workflow globals.
                                        filtr.Add(ColHledaniBaliku.ixs_spi_akt, OperatorEnum.Shoduje, WflGlobalInst.AktualniSpisovna);
                                        Log.Debug("GetFilterHledaniBaliku:GetFilterHledaniBaliku 23100439/3 + WflGlobalInst.AktualniSpisovna: {0}", WflGlobalInst.AktualniSpisovna);
                                    }
                                    // TypHledaniBaliku.HledaningpSpisovny - nic nepřidávej 
                                    // na spisovně nastav jako filtr pouze IXS_SÚ = ixsKL (eSSL) - jednotka a nepřidávej spisovnu
                                    // cizí balíky na spisovně nikdy nehledám, nebo si je naopak přestavím na SUIVEC_BAL.IXS_SPIS_BAL=IXS_SU  
                                    // akce ProcessKIPBalikDoSpisovny v IGspCom.cs
                                }
                                else
                                {
                                    Log.Debug("GetFilterHledaniBaliku:GetFilterHledaniBaliku 23100439/4 + UserProcess.SessionInfo.IxsSu: {0}", UserProcess.SessionInfo.IxsSu);
                                    // Restricts to the session node through ixs_su_akt, without
                                    // any spisovna condition.
                                    filtr.Add(ColHledaniBaliku.ixs_su_akt, OperatorEnum.Shoduje, UserProcess.SessionInfo.IxsSu); // toto dělám v případě, že jsem uvnitř spisovny a rozhodnu se prohlížet SVŮJ vlastní úřednický katalog dokumentů
                                }
                                break;
                        }
                    }
                }


                // Autor nového záznamu
                if (_model.ixs_su_od != null && !_model.ixs_su_od.IsNullOrEmpty)
                {
                    // ixs_su_od, ixs_ulm and ixs_zmp_od from the form are all exact matches.
                    filtr.Add(ColHledaniBaliku.ixs_su_od, OperatorEnum.Shoduje, _model.ixs_su_od);
                }

                // ULM
                if (_model.ixs_ulm != null && !_model.ixs_ulm.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.ixs_ulm, OperatorEnum.Shoduje, _model.ixs_ulm);
                }

                // Autor změny
                if (_model.ixs_zmp_od != null && !_model.ixs_zmp_od.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.ixs_zmp_od, OperatorEnum.Shoduje, _model.ixs_zmp_od);
                }

                // Typ záznamu balíka na registratuře
                if (_model.kod_tyz != null && !_model.kod_tyz.IsNull)
                {
                    // A kod_tyz value from the form becomes one more kod_tyz filter, next to any
                    // state filters built above.
                    filtr.Add(ColHledaniBaliku.kod_tyz, OperatorEnum.Shoduje, _model.kod_tyz);
                }

                // Místnost
                if (_model.mistnost_kod != null && !_model.mistnost_kod.IsNull)
                {
                    // mistnost_kod is tested with IsNull, so an empty but non-null value still
                    // produces a kod_mst filter.
                    filtr.Add(ColHledaniBaliku.kod_mst, OperatorEnum.Shoduje, _model.mistnost_kod);
                }

                // nazev
                if (_model.nazev != null && !_model.nazev.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.nazev, OperatorEnum.Obsahuje, new GString($"%{_model.nazev.Trimmed}%"));
                }

                // poznamka
                if (_model.poznamka != null && !_model.poznamka.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.poznamka, OperatorEnum.Obsahuje, new GString($"%{_model.poznamka.Trimmed}%"));
                }

                // priloha KEP
                if (_model.priz_skn != null && !_model.priz_skn.IsNull)
                {
                    filtr.Add(ColHledaniBaliku.priz_skn, OperatorEnum.Shoduje, _model.priz_skn);
                }

                // Priznak vypujceno
                if (_model.priz_vyp != null && !_model.priz_vyp.IsNull)
                {
                    filtr.Add(ColHledaniBaliku.priz_vyp, OperatorEnum.Shoduje, _model.priz_vyp);
                }

                // rok
                if (_model.rok_predani_spra != null && !_model.rok_predani_spra.IsNull)
                {
                    filtr.Add(ColHledaniBaliku.rok, OperatorEnum.Shoduje, _model.rok_predani_spra);
                }

                // rcok skartace
                if (_model.rok_skartace != null && !_model.rok_skartace.IsNull && _model.rok_skartace > 0)
                {
                    // Zero or negative shredding years are ignored, so 0 means no restriction;
                    // skar_lhuta below follows the same positive-only rule.
                    filtr.Add(ColHledaniBaliku.rok_skartace, OperatorEnum.Shoduje, _model.rok_skartace);
                }

                // segment
                if (_model.segment_kod != null && !_model.segment_kod.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.kod_seg, OperatorEnum.Shoduje, _model.segment_kod);
                }

                // skartacni lhuta
                if (_model.skar_lhuta != null && !_model.skar_lhuta.IsNull && _model.skar_lhuta > 0)
                {
                    filtr.Add(ColHledaniBaliku.skar_lhuta, OperatorEnum.Shoduje, _model.skar_lhuta);
                }

                // Skartacni znak
                if (_model.skar_znak != null && !_model.skar_znak.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.skar_znak, OperatorEnum.Shoduje, _model.skar_znak);
                }

                // spisovy plan
                if (_model.spis_pl != null && !_model.spis_pl.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.spis_pl, OperatorEnum.Shoduje, _model.spis_pl);
                }

                // spisovy znak
                if (_model.spis_znak != null && !_model.spis_znak.IsNullOrEmpty)
                {
                    filtr.Add(ColHledaniBaliku.spis_znak, OperatorEnum.Shoduje, _model.spis_znak);
                }

                // stav
                if (_model.stav_sul != null && !_model.stav_sul.IsNull)
                {
                    // stav_sul from the form adds its own filter even when Zrusene has already
                    // added one for Zruseno.
                    filtr.Add(ColHledaniBaliku.stav_sul, OperatorEnum.Shoduje, _model.stav_sul);
                }

                // umisteni
                if (_model.umisteni != null && !_model.umisteni.IsNullOrEmpty)
                {
                    // umisteni uses the same trimmed percent-wrapped contains-match as popis and
                    // nazev.
                    filtr.Add(ColHledaniBaliku.umisteni, OperatorEnum.Obsahuje, new GString($"%{_model.umisteni.Trimmed}%"));
                }
            }
            catch (GException)
            {
                // A GException passes through unchanged; any other exception is wrapped in a
                // GException that keeps it as the inner exception.
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100440, 23120054, e);
            }

            foreach (GFilter<ColHledaniBaliku> gFilter in filtr)
            {
                // Each final filter is logged once, after the try, so the log shows the complete
                // list in build order.
                Log.Debug("GetFiltersHledaniBaliku:23100472: {0}", gFilter.ToString());
            }

            return filtr;
        }

        /// <summary>
        /// Vyhledat balik dle filtru
        /// </summary>
        /// <param name="_model">filtr</param>
        /// <param name="TypHledBaliku">typ akce ve funkci</param>
        /// <returns></returns>
        public GSeznamBalikuDataSet.SeznamDataTable HledaniBaliku(GHledaniBalikuDto _model,
            Spi.Interface.TypHledaniBaliku TypHledBaliku = TypHledaniBaliku.HledaningpSpisovny)
        {
            // Checked here as well, because the model is read again after the filters are built.
            if (_model == null) throw new GArgumentNullException(23100441);

            // Must run before the search call, because it sets HledatIVeVnorenychULM, which the
            // next statement reads.
            List<GFilter<ColHledaniBaliku>> filtr = GetFiltersHledaniBaliku(_model, TypHledBaliku);

            // The search takes negated flags: CaseSensitive false sends true, and a false
            // nested-ULM flag also sends true. The last argument carries every filter in build
            // order.
            GSeznamBalikuDataSet.SeznamDataTable l_SeznamDataTable = WflSearchInst.HledaniBaliku(!_model.CaseSensitive
                                                                , !_model.HledatIVeVnorenychULM
                                                                , _model.oblastHledani
                                                                , filtr.ToArray());

            // #85170 22.06.2021 - TypBaliky z route v Knihovně
            foreach (GSeznamBalikuDataSet.SeznamRow row in l_SeznamDataTable.Rows)
            {
                // Each row gets typ_bal_add, derived from its own kod_tyz and stav_sul through
                // IGSpiCommon.GetTypBaliky.
                row.typ_bal_add = (GInt16)(int)IGSpiCommon.GetTypBaliky(row.kod_tyz, row.stav_sul, true); // dle #94206 - pro zobrazení budiž tento typ nenullovatelný 
            }

            if (l_SeznamDataTable != null)
            {
                // Keying the table on ixs_zup lets callers look rows up with Rows.Find. DataTable
                // rejects the key with an exception if two rows share an ixs_zup.
                l_SeznamDataTable.PrimaryKey = new DataColumn[] { l_SeznamDataTable.Columns["ixs_zup"] };
            }
            return l_SeznamDataTable;
        }
        /// <summary>
        /// Metoda zjišťuje existenci balíku na výskytu v AppServeru a vrací zprávu 
        /// o nenalezení balíku. Primárně je metoda používána v PIDu při změně profilu.
        /// </summary>
        /// <param name="_ixsZup"></param>
        /// <param name="_hlaska"></param>
        /// <returns></returns>
        public bool HledejBalikDlePID(GString _ixsZup, out string _hlaska)
        {
            // Returns true only when ReadDetailBaliku completes, and _hlaska then stays empty. A
            // GException supplies its ShortMessage as _hlaska; any other exception supplies the
            // ERR_23120258 resource text. Both exception paths return false.
            bool success = false;
            _hlaska = string.Empty;
            try
            {
                GDetailBaliku detailBalíku = new GDetailBaliku(UserProcess);
                detailBalíku.ReadDetailBaliku(_ixsZup);
                success = true;
            }
            catch (GException exception)
            {
                _hlaska = exception.ShortMessage;
                return success;
            }
            catch (Exception)
            {
                _hlaska = GResources.GetResourceText(ThisAssembly, (int)GErrInfoHlaseni.ERR_23120258, true);
                return success;
            }
            return success;
        }

        public TypOblastHledani GetOblastHledaniByFaze()
        {
            // The phase enum decides first; only phases outside the ten listed fall back to
            // comparing the phase name.
            FazeGinisuEnum fazeTyp = WflGlobalInst.GetFazeGinisuTyp();
            switch (fazeTyp)
            {
                case FazeGinisuEnum.Spisovna:
                case FazeGinisuEnum.Ulozna:
                case FazeGinisuEnum.Licitace:
                case FazeGinisuEnum.Obchodni:
                case FazeGinisuEnum.Referentska:
                case FazeGinisuEnum.Trideni:
                case FazeGinisuEnum.Cinnostni:
                case FazeGinisuEnum.KZP:
                case FazeGinisuEnum.WObchodni:
                case FazeGinisuEnum.WReferentska:
                    return TypOblastHledani.SpisovnaUloznaCinnostni;
                default:
                    // Dosud se to tady vůbec nerealizovalo, balíky byly ve WFL nenáhodně zobrazovány i uvnitř úložny
                    string fazegsap = WflGlobalInst.GetFazeGinisu().ToUpper();
                    // ToUpper makes the name check case-insensitive, e.g. gwapdu01 also maps to
                    // SpisovnaUloznaCinnostni; every other name gives Registratura.
                    if (fazegsap == "GSAPDU01" || fazegsap == "GWAPDU01")
                        return TypOblastHledani.SpisovnaUloznaCinnostni;
                    else
                        return TypOblastHledani.Registratura;
            }
        }

        public List<GSeznamBalikuDto> SeznamBaliku(GHledaniBalikuDto _model,
            Spi.Interface.TypHledaniBaliku TypHledBaliku = TypHledaniBaliku.HledaningpSpisovny)
        {
            // Same search and filters as HledaniBaliku, with the resulting rows converted to DTOs
            // by GDtoConverter.
            return GDtoConverter.ToDtoList<GSeznamBalikuDto>(HledaniBaliku(_model, TypHledBaliku));
        }

        #region SKARTACE
        /// <summary>
        /// Vytvoření filtru pro hledání balíků ke skartaci, do ve spisovně ve vložení
        /// </summary>
        /// <param name="_sslProfilStruktura"></param>
        /// <param name="_filtr"></param>
        public void GetFilterRowHledani(GSslProfilStruktura _sslProfilStruktura, ref List<GFilter<ColHledaniBaliku>> _filtr)
        {
            // A null list is replaced by a new one, which the ref parameter hands back to the
            // caller; an existing list is appended to, never cleared.
            if (_filtr == null) _filtr = new List<GFilter<ColHledaniBaliku>>();
            try
            {
                // spi_kon_spz_zup, default 0, picks which profile fields must match. The flags are
                // set first, and the filters are appended afterwards in a fixed order.
                int l_nSpiKonSpzZupPar = UserProcess.Configuration.GetDatabaseParameter("spi_kon_spz_zup", 0);
                bool addSpisPlan = false;
                bool addSpZnak = false;
                bool addSkarZnak = false;
                bool addSkarLhuta = false;
                bool addRokSkartace = false;

                Log.Debug("GetFilterRowHledani:GetFilterRowHledani 23100453/1 l_nSpiKonSpzZupPar : {0}", l_nSpiKonSpzZupPar);

                // A value outside the four cases sets no flag, leaving only the optional year
                // filter.
                switch (l_nSpiKonSpzZupPar)
                {
                    case (int)SpiKonSpzZup.SpPlan: //case 0:
                        if (!_sslProfilStruktura.SpPlan.IsNullOrEmpty) addSpisPlan = true;

                        if (!_sslProfilStruktura.SpZnak.IsNullOrEmpty) addSpZnak = true;

                        break;
                    case (int)SpiKonSpzZup.SpPlanSkLhuta: //case 1:
                        if (!_sslProfilStruktura.SpPlan.IsNullOrEmpty) addSpisPlan = true;

                        if (!_sslProfilStruktura.SpZnak.IsNullOrEmpty) addSpZnak = true;

                        // Here SkartLhuta is taken whenever it is not null, including 0, whereas
                        // the SkLhuta case below also requires a positive value.
                        if (!_sslProfilStruktura.SkartLhuta.IsNull) addSkarLhuta = true;
                        break;
                    case (int)SpiKonSpzZup.SkZnakSkLhuta: //case 2:
                        if (!_sslProfilStruktura.SkartZnak.IsNullOrEmpty) addSkarZnak = true;

                        if (!_sslProfilStruktura.SkartLhuta.IsNull) addSkarLhuta = true;
                        break;
                    case (int)SpiKonSpzZup.SkLhuta: //case 3:
                        if (!_sslProfilStruktura.SkartLhuta.IsNull && _sslProfilStruktura.SkartLhuta > 0) addSkarLhuta = true;

                        break;
                }

                // spi_kon_rok_zup equal to 1 adds the shredding year when it is positive; any
                // other value ignores the year.
                if (UserProcess.Configuration.GetDatabaseParameter("spi_kon_rok_zup", 0) == 1)
                {
                    if (!_sslProfilStruktura.RokSkartace.IsNull && _sslProfilStruktura.RokSkartace > 0) addRokSkartace = true;
                    Log.Debug("GetFilterRowHledani:GetFilterRowHledani 23100453/2 l_RokSkartace : {0}", addRokSkartace);
                }

                if (addSpisPlan) _filtr.Add(ColHledaniBaliku.spis_pl, OperatorEnum.Shoduje, _sslProfilStruktura.SpPlan);

                if (addSpZnak) _filtr.Add(ColHledaniBaliku.spis_znak, OperatorEnum.Shoduje, _sslProfilStruktura.SpZnak);

                // Example: the SkZnakSkLhuta setting, with SkartZnak X and SkartLhuta 5, appends
                // skar_znak = X and then skar_lhuta = 5.
                if (addSkarZnak) _filtr.Add(ColHledaniBaliku.skar_znak, OperatorEnum.Shoduje, _sslProfilStruktura.SkartZnak);

                if (addSkarLhuta) _filtr.Add(ColHledaniBaliku.skar_lhuta, OperatorEnum.Shoduje, _sslProfilStruktura.SkartLhuta);

                if (addRokSkartace) _filtr.Add(ColHledaniBaliku.rok_skartace, OperatorEnum.Shoduje, _sslProfilStruktura.RokSkartace);

            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100400, 23120054, e);
            }
        }

        /// <summary>
        /// Seznam balíků ke skartaci ve vložení
        /// </summary>
        /// <param name="_oblastHledani">jaká oblast bude prohledávana </param>
        /// <param name="_sslProfilStruktura">struktura se jněkterými testovacími vlastnostmi profilu</param>
        /// <returns></returns>
        public Wfl.Interface.GSeznamBalikuDataSet.SeznamDataTable SeznamBalikuKVlozeni(TypOblastHledani _oblastHledani,
            Telvovio.Wfl.Interface.GSslProfilStruktura _sslProfilStruktura)
        {
            try
            {
                List<GFilter<ColHledaniBaliku>> filtr = new List<GFilter<ColHledaniBaliku>>();
                // Starts from an empty list, so the insertion search receives only the
                // profile-derived filters.
                GetFilterRowHledani(_sslProfilStruktura, ref filtr);
                // The area argument decides where the search looks; the filters restrict by the
                // profile values.
                return WflSearchInst.SeznamBalikuKVlozeni(_oblastHledani, filtr.ToArray());
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100402, 23120054, e);
            }
        }

        /// <summary>
        /// Applies the same profile rules as the ref overload, but writes them into DTO fields
        /// instead of filters. It additionally sets the node restriction from usu_spi_vlo_zup.
        /// </summary>
        public GHledaniBalikuPoleDto GetFilterRowHledani(GSslProfilStruktura _sslProfilStruktura)
        {
            GHledaniBalikuPoleDto filtr = new GHledaniBalikuPoleDto();
            try
            {
                switch (UserProcess.Configuration.GetDatabaseParameter("spi_kon_spz_zup", 0))
                {
                    case (int)SpiKonSpzZup.SpPlan: //case 0:
                        if (!_sslProfilStruktura.SpPlan.IsNullOrEmpty) filtr.spis_pl = _sslProfilStruktura.SpPlan;

                        if (!_sslProfilStruktura.SpZnak.IsNullOrEmpty) filtr.spis_znak = _sslProfilStruktura.SpZnak;

                        break;
                    case (int)SpiKonSpzZup.SpPlanSkLhuta: //case 1:
                        if (!_sslProfilStruktura.SpPlan.IsNullOrEmpty) filtr.spis_pl = _sslProfilStruktura.SpPlan;

                        if (!_sslProfilStruktura.SpZnak.IsNullOrEmpty) filtr.spis_znak = _sslProfilStruktura.SpZnak;

                        if (!_sslProfilStruktura.SkartLhuta.IsNull) filtr.skar_lhuta = _sslProfilStruktura.SkartLhuta;

                        break;
                    case (int)SpiKonSpzZup.SkZnakSkLhuta: //case 2:
                        if (!_sslProfilStruktura.SkartZnak.IsNullOrEmpty) filtr.skar_znak = _sslProfilStruktura.SkartZnak;

                        if (!_sslProfilStruktura.SkartLhuta.IsNull) filtr.skar_lhuta = _sslProfilStruktura.SkartLhuta;

                        break;
                    case (int)SpiKonSpzZup.SkLhuta: //case 3:
                        if (!_sslProfilStruktura.SkartLhuta.IsNull && _sslProfilStruktura.SkartLhuta > 0)
                            filtr.skar_lhuta = _sslProfilStruktura.SkartLhuta;

                        break;
                }

                if (UserProcess.Configuration.GetDatabaseParameter("spi_kon_rok_zup", 0) == 1)
                    if (!_sslProfilStruktura.RokSkartace.IsNull && _sslProfilStruktura.RokSkartace > 0)
                        filtr.rok_skartace = _sslProfilStruktura.RokSkartace;

                // kontroluj pouze na aktualní spisovně balíky patřící ve vlastnictví přihlášeného uzlu nebo jeho podřízených uzlů (tz.že patří ve vlastnictví spisovny jako takové)
                switch (UserProcess.Configuration.GetDatabaseParameter("usu_spi_vlo_zup", 0))
                {
                    // Unlike GetFiltersHledaniBaliku, the subordinate-node setting fills in only
                    // the session node here, and no subordinate walk is made.
                    case (int)SpiVlozeniZupNaSus.ProUzelSUaJehoPodrizeneUzly: //case 1:
                        filtr.ixs_su_akt = UserProcess.SessionInfo.IxsSu;
                        break;
                    case (int)SpiVlozeniZupNaSus.ProUzelSUaProJehoRoleVAplikaci: //case 2:
                        filtr.ixs_su_akt = UserProcess.SessionInfo.IxsSu;
                        // Both the session node and the session's IxsFun are required.
                        filtr.ixs_fun_akt = UserProcess.SessionInfo.IxsFun;
                        break;
                    case (int)SpiVlozeniZupNaSus.BezOmezeni: //case 3:
                        break;
                    // Any value not listed above, ProUzelSU included, restricts to the session
                    // node.
                    default:
                        filtr.ixs_su_akt = UserProcess.SessionInfo.IxsSu;
                        break;
                }
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100398, 23120054, e);
            }
            return filtr;
        }
        /// <summary>
        /// Fetches the children of one node and hands them to GenerateArrayPodrizeneUzly; the two
        /// methods call each other to walk the tree depth-first.
        /// </summary>
        private void GenerArrayPodrizeneUzly(string IxsSu)
        {
            try
            {
                // Once PocCykluNum reaches the cap, no more children are fetched. Siblings already
                // fetched are still added by the caller's loop, so the list can grow past the cap.
                if (PocCykluNum < m_nMaxPocCykluNum)
                {
                    GIxsAndName[] arrPodrizeneUzly = new GGinspod(UserProcess).PodrizeneUzlyUzluSeJmeny(new GString(IxsSu));
                    // A leaf returns an empty array, which ends that branch.
                    if (arrPodrizeneUzly.Length != 0)
                        GenerateArrayPodrizeneUzly(arrPodrizeneUzly);
                }
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100066, 23120091, e);
            }
        }

        private void GenerateArrayPodrizeneUzly(GIxsAndName[] PodrizeneUzly)
        {
            try
            {
                // Trace for session node R with children A and B, where A has child C: the list
                // grows R, A, C, B, and PocCykluNum ends at 3.
                for (int i = 0; i < PodrizeneUzly.Length; i++)
                {
                    // The counter is incremented before the recursive call, so it counts every
                    // added node across all depths.
                    PocCykluNum = PocCykluNum + 1;
                    this.PodrizeneUzly.Add(PodrizeneUzly[i].Ixs.ToString());
                    GenerArrayPodrizeneUzly(PodrizeneUzly[i].Ixs);
                }
            }
            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100069, 23120091, e);
            }
        }
        private GFilter<ColHledaniBaliku> GetFiltrAktSUIPodrizeneSU()
        {
            try
            {
                List<GOperatorValue> operatorValues = new List<GOperatorValue>();
                // Resetting the list and the counter first keeps the results of an earlier walk
                // out of this filter.
                PodrizeneUzly = new List<GString>();
                PocCykluNum = 0;
                // The session node is always the first value, so the filter matches it even when
                // the node has no subordinates.
                PodrizeneUzly.Add(UserProcess.SessionInfo.IxsSu);
                GenerArrayPodrizeneUzly(UserProcess.SessionInfo.IxsSu);
                foreach (GString item in PodrizeneUzly)
                {
                    operatorValues.Add(new GOperatorValue(OperatorEnum.Shoduje, item));
                }
                // One ixs_su_akt filter holding a Shoduje value for each collected node.
                return new GFilter<ColHledaniBaliku>(ColHledaniBaliku.ixs_su_akt, operatorValues.ToArray());
            }

            catch (GException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GException(23100489, 23120091, e);
            }
        }
        #endregion
        #endregion
    }
}
