using System;
using System.Collections.Generic;
using System.Linq;

using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;

using Telvovio.ControlsLogic.Interface;

using System.Reflection;
using System.Data;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using Telvovio.Gin.Client;
using Telvovio.Ssl.Client;
using Telvovio.Ssl.Interface;

namespace Telvovio.Spi.Client
{
    /// <summary>
    /// Provede načtení zvoleného balíku a slouží k editaci jeho atributů a vytváření vazeb.
    /// </summary>
    public class GDetailBaliku : GDetSpiszup
    {
        private GWflGlobal m_GWflGlobal;

        private GAkceVeSpisovne m_GAkceVeSpisovne;

        private GAkceSDokSpis m_AkceSDokSpis;

        private IGVypujckyList m_GVypujckyList;

        private IGBalik m_BalikAppLogicInst;

        /// <summary>
        /// Interface pro vyvolání akcí v aplikační logice.
        /// </summary>
        protected IGDetailBaliku m_oAppLogic;

        private bool m_bActionZrusitZmenyEnabled;

        private static Assembly ThisAssembly
        {
            get { return typeof(GDetailBaliku).Assembly; }
        }

        /// <summary>
        /// Vrací instanci <see cref="GWflGlobal"/>.
        /// </summary>
        protected GWflGlobal WflGlobalInst
        {
            get
            {
                if (m_GWflGlobal == null) {
                    m_GWflGlobal = new GWflGlobal(UserProcess);
                }
                return m_GWflGlobal;
            }
        }

        /// <summary>
        /// Vrací klientskou aplikační logiku <see cref="GAkceVeSpisovne"/>.
        /// </summary>
        protected GAkceVeSpisovne AkceVeSpisovneInst
        {
            get
            {
                if (m_GAkceVeSpisovne == null){
                    m_GAkceVeSpisovne = new GAkceVeSpisovne(UserProcess);
                }
                return m_GAkceVeSpisovne;
            }
        }

        /// <summary>
        /// Vrací klientskou aplikační logiku <see cref="GAkceSDokSpis"/>.
        /// </summary>
        protected GAkceSDokSpis AkceSDokSpisInst
        {
            get
            {
                if (m_AkceSDokSpis == null)
                {
                    m_AkceSDokSpis = new GAkceSDokSpis(UserProcess);
                }
                return m_AkceSDokSpis;
            }
        }

        /// <summary>
        /// Služba pro práci s výpůjčkami.
        /// </summary>
        protected IGVypujckyList VypujckyListService
        {
            get
            {
                if (m_GVypujckyList == null)
                {
                    m_GVypujckyList = UserProcess.CreateObject<IGVypujckyList>();
                }
                return m_GVypujckyList;
            }
        }

        /// <summary>
        /// Vrací instanci celého aplikačního rozhraní pro práci s balíkem.
        /// </summary>
        public IGBalik BalikAppLogicInst
        {
            get
            {
                if (m_BalikAppLogicInst == null)
                {
                    m_BalikAppLogicInst = new GServiceClient(UserProcess).CreateObject<IGBalik>();
                }
                return m_BalikAppLogicInst;
            }
        }

        /// <summary>
        /// Příznak jestli je formulář v režimu editace (false - detail, true - edit)
        /// </summary>
        protected bool EditModeDetailu { get; set; }

        /// <summary>
        /// Změna na nenastavenou hodnotu a opětovné načtení <see cref="m_oAktualniSpisovna"/>.
        /// </summary>
        public GString AktualniSpisovna
        {
            get
            {
                // Fetched once per instance. ReadDetailBaliku does not reset it, so it keeps its
                // first value for the life of the object.
                if (m_oAktualniSpisovna.IsNull)
                {
                    m_oAktualniSpisovna = WflGlobalInst.AktualniSpisovna;
                }
                Log.Debug("AktualniSpisovna 23900014: " + m_oAktualniSpisovna);
                return m_oAktualniSpisovna;
            }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oZnackaZup"/>.
        /// </summary>
        public GString ZnackaZup
        {
            get { return GAppLogicClient.Clone(m_oZnackaZup); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oZkratkaSpisovnyAkt"/>.
        /// </summary>
        public GString ZkratkaSpisovnyAkt
        {
            get { return GAppLogicClient.Clone(m_oZkratkaSpisovnyAkt); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oNazevSpisovnyAkt"/>.
        /// </summary>
        public GString NazevSpisovnyAkt
        {
            get { return GAppLogicClient.Clone(m_oNazevSpisovnyAkt); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oRok"/>.
        /// </summary>
        public GInt16 Rok
        {
            get { return GAppLogicClient.Clone(m_oRok); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oPoradoveCisloVRoce"/>.
        /// </summary>
        public GInt32 PoradoveCisloVRoce
        {
            get { return GAppLogicClient.Clone(m_oPoradoveCisloVRoce); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oMistnostKod"/>.
        /// </summary>
        public GString MistnostKod
        {
            get { return GAppLogicClient.Clone(m_oMistnostKod); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oSegmentKod"/>.
        /// </summary>
        public GString SegmentKod
        {
            get { return GAppLogicClient.Clone(m_oSegmentKod); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oBudovaKod"/>.
        /// </summary>
        public GString BudovaKod
        {
            get { return GAppLogicClient.Clone(m_oBudovaKod); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oPopisUlm"/>.
        /// </summary>
        public GString PopisUlm
        {
            get { return GAppLogicClient.Clone(m_oPopisUlm); }
        }       

        /// <summary>
        /// Vrací kopii <see cref="m_oKodTyu"/>.
        /// </summary>
        public GInt16 KodTyu
        {
            get { return GAppLogicClient.Clone(m_oKodTyu); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oAktivitaUlm"/>.
        /// </summary>
        public GInt16 AktivitaUlm
        {
            get { return GAppLogicClient.Clone(m_oAktivitaUlm); }
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oNazevMistnosti"/>.
        /// </summary>
        public GString NazevMistnosti
        {
            get { return GAppLogicClient.Clone(m_oNazevMistnosti); }   
        }

        /// <summary>
        /// Vrací kopii <see cref="m_oNazevBudovy"/>.
        /// </summary>
        public GString NazevBudovy
        {
            get { return GAppLogicClient.Clone(m_oNazevBudovy); }
        }

        /// <summary>
        ///  Vrací kopii <see cref="m_oNazevSegmentuBudovy"/>.
        /// </summary>
        public GString NazevSegmentuBudovy
        {
            get { return GAppLogicClient.Clone(m_oNazevSegmentuBudovy); }
        }
        
        /// <summary>
        ///  Vrací kopii <see cref="m_oStavSulTxt"/>.
        /// </summary>
        public GString StavSulTxt
        {
            get { return GAppLogicClient.Clone(m_oStavSulTxt); }
        }

        /// <summary>
        ///  Vrací kopii <see cref="m_oPrizVypTxt"/>.
        /// </summary>
        public GString PrizVypTxt
        {
            get { return GAppLogicClient.Clone(m_oPrizVypTxt); }
        }

        /// <summary>
        ///  Vrací kopii <see cref="m_oPrizSknTxt"/>.
        /// </summary>
        public GString PrizSknTxt
        {
            get { return GAppLogicClient.Clone(m_oPrizSknTxt); }
        }

        /// <summary>
        ///  Vrací kopii <see cref="m_oNazevFunAkt"/>.
        /// </summary>
        public GString NazevFunAkt
        {
            get { return GAppLogicClient.Clone(m_oNazevFunAkt); }
        }

        /// <summary>
        ///  Vrací kopii <see cref="m_oNazevRefAkt"/>.
        /// </summary>
        public GString NazevRefAkt
        {
            get { return GAppLogicClient.Clone(m_oNazevRefAkt); }
        }

        /// <summary>
        ///  Vrací kopii <see cref="m_oNazevSuAkt"/>.
        /// </summary>
        public GString NazevSuAkt
        {
            get { return GAppLogicClient.Clone(m_oNazevSuAkt); }
        }
        
        /// <summary>
        /// Vrací, jestli balík přenesl transakční log.
        /// </summary>
        public bool IsTransLog
        {
            get
            {
                return this.m_oPrizTransLog.Value == 1;
            }
        }

        /// <summary>
        /// Vrací, jestli má záznam vyplněnou vazbu na z_up.
        /// </summary>
        public bool IsIxsZupNad
        {
            get
            {
                return IGSpiCommon.IsIxsZupNadVyplnen(IxsZupNad);
            }
        }

        /// <summary>
        /// Vrací nebo nastavuje <see cref="GString"/> s odkazem na transakčný log, v kterém jsou uložené změny vytvoření balíku a následných úprav.
        /// </summary>
        public GString IxbTransLogu
        {
            get { return GAppLogicClient.Clone(m_oIxbTransLogu); }
            set { m_oIxbTransLogu = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje <see cref="GString"/> s informací o nadřazeném balíku.
        /// </summary>
        public GString IxsZupPodrizBaliku
        {
            get { return GAppLogicClient.Clone(m_oIxsZupPodrizBaliku); }
            set { m_oIxsZupPodrizBaliku = value; }
        }

        /// <summary>
        /// Vrací formu dokumentu na základě fáze a elektronické masy.
        /// </summary>
        public TypFormyDokumentu TypFormy
        {
            // Derived from the physical and electronic parts of the package. An electronic result
            // lets the package be borrowed without the physical availability checks.
            get { return IGWflCommon.GetTypFormyBaliku(SFyz.Value, SEle.Value); }
        }

        /// <summary>
        /// Vyhodí výjimku pokud nejsou načtena data.
        /// </summary>
        private void ThrowNotInitialized()
        {
            throw new GException(23100018, 23400001);
        }

        /// <summary>
        /// Vrací, jestli balík leží ve spisovně.
        /// </summary>
        new public GBoolean JeVeSpisovne
        {
            get
            {
                // Before loading, false is returned without being cached, so the first read after
                // loading still computes the value.
                if (!(this.Initialized))
                {
                    return false;
                }
                if (m_JeVeSpisovne.IsNull)
                {
                    // The cached value lasts until ReadDetailBaliku resets m_JeVeSpisovne to Null.
                    m_JeVeSpisovne = WflGlobalInst.JeVeSpisovne(StavSul, IxsSpiAkt);
                }
                return m_JeVeSpisovne;
            }
        }

        /// <summary>
        /// Vrací, jestli je balík vypůjčen.
        /// </summary>
        public bool Vypujceno
        {
            get
            {
                if (!Initialized){
                    return false;
                }
                return IGSpiCommon.Vypujceno(PrizVyp);
            }
        }

        /// <summary>
        /// Vrací, jestli ztratil vypůjčku.
        /// </summary>
        public bool ZtracenoZVypujcky
        {
            get
            {
                if (!Initialized){
                    return false;
                }
                return IGSpiCommon.ZtracenoZVypujcky(PrizVyp);
            }
        }

        /// <summary>
        /// Vrací, jestli ztratil spisovnu.
        /// </summary>
        public bool ZtracenoZeSpisovny
        {
            get
            {
                if (!Initialized){
                    return false;
                }
                return IGSpiCommon.ZtracenoZeSpisovny(StavSul);
            }
        }

        /// <summary>
        /// Vrací, jestli je skartován.
        /// </summary>
        public bool Skartovano
        {
            get
            {
                if (!Initialized){
                    return false;
                }
                return IGSpiCommon.Skartovano(StavSul.Value);
            }
        }

        /// <summary>
        /// Vrací, jestli byl archivován.
        /// </summary>
        public bool Archivovano
        {
            get
            {
                if (!Initialized){
                    return false;
                }
                return GSpiClientCommon.Archivovano(StavSul.Value);
            }
        }

        /// <summary>
        /// Vrací, jestli je neaktivní (skartace RM, nebo stornovaný v přípravě).
        /// </summary>
        public bool Neaktivni
        {
            get
            {
                if (!Initialized){
                    return false;
                }
                return IGSpiCommon.Neaktivni(StavSul.Value);
            }
        }

        /// <summary>
        /// Vrací, jestli lze prostřednictvím existujících akcí ve spisovně pracovat s balíkem.
        /// </summary>
        public bool LzeAkceSpisovny
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                // Requires both that the current phase is of archive type and that the package
                // lies in an archive.
                return GWflClientCommon.IsFazeTypuSpisovna() && JeVeSpisovne;
            }
        }

        /// <summary>
        /// Vrací, jestli lze s balíkem ve spisovně pracovat způsobem <see cref="TypRezimuPraceSeznamu.Spisovna"/>, nebo <see cref="TypRezimuPraceSeznamu.Spravna"/>.
        /// </summary>
        public bool LzeVypujcitZeSpisovny
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }
                return JeVeSpisovne && !Vypujceno && !ZtracenoZeSpisovny && !Skartovano;
            }
        }

        /// <summary>
        /// Vrací jestli lze v kontextu baliku vratit vypujcky.
        /// </summary>
        public bool LzeVratitVypujcku
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                return this.Vypujceno;
            }
        }

        /// <summary>
        /// Vrací jestli lze v kontextu baliku ztratit vypujcky.
        /// </summary>
        public bool LzeZtratitVypujcku
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                return this.Vypujceno && !this.ZtracenoZVypujcky && !this.Skartovano;
            }
        }

        /// <summary>
        /// Vrací jestli lze v kontextu baliku ztratit zeSpisovny.
        /// </summary>
        public bool LzeZtratitZeSpisovny
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                return !this.Vypujceno && !ZtracenoZeSpisovny;
            }
        }
        
        /// <summary>
        /// Vrací jestli lze zrušit Předání balíku ve spisovně, popřípadě i spisovnu.
        /// </summary>
        public bool LzeVyjmoutVlozitPrideleny
        {
            // Outside the Vyrizeno case this follows ActionEditovatEnabled, which only
            // SetEnabledActions assigns, so read it after that call.
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                // Musí se vrátit balík na podatelnu, aby šel dále editovat.
                if (StavSul == (GInt16)(Int16)TypStavu.Vyrizeno && UserProcess.Configuration.GetDatabaseParameter("usu_spi_prizupv", 1) == 1)
                {
                    // usu_spi_prizupv defaults to 1 when it is not configured. So a Vyrizeno
                    // package is allowed here unless the database sets another value,
                    // independently of ActionEditovatEnabled.
                    return true;
                }

                // Ve předaném balíku nelze upravovat. 
                return ActionEditovatEnabled;
            }
        }



        
        /// <summary>
        /// Vrací jestli lze ztracený vratit zeSpisovny.
        /// </summary>
        public bool LzeVratitZtracenyZeSpisovny
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                return !Vypujceno && this.ZtracenoZeSpisovny;
            }
        }
        
        /// <summary>
        /// Vrací jestli lze připravit balík k předání.
        /// </summary>
        public bool LzePripravitKPredani
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                return new GSpiGlobal(UserProcess).LzePripravitKPredani(this.PrizVyp, this.StavSul);
            }
        }

        /// <summary>
        /// Vrací jestli lze zrušit předání balíku.
        /// </summary>
        public bool LzeZrusitPredani
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                return new GSpiGlobal(UserProcess).LzeZrusitPredani(this.PrizVyp, this.StavSul);
            }
        }

        /// <summary>
        /// Vrací jestli lze měnit skartační znak.
        /// </summary>
        public bool LzeMenitSkartZnak
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                return new GSpiGlobal(UserProcess).LzeMenitSkartZnak(this.SkarZnak);
            }
        }

        /// <summary>
        /// Vrací jestli lze skartační znak (0) změnit na skartační znak (A).
        /// </summary>
        public bool LzeMenitSkartZnakNa_A
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                // SkarZnak is trimmed and upper-cased before comparing, so padding or lower case
                // still matches the flag for A. The change is offered only when the current mark
                // differs from A.
                return LzeMenitSkartZnak && !SkarZnak.Value.Trim().ToUpper().Equals(IGSpiCommon.GetPriznakTypSkartacnihoRizeni(TypSkartacnihoRizeni.A));                
            }
        }

        /// <summary>
        /// Vrací jestli lze skartační znak (0) změnit na skartační znak (S).
        /// </summary>
        public bool LzeMenitSkartZnakNa_S
        {
            get
            {
                if (!Initialized)
                {
                    return false;
                }

                // The same normalised comparison as for A, here against the flag for S.
                return LzeMenitSkartZnak && !SkarZnak.Value.Trim().ToUpper().Equals(IGSpiCommon.GetPriznakTypSkartacnihoRizeni(TypSkartacnihoRizeni.S));
            }
        }

        /// <summary>
        /// Vrací jestli lze provést ActionZrusitZmeny.
        /// </summary>
        public bool ActionZrusitZmenyEnabled
        {
            get 
            {
                // The stored flag is hidden until a package is loaded.
                if (!Initialized)
                {
                    return false;
                }
                return m_bActionZrusitZmenyEnabled;
            }
            protected set 
            {
                m_bActionZrusitZmenyEnabled = value;
            }
        }

        /// <summary>
        /// Vrací jestli lze provést ActionVlozitDokSpis.
        /// </summary>
        public bool ActionVlozitDokSpisEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionVlozitNeevidovany.
        /// </summary>
        public bool ActionVlozitNeevidovanyEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionUlozit.
        /// </summary>
        public bool ActionUlozitEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionEditovat.
        /// </summary>
        public bool ActionEditovatEnabled
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// Vrací jestli lze provést ActionPripravitKPredani.
        /// </summary>
        public bool ActionPripravitKPredaniEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionZrusitPredani.
        /// </summary>
        public bool ActionZrusitPredaniEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionVypujcitBalik.
        /// </summary>
        public bool ActionVypujcitBalikEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionZtratitZeSpisovny.
        /// </summary>
        public bool ActionZtratitZeSpisovnyEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionZmenitNa_A.
        /// </summary>
        public bool ActionZmenitNa_AEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionZmenitNa_S.
        /// </summary>
        public bool ActionZmenitNa_SEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionStornovat.
        /// </summary>
        public bool ActionStornovatEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionVratitVypujcku.
        /// </summary>
        public bool ActionVratitVypujckuEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionZtratitZVypujcky.
        /// </summary>
        public bool ActionZtratitZVypujckyEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionVratitZtracenyZeSpisovny.
        /// </summary>
        public bool ActionVratitZtracenyZeSpisovnyEnabled
        {
            get;
            protected set;
        }


        /// <summary>
        /// Nastavuje editační akce.
        /// </summary>
        private void SetEnabledAkcionVEditModu(bool enabled)
        {
            ActionUlozitEnabled = enabled;
            ActionZrusitZmenyEnabled = enabled;
        }

        /// <summary>
        /// Nastavuje akce dostupné k provedení.
        /// </summary>
        private void SetEnabledAkcionSOpravnenim(bool enabled)
        {
            // In a GDU installation the enabled argument is ignored. Inserting, cancelling,
            // changing the shredding mark, handover and editing are always off, and only borrowing
            // and losing are computed from state.
            if (WflGlobalInst.IsGDUInstalace())
            {
                ActionVlozitDokSpisEnabled = ActionVlozitNeevidovanyEnabled = false;
                ActionStornovatEnabled = ActionZmenitNa_SEnabled = ActionZmenitNa_AEnabled = ActionZrusitPredaniEnabled = ActionPripravitKPredaniEnabled = ActionEditovatEnabled = false;
                // An electronic package may be borrowed without LzeVypujcitZeSpisovny; any other
                // form needs it.
                ActionVypujcitBalikEnabled = LzeAkceSpisovny && ((TypFormy == TypFormyDokumentu.Elektronicky) || LzeVypujcitZeSpisovny);
                ActionZtratitZeSpisovnyEnabled = LzeAkceSpisovny && LzeZtratitZeSpisovny;
            }
            else
            {
                // Every action is set to enabled first and then refined below once a package is
                // loaded. ActionStornovatEnabled, ActionVlozitDokSpisEnabled,
                // ActionVlozitNeevidovanyEnabled and ActionEditovatEnabled keep the plain enabled
                // value.
                ActionVlozitDokSpisEnabled = ActionVlozitNeevidovanyEnabled = 
                ActionStornovatEnabled = ActionZmenitNa_SEnabled = ActionZmenitNa_AEnabled = ActionZtratitZeSpisovnyEnabled = 
                ActionVypujcitBalikEnabled = ActionZrusitPredaniEnabled = ActionPripravitKPredaniEnabled = ActionEditovatEnabled = enabled;
                
                if (Initialized)
                {
                    if (enabled)
                    {
                        // The change to A or S is refined only when enabled is true; with false
                        // both stay off from the line above.
                        ActionZmenitNa_AEnabled = LzeAkceSpisovny && LzeMenitSkartZnakNa_A;
                        ActionZmenitNa_SEnabled = LzeAkceSpisovny && LzeMenitSkartZnakNa_S;
                    }                  
                    // These three are recomputed from package state whether enabled is true or
                    // false, so edit mode alone does not switch them off.
                    ActionPripravitKPredaniEnabled = LzePripravitKPredani;
                    ActionVypujcitBalikEnabled = LzeAkceSpisovny && ((TypFormy == TypFormyDokumentu.Elektronicky) || LzeVypujcitZeSpisovny);
                    ActionZtratitZeSpisovnyEnabled = LzeAkceSpisovny && this.LzeZtratitZeSpisovny;

                    // Cancelling the handover is computed only outside edit mode; in edit mode it
                    // keeps the enabled value set above.
                    if (!EditModeDetailu)
                    {
                        ActionZrusitPredaniEnabled = LzeZrusitPredani;
                    }
                }
            }
        }

        /// <summary>
        /// Vrací jestli lze provést ActionDetail.
        /// </summary>
        public bool ActionDetailEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionNovy.
        /// </summary>
        public bool ActionNovyEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionPredchoziBalik.
        /// </summary>
        public bool ActionPredchoziBalikEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionDalsiBalik.
        /// </summary>
        public bool ActionDalsiBalikEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionRefresh.
        /// </summary>
        public bool ActionRefreshEnabled
        {
            get;
            protected set;
        }        

        /// <summary>
        /// Vrací jestli lze provést ActionTiskObsahu.
        /// </summary>
        public bool ActionTiskObsahuEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Vrací jestli lze provést ActionTiskStitku.
        /// </summary>
        public bool ActionTiskStitkuEnabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Null marks "not fetched yet" for the AktualniSpisovna getter.
        /// </summary>
        private GString m_oAktualniSpisovna = GString.Null;
        private GString m_oZnackaZup = new GString((ushort)30,true);
        private GString m_oZkratkaSpisovnyAkt = new GString((ushort)5,true);
        private GString m_oNazevSpisovnyAkt = new GString((ushort)50,true);
        private GInt16 m_oRok = new GInt16();
        private GInt32 m_oPoradoveCisloVRoce = new GInt32();
        private GString m_oMistnostKod = new GString((ushort)8,true);
        private GString m_oSegmentKod = new GString((ushort)8,true);
        private GString m_oBudovaKod = new GString((ushort)8,true);
        private GString m_oPopisUlm = new GString((ushort)50,true);
        private GInt16 m_oKodTyu = new GInt16();
        private GInt16 m_oAktivitaUlm = new GInt16();
        private GString m_oNazevMistnosti = new GString((ushort)50,true);
        private GString m_oNazevBudovy = new GString((ushort)50,true);
        private GString m_oNazevSegmentuBudovy = new GString((ushort)50,true);
        private GString m_oStavSulTxt = new GString((ushort)50,true);
        private GString m_oPrizVypTxt = new GString((ushort)50,true);
        private GString m_oPrizSknTxt = new GString((ushort)50,true);        
        private GString m_oNazevFunAkt = new GString((ushort)100, true);
        private GString m_oNazevRefAkt = new GString((ushort)100, true);
        private GString m_oNazevSuAkt = new GString((ushort)256, true);
        private GInt16 m_oPrizTransLog = new GInt16(0);
        private GString m_oIxbTransLogu = GString.Null;
        private GString m_oIxsZupPodrizBaliku = GString.Null;
        /// <summary>
        /// Null marks "not computed yet" for JeVeSpisovne.
        /// </summary>
        private GBoolean m_JeVeSpisovne = GBoolean.Null;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public GDetailBaliku(GUserProcess userProcess)
            : base(userProcess)
        {
            // Created eagerly; every remote call of this class except the lazily created helpers
            // goes through it.
            m_oAppLogic = (IGDetailBaliku)UserProcess.CreateObject(typeof(IGDetailBaliku));
        }

        /// <summary>
        /// Nastavení defaultních hodnot pro atributy.
        /// </summary>
        new public void SetDefaults()
        {
            base.SetDefaults();
            m_oZkratkaSpisovnyAkt.IsNull = true;
            m_oZnackaZup.IsNull = true;
            m_oNazevSpisovnyAkt.IsNull = true;
            m_oRok.IsNull = true;
            m_oPoradoveCisloVRoce.IsNull = true;
            m_oMistnostKod.IsNull = true;
            m_oBudovaKod.IsNull = true;
            m_oSegmentKod.IsNull = true;
            m_oKodTyu.IsNull = true;
        }
        
        /// <summary>
        /// Provede kompletní načtení dat.
        /// </summary>
        /// <param name="ixsZup">Identifikátor <see cref="SlZupspi"/>.</param>
        public void ReadDetailBaliku(GString ixsZup)
        {
            // Reloads the package and every derived value. The action methods below end by calling
            // it, so the object reflects what the application logic just stored.
            if (ixsZup == null || ixsZup.IsNullOrEmpty)
            {
                throw new GArgumentNullException(23400013);
            }

            // These values are cleared before ReadDetail so that values from a previously loaded
            // package do not survive when a lookup below is skipped because its key is empty.
            // m_JeVeSpisovne must be Null so that JeVeSpisovne recomputes from the new state.
            m_JeVeSpisovne = GBoolean.Null;
            m_oZnackaZup = m_oNazevSpisovnyAkt = m_oZkratkaSpisovnyAkt = m_oIxbTransLogu = GString.Null;
            m_oMistnostKod = m_oSegmentKod = m_oBudovaKod = m_oPopisUlm = m_oNazevMistnosti = m_oNazevBudovy = m_oNazevSegmentuBudovy = GString.Null;
            m_oKodTyu = m_oAktivitaUlm = GInt16.Null;
            ReadDetail(ixsZup);

            // Needs StavSul, PrizVyp and PrizSkn from ReadDetail, so it cannot move above that
            // call.
            m_oAppLogic.StavyNaText(StavSul, PrizVyp, PrizSkn, ref m_oStavSulTxt, ref m_oPrizVypTxt, ref m_oPrizSknTxt);

            GString oAdresFun = null;
            if (!IxsFunAkt.IsNullOrEmpty)
            {
                // #541: Default 100 znaků pro vybrané sloupce. 
                GGinsfun oGinsfun = new GGinsfun(UserProcess);
                oGinsfun.NazvyReferentaFunkceUzluOrj(IxsFunAkt, ref m_oNazevRefAkt, ref m_oNazevFunAkt, ref oAdresFun, ref m_oNazevSuAkt);
            }

            // Evaluated against the freshly loaded StavSul and IxsSpiAkt, because the cached flag
            // was reset above.
            if (JeVeSpisovne)
            {
                NactiNazevZkratkuSpisovny(this.IxsSpiAkt, out m_oNazevSpisovnyAkt, out  m_oZkratkaSpisovnyAkt);
                m_oZnackaZup = NactiZnackuZup();
            }

            // For a Vyrizeno package where ExistujeCisloBaliku reports 1 for IxsSpiDo, the archive
            // name, abbreviation and mark are replaced with those of IxsSpiDo, overriding the
            // branch above. ExistujeCisloBaliku throws when IxsSpiDo is empty, so a Vyrizeno
            // package needs it filled to load.
            if (StavSul.Value == (Int16)TypStavu.Vyrizeno)
            {                
                //zjistit jestli není dodateční přezkoumání
                GInt16 exisujeVazba = ExistujeCisloBaliku(ixsZup, IxsSpiDo);
                
                //pokud je dodateční přezkoumání
                if (exisujeVazba == 1)
                {
                    NactiNazevZkratkuSpisovny(this.IxsSpiDo, out m_oNazevSpisovnyAkt, out m_oZkratkaSpisovnyAkt);
                    m_oZnackaZup = NactiZnackuZup(ixsZup, IxsSpiDo);
                }
            }
            
            // NactiInfoUlm fills the room, segment and building codes that the three name lookups
            // below depend on, so it must run first. Without IxsUlm the codes stay Null from the
            // reset and those lookups are skipped.
            if (!this.IxsUlm.IsNullOrEmpty)
            {
                GDetSpisulm oDetSpisulm = new GDetSpisulm(UserProcess);
                oDetSpisulm.NactiInfoUlm(IxsUlm, out m_oMistnostKod, out m_oSegmentKod, out m_oBudovaKod, out m_oPopisUlm, out m_oKodTyu, out m_oAktivitaUlm);
            }

            if (!this.MistnostKod.IsNullOrEmpty)
            {
                // The room name is resolved from the building and segment codes together with the
                // room code.
                GGinsmis oGinsmis = new GGinsmis(UserProcess);
                m_oNazevMistnosti = oGinsmis.NazevMistnosti(m_oMistnostKod, m_oBudovaKod, m_oSegmentKod);
            }

            if (!this.BudovaKod.IsNullOrEmpty)
            {
                GGinsbud oGinsbud = new GGinsbud(UserProcess);
                m_oNazevBudovy = oGinsbud.NazevBudovy(m_oBudovaKod);
            }

            if (!this.SegmentKod.IsNullOrEmpty)
            {
                GGinssbu oSegmentInfo = new GGinssbu(UserProcess);                
                m_oNazevSegmentuBudovy = oSegmentInfo.NazevSegmentuBudovy(m_oBudovaKod, m_oSegmentKod);
            }
            if (WflGlobalInst.IsGDUInstalace())
            {
                if (this.IxbTransLogu.IsNullOrEmpty)
                {
                    // Fills both the transaction log reference and, through the out parameter,
                    // m_oIxsZupPodrizBaliku. It is skipped when a reference is already present.
                    this.IxbTransLogu = new GDigitalniSpisovna(UserProcess).GetIxbTransLogu(ixsZup, out m_oIxsZupPodrizBaliku);
                }
                // For KodTyz 200 with a parent package, the parent's transaction log replaces the
                // one read above. The parent's own out value goes to a local and is dropped, so
                // m_oIxsZupPodrizBaliku keeps the value from the first call.
                if (this.KodTyz == 200 && !this.IxsZupNad.IsNullOrEmpty)
                {
                    GString NadrizenyBalik = GString.Null;
                    this.m_oIxbTransLogu = new GDigitalniSpisovna(UserProcess).GetIxbTransLogu(this.IxsZupNad, out NadrizenyBalik);
                }
            }
        }

        /// <summary>
        /// Kontroluje jestli je možné do balíku přidat další dokument.
        /// </summary>
        /// <param name="_data">Seznam položek určených pro vložení do balíku.</param>
        /// <param name="_spisovyZnakStruktura">Struktura spisového znaku.</param>
        /// <returns>True JeMozneVlozitDoJednohoBaliku.</returns>
        public bool JeMozneVlozitDoJednohoBaliku(List<DataRow> _data, out GSslProfilStruktura _spisovyZnakStruktura)
        {
            var items = new List<GSslProfilStruktura>();
            foreach (DataRow row in _data)
            {
                items.Add(IGSpiCommon.GetGSslProfilStrukturaDtoByRow(row));
            }
            // _data[0] needs at least one row. Whether that row's table has a rok_skartace column
            // sets the flag for every item.
            return JeMozneVlozitDoJednohoBaliku(items.ToArray(), out _spisovyZnakStruktura, _data[0].Table.Columns.Contains("rok_skartace"));
        }

        /// <summary>
        /// Kontroluje jestli je možné do balíku přidat další dokument.
        /// </summary>
        /// <param name="_data">Seznam položek určených pro vložení do balíku.</param>
        /// <param name="_spisovyZnakStruktura">Struktura spisového znaku.</param>
        /// <param name="IfRokSkartace">Zajišťuje jestli je v datech předán sloupec rok skartace.</param>
        /// <returns>True JeMozneVlozitDoJednohoBaliku.</returns>
        public bool JeMozneVlozitDoJednohoBaliku(GSslProfilStruktura[] _data, out GSslProfilStruktura _spisovyZnakStruktura, bool IfRokSkartace = true)
        {
            return m_oAppLogic.JeMozneVlozitDoJednohoBaliku(_data, out _spisovyZnakStruktura, IfRokSkartace);
        }

        /// <summary>
        /// Je balík ve stavu Vyrizeno a storned v přípravě?
        /// </summary>
        /// <returns>True pro vyrizeno a storned.</returns>
        public bool JeStornovanyVPriprave()
        {
            if (!Initialized){
                throw new GException(23100002, 23400001);
            }

            return m_oAppLogic.JeStornovanyVPriprave(IxsZup);
        }

        /// <summary>
        /// Zjišťuje jestli je možné smazat balík.
        /// </summary>
        /// <returns></returns>
        public bool JeMozneMazatPoSkartRizeni()
        {
            if (!Initialized)
            {
                throw new GException(23100435, 23400001);
            }

            return IGSpiCommon.JeMozneMazatPoSkartRizeni(StavSul);
        }

        /// <summary>
        /// Je balík storned v přípravě?
        /// </summary>
        /// <returns>True pro storned.</returns>
        /// <param name="ixsZup">Identifikátor <see cref="SlZupspi"/></param>
        public bool JeStornovanyVPriprave(GString ixsZup)
        {
            if (ixsZup == null || ixsZup.IsNullOrEmpty)
            {
                throw new GArgumentNullException(23100003);
            }

            return m_oAppLogic.JeStornovanyVPriprave(ixsZup);
        }

        /// <summary>
        /// Zjišťuje jestli je v přiřazovacím pokynu uvedeno max 1 číslo balíku.
        /// </summary>
        /// <param name="ixsZup">Identifikátor <see cref="SlZupspi"/></param>
        /// <param name="ixsSpi">Identifikátor <see cref="SlSpisovna"/></param>
        public GInt16 ExistujeCisloBaliku(GString ixsZup, GString ixsSpi)
        {
            // Both identifiers are required; an empty one throws before any call.
            if (ixsZup == null || ixsZup.IsNullOrEmpty || ixsSpi == null || ixsSpi.IsNullOrEmpty)
            {
                throw new GArgumentNullException(23100059);
            }

            return m_oAppLogic.ExistujeCisloBaliku(ixsZup, ixsSpi);                
        }

        /// <summary>
        /// Vrací poznačku z přiřazovacího pokynu.
        /// </summary>
        public GString NactiZnackuZup()
        {
            if (!Initialized)
            {
                throw new GException(23100071, 23400001);
            }

            return m_oAppLogic.NactiZnackuZup(IxsZup, IxsSpiAkt);
        }

        /// <summary>
        /// Načtení poznamky značky z přiřazovacího pokynu. 
        /// </summary>
        /// <param name="ixsZup">Identifikátor záznamu z SL_ZUPSPI</param>
        /// <param name="ixsSpi">Identifikátor spisovny z SL_SPISOVNA</param>
        /// <returns>Vrací text značky z přiřazovacího pokynu.</returns>
        public GString NactiZnackuZup(GString ixsZup, GString ixsSpi)
        {
            if (!Initialized)
            {
                throw new GException(23100072, 23400001);
            }

            return m_oAppLogic.NactiZnackuZup(ixsZup, ixsSpi);
        }

        /// <summary>
        /// Načtení názvu a zkratky spisovny.
        /// </summary>
        /// <param name="ixsSpi">Identifikátor spisovny.</param>
        /// <param name="nazevSpi">Název spisovny.</param>
        /// <param name="zkratkaSpi">Zkratka spisovny.</param>
        public void NactiNazevZkratkuSpisovny(GString ixsSpi, out GString nazevSpi, out GString zkratkaSpi)
        {
            if (ixsSpi == null || ixsSpi.IsNullOrEmpty)
            {
                throw new GArgumentNullException(23400005);
            }

            m_oAppLogic.NactiNazevZkratkuSpisovny(ixsSpi, out nazevSpi, out zkratkaSpi);           
        }

        /// <summary>
        /// Na základě skartačního režimu nastaví rok skartace a rok přesunu do SPRA.
        /// </summary>
        /// <param name="rokSkartace">Vrací <see cref="GInt16"/> pro rok skartace.</param>
        /// <param name="rokPrevoduDoSpra">Vrací <see cref="GInt16"/> pro přesun do SPRA.</param>
        /// <returns>Zda se přídává další letka.</returns>
        public bool RokSkartaceASpraBaliku(ref GInt16 rokSkartace, ref GInt16 rokPrevoduDoSpra)
        {
            if (!Initialized)
            {
                throw new GException(23400002, 23400001);
            }

            // Uses DatVzniku, SkarLhuta and SkarLhutaSpra from the last load, so reload first if
            // those were changed. Both ref arguments are passed in and may be changed.
            return m_oAppLogic.RokSkartaceASpraBaliku(IxsZup, DatVzniku, SkarLhuta, SkarLhutaSpra, ref rokSkartace, ref rokPrevoduDoSpra);
        }

        /// <summary>
        /// Vrací počet dokumentů vložených v balíku daného typu.
        /// </summary>
        /// <param name="_ixsZup">IxsZup <see cref="SlZupspi"/></param>
        /// <param name="_typObsahuBaliku">Typ <see cref="TypObsahuBaliku"/></param>
        /// <returns>Počet dokumentů vložených v balíku daného typu.</returns>
        public int PocetDokSpisVBaliku(GString _ixsZup, TypObsahuBaliku _typObsahuBaliku)
        {
            return m_oAppLogic.PocetDokSpisVBaliku(_ixsZup, _typObsahuBaliku);
        }

        /// <summary>
        /// Zjišťuje jestli na SL_NECIS je povolen nejvyšší počet dokumentů vložených v balíku.
        /// </summary>
        /// <param name="_ixsZup">Identifikátor <see cref="SlZupspi"/></param>
        /// <returns>Vrací True pokud je povolen nejvyšší počet dokumentů vložených v balíku jinak False.</returns>
        public bool JePovolenyPocetDokSpisVBaliku(GString _ixsZup)
        {
            return m_oAppLogic.JePovolenyPocetDokSpisVBaliku(_ixsZup);
        }

        /// <summary>
        /// Provádí finální kontroluění vkládaných dokumentů do balíku tj.
        /// kontroluje jestli není dokument vkládán do stejného balíku.
        /// </summary>
        /// <param name="_ixsZup">Identifikátor <see cref="SlZupspi"/></param>
        /// <param name="ixsVkladanych">Seznam dokumentů</param>
        public void KontrolaPoctuEntitVBaliku(GString _ixsZup, GString[] ixsVkladanych)
        {
            m_oAppLogic.KontrolaPoctuEntitVBaliku(_ixsZup, ixsVkladanych);
        }

        /// <summary>
        /// Zjišťuje jestli na SL_NECIS je povolen nejvyšší počet dokumentů vložených v balíku.
        /// </summary>
        /// <returns>Vrací True pokud je povolen nejvyšší počet dokumentů vložených v balíku jinak False.</returns>
        public bool JePovolenyPocetDokSpisVBaliku()
        {
            return m_oAppLogic.JePovolenyPocetDokSpisVBaliku(IxsZup);
        }

        /// <summary>
        /// Zjišťuje aktuální počet dokumentů v balíku, spojuje je s pořadovým číslem a ukládá je do příslušného atributu
        /// </summary>
        /// <param name="_ixsZup">Identifikátor <see cref="SlZupspi"/></param>
        /// <param name="_list">Seznam s identifikátory</param>
        public void UlozPoradiObsahuBaliku(GString _ixsZup, List<GString> _list)
        {
            m_oAppLogic.UlozPoradiObsahuBaliku(_ixsZup, _list);
        }



        /// <summary>
        /// Vrací obsah typového spisu.
        /// </summary>
        /// <param name="_ixp"><see cref="Wflspid"/></param>
        /// <returns>Seznam položek obsahu typového spisu.</returns>
        public IList<GObsahBalikuDto> ObsahTypovehoSpisu(GString _ixp)
        {
            if(_ixp == null || _ixp.IsNullOrEmpty){
                throw new GArgumentNullException(23100492);
            }

            // A single equality filter on ixp; only the data list of the response is returned.
            GServiceListRequest<GDokSpisFilter> request = new GServiceListRequest<GDokSpisFilter>(new GFilter<GDokSpisFilter>(
                GDokSpisFilter.ixp, OperatorEnum.Equal, _ixp)
            );

            return BalikAppLogicInst.ObsahTypovehoSpisu(request).Data;
        }

        /// <summary>
        /// Založení nového balíku.
        /// </summary>
        /// <param name="ixsZup">Přepisem určený identifikátor <see cref="SlZupspi"/>.</param>
        /// <param name="ixsSpi">IXS spisovny.</param>
        /// <param name="ixsFun">IXS funkce.</param>
        /// <param name="nazev">Jméno.</param>
        /// <param name="popis">Popis.</param>
        /// <param name="poznamka">Poznámka.</param>
        /// <param name="umisteni">Umístěnî.</param>
        /// <param name="police">Police.</param>
        /// <param name="paprsek">Papírsek.</param>
        /// <param name="bmPos">Bezmetrage.</param>
        /// <param name="bm">Balený metr.</param>
        /// <param name="kubatura">Kubatura.</param>
        /// <param name="vaha">Váha.</param>
        /// <param name="ixsUlm">IXS uložného místa.</param>
        /// <param name="spisPl">Plnění.</param>
        /// <param name="spisZnak">Spisový znak.</param>
        /// <param name="rokSkartace">Rok skartace.</param>
        /// <param name="rokPredaniSpra">Rok předání do spravny.</param>
        /// <param name="prizRokSkPre">Příznak roku skartace a předání do spravny.</param>
        /// <param name="typBal">Typ balíku.</param>
        /// <param name="pocetPis">Počet písemností.</param>
        /// <param name="pocetJed">Počet jednotek.</param>
        /// <param name="pocetListu">Počet listů.</param>
        /// <param name="datvzniku">Datum vzniku.</param>
        /// <param name="rokOd">Rok od.</param>
        /// <param name="rokDo">Rok do.</param>
        /// <param name="prizRokPrep">Příznak roku převzetí.</param>
        /// <param name="pocKrabic">Počet krabic.</param>
        /// <param name="ixsSuOd">IXS subjektu.</param>
        /// <param name="ixsFunOd">IXS funkce.</param>
        /// <param name="pocPisFyz">Počet písemností fyzická.</param>
        /// <param name="pocJedFyz">Počet jednotek fyzická.</param>
        /// <param name="prizPocPrep">Příznak počty převzetí.</param>
        /// <param name="prizSkZnPrep">Příznak skartačního znaku z přiřazovacího pokynu.</param>
        /// <param name="skZnak">Skartační znak.</param>
        /// <param name="skLhuta">Skartační lhuta.</param>
        /// <param name="skLhutaSprArchiv">Skartační lhuta ve správním archivu.</param>
        /// <param name="rezim">Režim práce stránky</param>
        /// <returns>Identifikátor přepisu balíku.</returns>
        public GString ZalozeniNovehoBaliku(GString ixsZup, GString ixsSpi, GString ixsFun, GString nazev, GString popis, GString poznamka, GString umisteni, GString police, GString paprsek,
           GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GString ixsUlm, GString spisPl, GString spisZnak, GInt16 rokSkartace, GInt16 rokPredaniSpra, GInt16 prizRokSkPre,
           GInt16 typBal, GInt32 pocetPis, GInt32 pocetJed, GInt32 pocetListu, GDateTime datvzniku, GInt16 rokOd, GInt16 rokDo, GInt16 prizRokPrep, GInt32 pocKrabic, GString ixsSuOd, GString ixsFunOd,
           GInt32 pocPisFyz, GInt32 pocJedFyz, GInt16 prizPocPrep, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv, GInt16 rezim)
        {
            // Filing plan, file mark and function are required before the application logic is
            // called; each failure is a non-fatal error carrying a resource text.
            string sMsgSl = GResources.GetResourceText(ThisAssembly, 23120115);
            if (spisPl == null || spisPl.IsNullOrEmpty) {
                throw new GNonFatalException(sMsgSl);
            }

            string sMsgSznak = GResources.GetResourceText(ThisAssembly, 23120116);
            if (spisZnak == null || spisZnak.IsNullOrEmpty) {
                throw new GNonFatalException(sMsgSznak);
            }

            string sMsgZF = GResources.GetResourceText(ThisAssembly, 23120150);
            if (ixsFun.IsNullOrEmpty) {
                throw new GNonFatalException(sMsgZF);
            }
            
            // The identifier returned by the application logic replaces the one passed in. The
            // reload binds this object to the new package, and that identifier is returned.
            ixsZup = m_oAppLogic.ZalozeniNovehoBaliku(ixsZup, ixsSpi, ixsFun, nazev, popis, poznamka, umisteni, police, paprsek,
           bmPos, bm, kubatura, vaha, ixsUlm, spisPl, spisZnak, rokSkartace, rokPredaniSpra, prizRokSkPre, typBal, pocetPis, pocetJed, pocetListu, datvzniku, rokOd, rokDo, prizRokPrep, pocKrabic, ixsSuOd, ixsFunOd,
           pocPisFyz, pocJedFyz, prizPocPrep, prizSkZnPrep, skZnak, skLhuta, skLhutaSprArchiv, rezim);

            ReadDetailBaliku(ixsZup);

            return ixsZup;
        }

        /// <summary>
        /// Zapsání editovaných atributů balíku do databáze.
        /// </summary>
        /// <param name="ixsSpi">IXS spisovny.</param>
        /// <param name="ixsFun">IXS funkce.</param>
        /// <param name="nazev">Jméno.</param>
        /// <param name="popis">Popis.</param>
        /// <param name="poznamka">Poznámka.</param>
        /// <param name="umisteni">Umístěnî.</param>
        /// <param name="police">Police.</param>
        /// <param name="paprsek">Papírsek.</param>
        /// <param name="bmPos">Bezmetrage.</param>
        /// <param name="bm">Balený metr.</param>
        /// <param name="kubatura">Kubatura.</param>
        /// <param name="vaha">Váha.</param>
        /// <param name="ixsUlm">IXS uložného místa.</param>
        /// <param name="spisPl">Plnění.</param>
        /// <param name="spisZnak">Spisový znak.</param>
        /// <param name="rokSkartace">Rok skartace.</param>
        /// <param name="rokPredaniSpra">Rok předání do spravny.</param>
        /// <param name="prizRokSkPre">Příznak roku skartace a předání do spravny.</param>
        /// <param name="typBal">Typ balíku.</param>
        /// <param name="rokOd">Rok od.</param>
        /// <param name="rokDo">Rok do.</param>
        /// <param name="prizRokPrep">Příznak roku převzetí.</param>
        /// <param name="pocKrabic">Počet krabic.</param>
        /// <param name="ixsSuOd">IXS subjektu.</param>
        /// <param name="ixsFunOd">IXS funkce.</param>
        /// <param name="prizPocPrep">Příznak počty převzetí.</param>
        /// <param name="prizSkZnPrep">Příznak skartačního znaku z přiřazovacího pokynu.</param>
        /// <param name="skZnak">Skartační znak.</param>
        /// <param name="skLhuta">Skartační lhuta.</param>
        /// <param name="skLhutaSprArchiv">Skartační lhuta ve správním archivu.</param>
        /// <param name="zmena">Změna parametru zvyšuj pocty (0) nebo přepiš pocty (1).</param>
        /// <param name="rezim">Režim práce stránky</param>
        /// <param name="prizEditVnor">Příznak editace spis zn a šarže od is vnor</param>
        public void OpravaBaliku(GString ixsSpi, GString ixsFun, GString nazev, GString popis, GString poznamka, GString umisteni, GString police, GString paprsek,
                                GDecimal bmPos, GDecimal bm, GDecimal kubatura, GDecimal vaha, GString ixsUlm, GString spisPl, GString spisZnak, GInt16 rokSkartace, GInt16 rokPredaniSpra, GInt16 prizRokSkPre,
                                GInt16 typBal, GInt16 rokOd, GInt16 rokDo, GInt16 prizRokPrep, GInt32 pocKrabic, GString ixsSuOd, GString ixsFunOd, GInt16 prizPocPrep, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv,
                                GInt16 zmena, GInt16 rezim, GInt16 prizEditVnor)
        {
            // Works on the loaded package's IxsZup rather than on a parameter, so a package must
            // be loaded first.
            if (!Initialized)
            {
                throw new GException(23100053, 23400001);
            }

            string sMsgSl = GResources.GetResourceText(ThisAssembly, 23120115);
            if (spisPl == null || spisPl.IsNullOrEmpty) {
                throw new GNonFatalException(sMsgSl);
            }

            string sMsgSznak = GResources.GetResourceText(ThisAssembly, 23120116);
            if (spisZnak == null || spisZnak.IsNullOrEmpty) {
                throw new GNonFatalException(sMsgSznak);
            }

            string sMsgZF = GResources.GetResourceText(ThisAssembly, 23120150);
            if (ixsFun.IsNullOrEmpty) {
                throw new GNonFatalException(sMsgZF);
            }

            // DatZmena from the last load is sent with the change, and the reload afterwards
            // refreshes the loaded values for later calls.
            m_oAppLogic.OpravaBaliku(IxsZup, ixsSpi, ixsFun, nazev, popis, poznamka, umisteni, police, paprsek,
                                    bmPos, bm, kubatura, vaha, ixsUlm, spisPl, spisZnak, rokSkartace, rokPredaniSpra, prizRokSkPre,
                                    typBal, rokOd, rokDo, prizRokPrep, pocKrabic, DatZmena, ixsSuOd, ixsFunOd,
                                    prizPocPrep, prizSkZnPrep, skZnak, skLhuta, skLhutaSprArchiv, zmena, rezim, prizEditVnor);

            ReadDetailBaliku(IxsZup);
        }        

        /// <summary>
        /// Storno balíku ve stavu Vyrizeno.
        /// </summary>
        /// <param name="ixsSpi">IXS spisovny.</param>
        public void StornovaniBaliku(GString ixsSpi)
        {
            if (!Initialized)
            {
                throw new GException(23400019, 23400001);
            }

            // Razítko spisovna a operátor
            m_oAppLogic.StornovaniBaliku(IxsZup, ixsSpi, DatZmena, GSpiClientCommon.ParamKonVolUlm);
            ReadDetailBaliku(IxsZup);
        }

        /// <summary>
        ///  Změna vlastníka z balíku.
        /// </summary>
        /// <param name="_ixsSpi">Identifikátor <see cref="SlSpisovna"/>.</param>
        /// <param name="_ixsFun">Identifikátor <see cref="SlFunkce"/>.</param>
        public void ZmenaVlastnikaBaliku(GString _ixsSpi, GString _ixsFun)
        {
            if (!Initialized)
            {
                throw new GException(23400018, 23400001);
            }

            m_oAppLogic.ZmenaVlastnikaBaliku(IxsZup, _ixsSpi, _ixsFun, DatZmena);
            ReadDetailBaliku(IxsZup);
        }

        /// <summary>
        ///  Změna vlastníka z balíku.
        /// </summary>
        /// <param name="_ixsFun">Identifikátor <see cref="SlFunkce"/>.</param>
        public void ZmenaVlastnikaBaliku(GString _ixsZup, GString _ixsSpi, GString _ixsFun, GDateTime _datZmena)
        {
            // No load check and no reload; works on any package identifier given.
            m_oAppLogic.ZmenaVlastnikaBaliku(_ixsZup, _ixsSpi, _ixsFun, _datZmena);
        }

        /// <summary>
        /// Vloží písemnost do dočasného balíku.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        /// <param name="ixsSpi">Identifikátor <see cref="SlSpisovna"/>.</param>
        public void VlozeniPisemnostiDoBaliku(GString ixp, GString ixsSpi)
        {
            if (!Initialized)
            {
                throw new GException(23400017, 23400001);
            }

            string msg = GResources.GetResourceText(ThisAssembly, 23120141);
            if (IxsZup.IsNullOrEmpty) {
                throw new GNonFatalException(msg);
            }

            // The current archive is substituted only when the package is in an archive and that
            // archive is known; otherwise an empty ixsSpi is passed on as it is.
            if (ixsSpi.IsNullOrEmpty && JeVeSpisovne && !(AktualniSpisovna.IsNullOrEmpty))
            {
                ixsSpi = AktualniSpisovna;
            }

            // #6343, zda balík je možné naplnit
            if (!JePovolenyPocetDokSpisVBaliku(IxsZup))
            {
                // The capacity check runs before the insert, so a full package fails with 23120175
                // without any insert call.
                msg = GResources.GetResourceText(ThisAssembly, 23120175);
                throw new GNonFatalException(msg);
            }

            // Operátor
            Log.Debug("VlozeniPisemnostiDoBaliku 23100504/1 IxsZup: " + IxsZup + ", ixp: " + ixp);
            m_oAppLogic.VlozeniPisemnostiDoBaliku(IxsZup, ixp, ixsSpi, true);
            Log.Debug("VlozeniPisemnostiDoBaliku 23100504/2 IxsZup: " + IxsZup + ", ixp: " + ixp);
            ReadDetailBaliku(IxsZup);
        }

        /// <summary>
        /// Vloží písemnost do dočasného balíku.
        /// </summary>
        /// <param name="neevidDokSpisRow">Objekt pro neevidovany.</param>
        public void VlozeniNeevidPisemnostiDoBaliku(GNeevidDokSpisDto neevidDokSpisRow)
        {
            if (!Initialized)
            {
                throw new GException(23100047, 23400001);
            }

            string msg = GResources.GetResourceText(ThisAssembly, 23120141);
            if (IxsZup.IsNullOrEmpty) {
                throw new GNonFatalException(msg);
            }

            // #6343, zda balík je možné naplnit
            if (!JePovolenyPocetDokSpisVBaliku(IxsZup))
            {
                msg = GResources.GetResourceText(ThisAssembly, 23120175);
                throw new GNonFatalException(msg);
            }

            // Writes into the caller's DTO, so the object passed in now carries this package's
            // identifier.
            neevidDokSpisRow.ixs_zup = this.IxsZup;

            GDetailNeevidDokSpis oDetNeevidDokSpis = new GDetailNeevidDokSpis(UserProcess);

            // Operátor
            oDetNeevidDokSpis.Novy(neevidDokSpisRow);
            
            ReadDetailBaliku(IxsZup);
        }


        /// <summary>
        /// Vyjme písemnost z balíku a reloadne data o balíku a jeho obsah.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        /// <param name="ixsSpi">Identifikátor <see cref="SlSpisovna"/>.</param>
        public void VyjmutiPisemnostiZBaliku(GString ixp, GString ixsSpi)
        {
            if (!Initialized)
            {
                throw new GException(23400014, 23400001);
            }

            // A GDU installation refuses removal with 23120162 before anything is changed.
            if (WflGlobalInst.IsGDUInstalace())
            {
                string msg = GResources.GetResourceText(ThisAssembly, 23120162);
                throw new GNonFatalException(msg);
            }

            // Unlike insertion, an empty ixsSpi always takes AktualniSpisovna, even when that is
            // empty too.
            if (ixsSpi.IsNullOrEmpty) {
                ixsSpi = this.AktualniSpisovna;
            }

            AkceSDokSpisInst.VyjmutiPisemnostiZBaliku(IGWflCommon.GetGAkceEntityVBalikuReguestDto(IxsZup, ixp, ixsSpi));

            ReadDetailBaliku(IxsZup);
        }

        /// <summary>
        /// Vyjme písemnost z balíku a reloadne data o balíku.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        public void VyjmutiPisemnostiZBaliku(GString ixp)
        {
            // Passing Null makes the other overload fall back to the current archive.
            VyjmutiPisemnostiZBaliku(ixp, GString.Null);
        }

        /// <summary>
        /// Změní skartační znak balíku.
        /// </summary>
        /// <param name="ixsZup">Přepisem určený identifikátor <see cref="SlZupspi"/>.</param>
        /// <param name="ixsSpi">IXS spisovny.</param>
        /// <param name="spisPl">Plnění.</param>
        /// <param name="spisZnak">Spisový znak.</param>
        /// <param name="rokSkartace">Rok skartace.</param>
        /// <param name="prizSkZnPrep">Příznak skartačního znaku z přiřazovacího pokynu.</param>
        /// <param name="skZnak">Skartační znak.</param>
        /// <param name="skLhuta">Skartační lhuta.</param>
        /// <param name="skLhutaSprArchiv">Skartační lhuta ve správním archivu.</param>
        /// <param name="prizEditVnor">Příznak editovatelnosti příznaku vnořené plnění.</param>
        public void ZmenaSpisovehoZnakuBaliku(GString ixsZup, GString ixsSpi, GString spisPl, GString spisZnak,
            GInt16 rokSkartace, GInt16 prizSkZnPrep, GString skZnak, GInt16 skLhuta, GInt16 skLhutaSprArchiv, GInt16 prizEditVnor)
        {
            if (!Initialized)
            {
                throw new GException(23400016, 23400001);
            }

            m_oAppLogic.ZmenaSpisovehoZnakuBaliku(ixsZup, ixsSpi, spisPl, spisZnak, 
                rokSkartace, prizSkZnPrep, skZnak, skLhuta, skLhutaSprArchiv, prizEditVnor, DatZmena);

            ReadDetailBaliku(IxsZup);
        }


        /// <summary>
        /// Změní uložné místo balíku.
        /// </summary>
        /// <param name="ixsSpi">Iding <see cref="SlSpisovna"/>.</param>
        /// <param name="ixsUlm">identifikátor <see cref="SlSpisulm">ul.</see>.</param>
        /// <param name="umisteni">Umístěnî.</param>
        /// <param name="police">Police.</param>
        /// <param name="paprsek">Papírsek.</param>
        /// <param name="bmp">Bezmetrage.</param>
        /// <param name="bm">Balený metr.</param>
        /// <param name="kubatura">Kubatura.</param>
        /// <param name="vaha">Váha.</param>
        public void ZmenaUloznehoMistaBaliku(GString ixsSpi, GString ixsUlm, GString umisteni, GString police, GString paprsek,
             GDecimal bmp, GDecimal bm, GDecimal kubatura, GDecimal vaha)
        {
            if (!Initialized)
            {
                throw new GException(23400015, 23400001);
            }

            m_oAppLogic.ZmenaUloznehoMistaBaliku(IxsZup, ixsSpi, ixsUlm, umisteni, police, paprsek, bmp, bm, kubatura, vaha, DatZmena, GSpiClientCommon.ParamKonVolUlm);
            ReadDetailBaliku(IxsZup);
        }


        /// <summary>
        /// Vypůjčení aktuálního balíku.
        /// </summary>
        /// <param name="vypujceniRow">Datová struktura pro výpůjčku.</param>
        /// <returns>Vrací jednoznačný identifikátor doprovodného přepisu požadavku pro aplikační logiku.</returns>
        public GString VypujcitBalik(GVypujceniDto vypujceniRow)
        {
            if (!Initialized)
            {
                throw new GException(23100030, 23400001);
            }
            
            // Writes into the caller's DTO, so the object passed in now points to this package.
            vypujceniRow.ixs_obj = IxsZup;
            GString oIxsVyl = AkceVeSpisovneInst.VypujcitZeSpisovny(TypRezimuPraceSeznamu.SpisovnaBalik, vypujceniRow, true, TypFormyDokumentu.Null);
            ReadDetailBaliku(IxsZup);
            return oIxsVyl;   
        }

        /// <summary>
        /// Ztracím spisovnu.
        /// </summary>
        public void ZtratitZeSpisovny()
        {
            if (!Initialized)
            {
                throw new GException(23100031, 23400001);
            }
            
            // The package variant passes 1 here, while the document variant
            // ZtratitDokSpisZeSpisovny passes 0; keep the two consistent.
            AkceVeSpisovneInst.ZtratitZeSpisovny(IxsZup, new GInt16(1), DatZmena);
            ReadDetailBaliku(IxsZup);
        }
        
        /// <summary>
        /// Nelezím spisovnu.
        /// </summary>
        public void NaleztZtracenyVeSpisovne()
        {
            if (!Initialized)
            {
                throw new GException(23100024, 23400001);
            }
            
            // As with losing, the package variant passes 1 and the document variant passes 0.
            AkceVeSpisovneInst.VratitZtracenyZeSpisovny(IxsZup, new GInt16(1), DatZmena);
            ReadDetailBaliku(IxsZup);
        }

        /// <summary>
        /// Ztracím vypůjčku.
        /// </summary>
        public void ZtratitZVypujcky()
        {
            VratitZtratitZVypujcku(false);
        }

        /// <summary>
        /// Vratím vypůjčku.
        /// </summary>
        public void VratitZVypujcku()
        {
            VratitZtratitZVypujcku(true);
        }

        /// <summary>
        /// Vratím nebo ztratím vypůjčku.
        /// </summary>
        /// <param name="vratit"></param>
        private void VratitZtratitZVypujcku(bool vratit)
        {
            if (!Initialized)
            {
                throw new GException(23100013, 23400001);
            }

            // A PrizVyp of 0 is rejected before the loan lookup, so that case reports 23120028
            // rather than the no-loan error from GetVypujcniListek.
            if (PrizVyp.Value == 0)
            {
                string msg = GResources.GetResourceText(ThisAssembly, 23120028);
                throw new GNonFatalException(msg);
            }

            GVypujckyDto row = GetVypujcniListekBaliku();
            AkceVeSpisovneInst.AkceSVypujckou(row.ixs_vyl, vratit ? TypAkceSVypujckami.Vratit : TypAkceSVypujckami.Ztratit, GString.Null);
        }

        /// <summary>
        /// Tato metoda změní skartační znak balíku.
        /// </summary>
        public void ZmenitSkartacniZnak(TypSkartacnihoRizeni typNovehoZnaku)
        {
            // Definice typu
            GString skarZnak = IGSpiCommon.GetPriznakTypSkartacnihoRizeni(typNovehoZnaku);

            if (!Initialized)
            {
                throw new GException(23100028, 23400001);
            }

            AkceVeSpisovneInst.ZmenitSkartacniZnak(IxsZup, skarZnak, DatZmena);
        }

        /// <summary>
        /// Vytvoří akci pro vypůjčku dokumentu.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        /// <param name="vypujceniRow">Datová struktura pro výpůjčku.</param>
        /// <param name="_typFormy">Důvod vypůjček.</param>
        /// <returns>Vrací jednoznačný identifikátor doprovodného přepisu požadavku pro aplikační logiku.</returns>
        public GString VypujcitDokSpis(GString ixp, GVypujceniDto vypujceniRow, TypFormyDokumentu _typFormy)
        {
            // Základní logika pro dané stupně úředníků.
            if (_typFormy == TypFormyDokumentu.Null)
            {                
                // A Null form is resolved from the document itself. This method needs no loaded
                // package.
                _typFormy = GWflClientCommon.GetTypFormyDokSpis(ixp);
            }          
            return AkceVeSpisovneInst.VypujcitZeSpisovny(TypRezimuPraceSeznamu.SpisovnaDokspis, ixp, vypujceniRow, _typFormy);
        }

        /// <summary>
        /// Vratí výpůjčku dokumentu.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        public void VratitVypujckuDokSpis(GString ixp)
        {
            VratitZtratitVypujckuDokSpis(ixp, true);
        }

        /// <summary>
        /// Ztratí výpůjčku dokumentu.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        public void ZtratitVypujckuDokSpis(GString ixp)
        {
            VratitZtratitVypujckuDokSpis(ixp, false);
        }

        /// <summary>
        /// Vrací nebo ztrácí výpůjčku dokumentu.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        /// <param name="vratit">Příznak vrácení, jsi false je to ztrátou</param>
        private void VratitZtratitVypujckuDokSpis(GString ixp, bool vratit)
        {
            GVypujckyDto row = GetVypujcniListek(ixp);

            AkceVeSpisovneInst.AkceSVypujckou(row.ixs_vyl, vratit ? TypAkceSVypujckami.Vratit : TypAkceSVypujckami.Ztratit, GString.Null);
        }

        /// <summary>
        /// Ztratí dokument ze spisovny.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        /// <param name="_datZmena">Datum změny.</param>
        public void ZtratitDokSpisZeSpisovny(GString ixp, GDateTime _datZmena)
        {
            AkceVeSpisovneInst.ZtratitZeSpisovny(ixp, new GInt16(0), _datZmena);
        }

        /// <summary>
        /// Vrací ztracený dokument ze spisovny.
        /// </summary>
        /// <param name="ixp">Identifikátor <see cref="Wflspid"/>.</param>
        /// <param name="_datZmena">Datum změny.</param>
        public void VratitZtracenyDokSpisZeSpisovny(GString ixp, GDateTime _datZmena)
        {
            AkceVeSpisovneInst.VratitZtracenyZeSpisovny(ixp, new GInt16(0), _datZmena);
        }

        /// <summary>
        /// Vrací seznam výpuček pro balík.
        /// </summary>
        /// <returns>Objekt pro výpůjčku.</returns>
        public GVypujckyDto GetVypujcniListekBaliku()
        {
            if (!Initialized)
            {
                throw new GException(23100015, 23400001);
            }

            return GetVypujcniListek(IxsZup);
        }

        /// <summary>
        /// Vrací výpůjčku pro jednotku. Ověřuje, aby výpůjček byla jednoznačně jedna.
        /// </summary>
        /// <param name="ixs">Identifikátor <see cref="SlZupspi"/> nebo <see cref="Wflspid"/>.</param>
        /// <returns>Objekt pro výpůjčku.</returns>
        public GVypujckyDto GetVypujcniListek(GString ixs)
        {
            // Only loans whose prizvratit is not 0 are considered, and exactly one must match.
            // With none, message 23120029 is raised; with two or more, 23120154 and 23120155 are
            // raised on separate lines. ixs may be a package or a document identifier.
            var filter = new List<GFilter<FilSpisvyl>>();
            filter.Add(FilSpisvyl.ixs_obj, OperatorEnum.Equal, ixs);
            filter.Add(FilSpisvyl.prizvratit, OperatorEnum.NotEqual, new GInt16(0));
            var oRequest = new GServiceListRequest<FilSpisvyl>(filter.ToArray());
            IList<GVypujckyDto> rows = VypujckyListService.List(oRequest).Data;

            if (rows.Count == 0)
            {
                string msg = GResources.GetResourceText(ThisAssembly, 23120029);
                throw new GNonFatalException(msg);
            }
            
            if (rows.Count > 1)
            {
                string msg1 = GResources.GetResourceText(ThisAssembly, 23120154);
                string msg2 = GResources.GetResourceText(ThisAssembly, 23120155);
                throw new GNonFatalException(msg1 + Environment.NewLine + msg2);
            }

            return rows[0];
        }

        /// <summary>
        /// Vygenerování nového ixszup.
        /// </summary>
        public GString GenerateIxsZup()
        {
            return m_oAppLogic.GenerateIxsZup();
        }

        /// <summary>
        /// Hromadné vložení do balíků.
        /// </summary>
        /// <param name="_ixpDatZmenaArr">Pole s písemnostmi s datuem změny.</param>
        /// <param name="_ixsZup">Identifikátor <see cref="SlZupspi"/>.</param>
        /// <param name="_ixsSpi">Identifikátor <see cref="SlSpisovna"/>.</param>
        /// <returns>Výsledek operace <see cref="IGGroupResult"/>.</returns>
        public IGGroupResult HromadneVlozeniPisemnostiDoBaliku(GIxpDatZmena[] _ixpDatZmenaArr, GString _ixsZup, GString _ixsSpi)
        {
            // Only the Ixp of each item is passed on; its DatZmena is not used, and paired
            // insertion is off.
            List<GString> _ixpList = new List<GString>();
            foreach (GIxpDatZmena item in _ixpDatZmenaArr)
            {
                _ixpList.Add(item.Ixp);
            }

            return HromadneVlozeniPisemnostiDoBaliku(_ixpList.ToArray(), _ixsZup, false, _ixsSpi);
        }

        /// <summary>
        /// Hromadné vložení do balíků.
        /// </summary>
        /// <param name="ixpDatZmenaArr">Pole s písemnostmi s datuem změny.</param>
        /// <param name="ixsZup">Identifikátor <see cref="SlZupspi"/>.</param>
        /// <param name="iParove">Parové.</param>
        /// <param name="ixsSpi">Identifikátor <see cref="SlSpisovna"/>.</param>
        /// <returns>Výsledek operace <see cref="IGGroupResult"/>.</returns>
        public IGGroupResult HromadneVlozeniPisemnostiDoBaliku(GIxpDatZmena[] ixpDatZmenaArr, GString ixsZup, bool iParove, GString ixsSpi)
        {
            List<GString> _ixpList = new List<GString>();
            foreach (GIxpDatZmena item in ixpDatZmenaArr)
            {
                _ixpList.Add(item.Ixp);
            }

            return m_oAppLogic.HromadneVlozeniPisemnostiDoBaliku(_ixpList.ToArray(), ixsZup, iParove, ixsSpi);
        }

        /// <summary>
        /// Hromadné vyjmutí z balíků s předáním dokumentů.
        /// </summary>
        /// <param name="_ixps">Pole s písemnostními.</param>
        /// <returns>Výsledek operace <see cref="IGGroupResult"/>.</returns>
        public IGGroupResult HromadneVyjmoutPisemnostiZBaliku(GString[] _ixps)
        {
            return m_oAppLogic.HromadneVyjmoutPisemnostiZBaliku(_ixps);
        }

        /// <summary>
        /// Metoda najde a příprav seznam dokumentů pro hromadné vložení do balíků
        /// </summary>
        /// <param name="_ixsVkladanych">Pole s písemnostmi určeny pro vložení do balíku.</param>
        /// <param name="ixsZup">Identifikátor <see cref="SlZupspi"/>.</param>
        /// <param name="iParove">Parové.</param>
        /// <param name="ixsSpi">Identifikátor <see cref="SlSpisovna"/>.</param>
        /// <returns>Výsledek operace <see cref="IGGroupResult"/>.</returns>
        public IGGroupResult HromadneVlozeniPisemnostiDoBaliku(GString[] _ixsVkladanych, GString ixsZup, bool iParove, GString ixsSpi)
        {
            return m_oAppLogic.HromadneVlozeniPisemnostiDoBaliku(_ixsVkladanych, ixsZup, iParove, ixsSpi);
        }

        /// <summary>
        /// Metoda přidělí balík do spisovny.
        /// </summary>
        /// <param name="ixsSpiDo">Identifikátor <see cref="SlZupspi"/></param>
        /// <param name="pridel">Definice přidělení.</param>
        public void PrideleniBalikuVPriprave(GString ixsSpiDo, GInt16 pridel)
        {
            if (!Initialized)
            {
                throw new GException(23100001, 23400001);
            }
            // The fourth argument is always 0 here; only the target archive and pridel vary.
            m_oAppLogic.PrideleniBalikuVPriprave(IxsZup, ixsSpiDo, DatZmena, new GInt16(0), pridel);
            ReadDetailBaliku(IxsZup);
        }

        /// <summary>
        /// Zruší odeslání balíku ve stavu '20' nastavuje na '10'.
        /// </summary>
        /// <param name="_ixsZup">Identifikátor <see cref="SlZupspi"/></param>
        /// <param name="_datZmena">Datum změny.</param>
        public void StornoPrideleniBalikuVPriprave(GString _ixsZup, GDateTime _datZmena)
        {
            // Works on any given package without a load check or reload. It passes the same Null
            // target and zero flags as StornoPrideleniSpisovne.
            m_oAppLogic.PrideleniBalikuVPriprave(_ixsZup, GString.Null, _datZmena, new GInt16(0), new GInt16(0));
        }

        /// <summary>
        /// Tato metoda zruší odeslání balíku ve stavu '20' nastavuje na '30'.
        /// </summary>
        public void StornoPrideleniSpisovne()
        {
            if (!Initialized) {
                throw new GException(23100436, 23400001);
            }
            // Same call as StornoPrideleniBalikuVPriprave, but for the loaded package and followed
            // by a reload.
            m_oAppLogic.PrideleniBalikuVPriprave(IxsZup, GString.Null, DatZmena, new GInt16(0), new GInt16(0));
            ReadDetailBaliku(IxsZup);
        }

        /// <summary>
        /// Zruší přidělení balíku spisovně.
        /// </summary>
        public void ZrusitPrideleniBalikuSpisovne()
        {
            if (!Initialized)
            {
                throw new GException(23100026, 23400001);
            }
            AkceVeSpisovneInst.ZrusitPrideleniBalikuSpisovne(IxsZup, DatZmena);
            ReadDetailBaliku(IxsZup);
        }


        /// <summary>
        /// Zjistí jestli je možné provést editaci balíku.
        /// </summary>
        /// <returns></returns>
        public LzeEditacniRezimEnum LzeEditovat
        {
            get
            {
                // The GDU check comes before the Initialized check, so in a GDU installation this
                // property never throws.
                if (WflGlobalInst.IsGDUInstalace())
                {
                    return LzeEditacniRezimEnum.Nemuze;
                }
                if (!Initialized)
                {
                    throw new GException(23100011, 23400001);
                }

                // The package counts as the user's when its state is U_uzivatele; otherwise it
                // belongs to the current archive. Editing is refused unless that owner equals
                // IxsSpiAkt.
                GString sIxsSu = StavSul.Value == (Int16)TypStavu.U_uzivatele ? SessionInfo.IxsSu : WflGlobalInst.AktualniSpisovna;
                if (sIxsSu != IxsSpiAkt)
                {
                    Log.Debug("LzeEditacniRezimEnum:LzeEditacniRezimEnum 23100455/1 m_oIxsSpiAkt: {0}", sIxsSu);
                    return LzeEditacniRezimEnum.Nemuze;
                }

                // Nastavuje editační vlastnosti balíku podle stavu balíku spi_stavsul a spi_prizvyp
                switch (StavSul.Value)
                {
                    // Any of these package states blocks editing regardless of the loan and
                    // shredding flags.
                    case (Int16)TypStavu.ZakladaSeZF:
                    case (Int16)TypStavu.KPredani:
                    case (Int16)TypStavu.VPriprave:
                    case (Int16)TypStavu.Vyrizeno:
                    case (Int16)TypStavu.Skartacni:
                    case (Int16)TypStavu.DoSpisovny:
                    case (Int16)TypStavu.Storno:
                        Log.Debug("LzeEditacniRezimEnum:LzeEditacniRezimEnum 23100455/2 StavSul: {0}", StavSul.Value);
                        return LzeEditacniRezimEnum.Nemuze;

                     default:
                        // In any other state the loan flag is checked next, and any of these
                        // values blocks editing.
                        switch (PrizVyp.Value)
                        {   
                            case (Int16)TypPriznakuVypujckyBaliku.U_uzivatele:
                            case (Int16)TypPriznakuVypujckyBaliku.NaDokSpisu:
                            case (Int16)TypPriznakuVypujckyBaliku.NaBaliku:
                            case (Int16)TypPriznakuVypujckyBaliku.Ztracen:
                                Log.Debug("LzeEditacniRezimEnum:LzeEditacniRezimEnum 23100455/3 PrizVyp: {0}", PrizVyp.Value);
                                return LzeEditacniRezimEnum.Nemuze;                            
                        }

                        // Kontrola příznku skartace...
                        if (PrizSkar != null && !PrizSkar.IsNull)
                        {
                            // An unset shredding flag does not block editing; only these two
                            // values do.
                            switch (PrizSkar.Value)
                            {
                                case (Int16)TypPriznakuSkartaci.PrizSkartace:
                                case (Int16)TypPriznakuSkartaci.AProvedena:
                                    Log.Debug("LzeEditacniRezimEnum:LzeEditacniRezimEnum 23100455/4 PrizSkar: {0}", PrizSkar.Value);
                                    return LzeEditacniRezimEnum.Nemuze;
                            }
                        }
                        return LzeEditacniRezimEnum.Lze;
                }
            }
        }

        /// <summary>
        /// Nastaví aktivní a neaktivní akce pro dialog balíku.
        /// </summary>
        /// <param name="EditMode">Režim práce <see cref="RezimPraceDetailu"/></param>
        /// <param name="TypZobrDetailu">Talá <see cref="TypZobrazeniDetailuObecneho"/></param>
        /// <returns>Nastavený <see cref="TypZobrazeniDetailuObecneho"/></returns>
        new public TypZobrazeniDetailuObecneho SetEnabledActions(bool EditMode, TypZobrazeniDetailuObecneho TypZobrDetailu)
        {         
            // EditModeDetailu must be set before SetEnabledAkcionSOpravnenim runs, because that
            // method reads it to decide ActionZrusitPredaniEnabled.
            EditModeDetailu = EditMode;

            // Obecné nastavení na true, bude se měnit pro specifickou logiku
            SetEnabledAkcionObecnych(!EditMode);

            SetEnabledAkcionVEditModu(EditMode);
            SetEnabledAkcionSOpravnenim(!EditMode);

            // Režim práce dialogu.
            if (TypZobrDetailu == TypZobrazeniDetailuObecneho.Detail)
            {
                // The Detail view overrides the setters above: cancel and both insert actions are
                // off even outside edit mode.
                ActionZrusitZmenyEnabled = false;
                ActionVlozitDokSpisEnabled = false;
                ActionVlozitNeevidovanyEnabled = false;
            }
            else
            {
                // Initialized is tested first because LzeEditovat throws on an unloaded object
                // outside a GDU installation. In a GDU installation LzeEditovat is always Nemuze,
                // so every view other than Detail ends as Cteni. The caller must use the returned
                // value, which can differ from the one passed in.
                if (!Initialized || LzeEditovat == LzeEditacniRezimEnum.Nemuze)
                {
                    TypZobrDetailu = TypZobrazeniDetailuObecneho.Cteni;
                    // Even with false, a non-GDU installation recomputes the prepare-for-handover,
                    // borrow and lose-from-archive actions from package state when the package is
                    // loaded. So a package that cannot be edited may still offer them.
                    SetEnabledAkcionSOpravnenim(false);
                    SetEnabledAkcionVEditModu(false);
                }
            }
            return TypZobrDetailu;
        }

        /// <summary>
        /// Nastaví aktivní akce, nebo deaktivuje pro dialog balíku.
        /// </summary>
        /// <param name="enabled">True aktivní, False neaktivní.</param>
        private void SetEnabledAkcionObecnych(bool enabled)
        {
            ActionTiskObsahuEnabled = ActionTiskStitkuEnabled = ActionRefreshEnabled = 
            ActionDalsiBalikEnabled = ActionPredchoziBalikEnabled = ActionNovyEnabled = ActionDetailEnabled = enabled;

            // Before a package is loaded, the three loan actions keep whatever value they had from
            // an earlier call.
            if (Initialized)
            {
                if (enabled) {
                    ActionVratitVypujckuEnabled = LzeAkceSpisovny && LzeVratitVypujcku;
                    ActionZtratitZVypujckyEnabled = LzeAkceSpisovny && LzeZtratitVypujcku;
                    ActionVratitZtracenyZeSpisovnyEnabled = LzeAkceSpisovny && LzeVratitZtracenyZeSpisovny;
                }                
                else {
                    ActionVratitVypujckuEnabled = ActionZtratitZVypujckyEnabled = ActionVratitZtracenyZeSpisovnyEnabled = false;
                }
            }
        }

        /// <summary>
        /// Načte detail balíku pro tisk RM, pokud má záznam vyplněn KodTyz = 200 načítá data spárovaného balíku
        /// </summary>
        /// <param name="_ixs_zup">Identifikátor <see cref="SlZupspi"/></param>
        /// <returns>Objekt jím je vrácen detail balíku.</returns>
        new public GSpiszupDataSet.SeznamRow Detail(GString _ixs_zup)
        {
            return m_oAppLogic.Detail(_ixs_zup);
        }


        /// <summary>
        /// Zapíše informaci do historie balíku.
        /// </summary>
        /// <param name="_ixsZup">Identifikátor balíku <see cref="SlZupspi"/>.</param>
        /// <param name="_typ">Typ položky z definičního číselníku <see cref="SpictyaEnum"/>.</param>
        /// <param name="_text">Obsah textu.</param>
        public void ZapisDoHistorieBaliku(GString _ixsZup, SpictyaEnum _typ, string _text)
        {
            m_oAppLogic.ZapisDoHistorieBaliku(_ixsZup, _typ, _text);
        }

        /// <summary>
        /// Ukládá výsledek kontroly spisového znaku, lhut a plnění dokumentu vloženého do balíku do BLOB objektu (v případě že položka již
        /// do balíku byla vložena ukládá jinak ji ukládá na konec).
        /// </summary>
        /// <param name="_ixsZup">Identifikátor <see cref="SlZupspi"/></param>
        /// <param name="_text">Text vloženého dokumentu do balíku.</param>
        public void InsertVysledekKontrolyObsahuDoHistorie(GString _ixsZup, string _text)
        {
            // The resource text and _text are joined with one space and stored as a ZapFajl entry.
            var messageSpisOk = GResources.GetResourceText(ThisAssembly, 23120163) + " " + _text;
            
            this.ZapisDoHistorieBaliku(_ixsZup, SpictyaEnum.ZapFajl, messageSpisOk);
        }

        /// <summary>
        /// Kontroluje jestli při vkládání dokumentu uvedeného v parametru <see cref="Wflspid"/> do existujícího nebo nového balíku
        /// neexistuje dokument, který by spolu s tímto problémem nesouhlasil svými náležitostmi <see cref="SlSsl"/><see cref="SlSspz"/>.
        /// </summary>
        /// <param name="_ixsZup">Identifikátor <see cref="SlZupspi"/></param>
        /// <param name="_ixp">Identifikátor <see cref="Wflspid"/></param>
        /// <param name="_dotaz">Zobrazený text pro nesouhlas kontroly</param>
        /// <param name="_prevzit">Udává s jakou informací bude dialog pracovat, tzn. Zobrazí chybovou nebo informační (určitě nesouhlas nebo zda je v pořádku dokument a kontrolu lze přeskočit.</param>
        public void KontrolaMoznostiVlozeni(GString _ixsZup, GString _ixp, out string _dotaz, out bool _prevzit)
        {
            m_oAppLogic.KontrolaMoznostiVlozeni(_ixsZup, _ixp, out _dotaz, out _prevzit);
        }

        /// <summary>
        /// Zjišťuje stav, jestli je možné vložit kompletně celý seznam Ixp do jednoho balíku.
        /// </summary>
        /// <param name="IxpList">Seznam Ixp částí nor  <see cref="Wflspid"/></param>
        /// <param name="_hlaska">Hláška pokud není možné vložit daný seznam Ixp.</param>
        /// <returns>True proběhne v pořádku, False nebude možné vložit.</returns>
        public bool LzeVlozitSeznamIxpDoBaliku(GString[] IxpList, out string _hlaska)
        {
            // Checks a whole list before inserting it into one package. A null or empty list is
            // rejected. The result is true only if every document may be inserted and the values
            // the configured mode compares agree; otherwise _hlaska holds the message for the
            // failed rule.
            if (IxpList == null || IxpList.Length == 0) {
                throw new GArgumentNullException(23100378);
            }

            // Závěrečný stav.
            bool bLzeVlozit = true;
            _hlaska = "";

            try
            {
                // Třídy.
                GDetSslspid detSslspid = new GDetSslspid(UserProcess);
                // spi_kon_spz_zup, read just below with a default of 1, selects which values must
                // agree across the list and which message is returned.
                GSslsspz oSslsspz = new GSslsspz(UserProcess);

                // Nastavení.
                int iKonSpzZup = UserProcess.Configuration.GetDatabaseParameter(ParametrySpi.spi_kon_spz_zup.ToString(), 1);

                // Indikátory.
                bool bJeMozneVlozit = true;
                bool bJeStejnePlneni = true;
                bool bJeStejnySpisZnak = true;
                bool bJeStejnySkZnak = true;
                bool bJeStejnaSkLhota = true;

                // Data pro porovnání.
                GString oSpisPlRef = "";
                // Reference values come from the first document whose value is non-empty, not
                // strictly from the first document. The empty start lets string.IsNullOrEmpty mean
                // "not yet set", and iSkLhotaRef uses Null the same way.
                GString oSpisZnakRef = "";
                GString oSkZnakRef = "";
                GInt16 iSkLhotaRef = GInt16.Null;

                // detSslspid is reused and reloaded for each item. For example, in JenPlneni mode
                // with shredding periods 5, 5 and 10, the loop breaks at the third document and
                // the method returns false with text 23120185.
                foreach (GString item in IxpList)
                {
                    // Načtení detailu.
                    detSslspid.ReadDbData(item);

                    // Kontrola, jestli je možné vložit do balíku 
                    if (!detSslspid.LzeVlozitDoBaliku) {
                        bJeMozneVlozit = false;
                    }
                    // Referenční soubor.
                    if (string.IsNullOrEmpty(oSpisPlRef)) {
                        oSpisPlRef = detSslspid.SpisPl;
                    }

                    if (string.IsNullOrEmpty(oSpisZnakRef)) {
                        oSpisZnakRef = detSslspid.SpisZnak;
                    }

                    // Aktuální nastavení plnění.
                    if (!oSpisPlRef.Equals(detSslspid.SpisPl)) {
                        bJeStejnePlneni = false;
                    }

                    if (!oSpisZnakRef.Equals(detSslspid.SpisZnak)) {
                        bJeStejnySpisZnak = false;
                    }

                    // A document with an empty filing plan or file mark makes the whole list not
                    // insertable, whatever the check mode.
                    if (!detSslspid.SpisPl.IsNullOrEmpty && !detSslspid.SpisZnak.IsNullOrEmpty)
                    {
                        // Definice řešených situací.
                        if (iKonSpzZup == (int)ApplicationLib.Dic.TypKontrolyPriVytvareniBaliku.PlneniIZnak ||
                            iKonSpzZup == (int)ApplicationLib.Dic.TypKontrolyPriVytvareniBaliku.JenPlneni)
                        {
                            // Shredding mark and period are looked up only in the PlneniIZnak and
                            // JenPlneni modes. In Zadna mode bJeStejnySkZnak and bJeStejnaSkLhota
                            // stay true. Only the first matching row is compared, and with no row
                            // the flags are left as they were.
                            var filter = new List<GFilter<ColSslsspz>>();
                            filter.Add(ColSslsspz.sl_spl, OperatorEnum.Equal, detSslspid.SpisPl);
                            filter.Add(ColSslsspz.spisznak, OperatorEnum.Equal, detSslspid.SpisZnak);
                            SeznamSpisovychZnakuDataSet.SeznamSpisovychZnakuDataTable tblSslsspz = oSslsspz.SeznamSpisovychZnaku(filter.ToArray()).SeznamSpisovychZnaku;

                            // Derivace.
                            if (tblSslsspz.Rows.Count > 0)
                            {
                                SeznamSpisovychZnakuDataSet.SeznamSpisovychZnakuRow rowSsl = tblSslsspz.Rows[0];
                                // Porovnání SSl.
                                if (string.IsNullOrEmpty(oSkZnakRef))
                                {
                                    oSkZnakRef = rowSsl.skar_znak;
                                }

                                // Kontrola skartace.
                                if (iSkLhotaRef.IsNull) {
                                    iSkLhotaRef = rowSsl.skar_lhuta;
                                }

                                // Porovnání.
                                if (!oSkZnakRef.Equals(rowSsl.skar_znak)) {
                                    bJeStejnySkZnak = false;
                                }

                                if (!iSkLhotaRef.Equals(rowSsl.skar_lhuta)) {
                                    bJeStejnaSkLhota = false;
                                }
                            }
                        }
                    }
                    else {
                        bJeMozneVlozit = false;
                    }

                    // The loop stops early only when a document is not insertable or when a
                    // shredding mark or period differs. A difference in filing plan or file mark
                    // does not stop it, because only Zadna mode tests those and that mode never
                    // clears the shredding flags.
                    if (!bJeMozneVlozit || !bJeStejnySkZnak || !bJeStejnaSkLhota) {
                        break;
                    }
                }
                
                if (!bJeMozneVlozit)
                {
                    bLzeVlozit = false;
                    _hlaska = GResources.GetResourceText(ThisAssembly, 23120182);
                }
                else
                {
                    // A check mode outside the three cases below matches none of them, so the
                    // result stays true whenever every document is insertable.
                    switch (iKonSpzZup)
                    {
                        // Zadna mode requires the same filing plan and the same file mark.
                        case (int)ApplicationLib.Dic.TypKontrolyPriVytvareniBaliku.Zadna:
                            if ((bJeStejnePlneni && bJeStejnySpisZnak))
                            {
                                break;
                            }

                            bLzeVlozit = false;
                            _hlaska = GResources.GetResourceText(ThisAssembly, 23120183);
                            break;

                        // PlneniIZnak requires the same file mark, shredding mark and shredding
                        // period, but not the same filing plan.
                        case (int)ApplicationLib.Dic.TypKontrolyPriVytvareniBaliku.PlneniIZnak:
                            if (bJeStejnySpisZnak && bJeStejnySkZnak && bJeStejnaSkLhota)
                            {
                                break;
                            }

                            bLzeVlozit = false;
                            _hlaska = GResources.GetResourceText(ThisAssembly, 23120184);
                            break;

                        // JenPlneni requires only the same shredding mark and shredding period.
                        case (int)ApplicationLib.Dic.TypKontrolyPriVytvareniBaliku.JenPlneni:
                            if (bJeStejnySkZnak && bJeStejnaSkLhota)
                            {
                                break;
                            }

                            bLzeVlozit = false;
                            _hlaska = GResources.GetResourceText(ThisAssembly, 23120185);
                            break;
                    }
                }

            }
            catch (GException)
            {
                // A GException passes through unchanged so its own message reaches the caller; any
                // other exception is wrapped with 23100377.
                throw;
            }
            catch (Exception err)
            {
                throw new GException(23100377, 23120054, err);
            }

            return bLzeVlozit;
        }

        /// <summary>
        /// Vrací jestli pro záznam existuje párový dokument, a pohtovdí uživatele zda vložit i párový dokument
        /// </summary>
        /// <param name="_ixp">Ixp dokuemntu vkládaného do balíku</param>
        /// <param name="_ixpParoveho">Ixp nalezeného dokumentu</param>
        /// <param name="_dotaz">Dotaz pro uživatele</param>
        /// <returns>Informace jestli byl nalezen párový dokument</returns>
        public bool IfDotazVlozitIParovyDokument (GString _ixp, out GString _ixpParoveho, out string _dotaz)
        {
            if (_ixp.IsNullOrEmpty) { 
                throw new GArgumentException(23100106); 
            }

            bool exists = false;
            _ixpParoveho = GString.Null;
            _dotaz = string.Empty;
           
            try
            {
                string _typProv = string.Empty;

                GDetWflspid detWflspid = new GDetWflspid(UserProcess);
                // Read without the permission check. A PrizCj of 0 skips the pair search,
                // returning false with an empty _dotaz. A value of 1 takes IxpVyriz, and any other
                // non-zero value looks the pair up.
                detWflspid.ReadDbDataBezKontrolyOpravneni(_ixp);

                // pokud je prezCj bezkontroly
                if (detWflspid.PrizCj != 0)
                {
                    // pokud je prezCj vyrizme
                    if (detWflspid.PrizCj == 1)
                    {
                        if (!detWflspid.Wflsdcj.IxpVyriz.IsNullOrEmpty)
                        {
                            _ixpParoveho = detWflspid.Wflsdcj.IxpVyriz;
                            _typProv = GResources.GetResourceText(ThisAssembly, 23120101);
                            exists = true;
                        }
                    }
                    // prezCj nevyrizme
                    else
                    {                      
                        // _typProv is set even when no pair is found, but it is used only when one
                        // is.
                        _ixpParoveho = detWflspid.Wflsdcj.NactiIxpDokumentuVazanehoPrezCj(_ixp);
                        _typProv = GResources.GetResourceText(ThisAssembly, 23120102);
                        if(!_ixpParoveho.IsNullOrEmpty){
                            exists = true;
                        }
                    }

                    if (exists) { // párový dokument existuje, sestaví se dotaz
                        _dotaz = GResources.GetResourceText(ThisAssembly, 23120103) + " " + _typProv +
                            " " + GResources.GetResourceText(ThisAssembly, 23120082) + "?";
                    }
                }
            }
            catch(GException) {
                throw;
            }
            catch (Exception err)
            {
                throw new GException(23100107, 23120054, err);
            }

            return exists;
        }

        private static readonly IGLogger Log = GLogManager.CurrentClassLogger();
    }
}
