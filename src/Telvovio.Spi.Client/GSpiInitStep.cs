/*
 * Initialization step, ordered 370, that fixes the active archive for the session and stores its
 * id and type in GSpiGlobal. If the context parameters already name an archive other than the
 * change marker, that id is checked against the current archives and shown in the user menu. With
 * several archives, a change action is also added, and the step then moves on. With no usable
 * value, the step chooses by count: several archives return a 1-of-N dialog, one is taken
 * automatically, and none raises a non-fatal exception. GetIxsSpiAkt reads the chosen id back from
 * the process's Gpc dictionary.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Telvovio.ControlsLogic.Interface;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Client;

namespace Telvovio.Spi.Client
{
	//! Krok inicializační sekvence spisovny
    [InitialSequenceStep(typeof(GSpiInitStep), 370)]
    public class GSpiInitStep : IGInitialSequenceStep, IGObject
    {
        /// <summary>
        /// One key serves as the context parameter name, the menu info and action id, the dialog's
        /// key column, and the Gpc lookup key in GetIxsSpiAkt.
        /// </summary>
        const string CONTEXT_PARAMETER_KEY = "ixs_spi";
        /// <summary>
        /// When ixs_spi equals this marker, Execute ignores it and falls through to choosing by
        /// count, so the menu action carrying it leads back to the dialog whenever more than one
        /// archive exists.
        /// </summary>
        const string CHANGE_VALUE = "_?_";
        
        /// <summary>
        /// Created lazily on first access to SpiGlobalInst, bound to GUserProcess.Current at that
        /// moment.
        /// </summary>
        private GSpiGlobal m_GSpiGlobal;
        
        private static System.Reflection.Assembly ThisAssembly => typeof(GSpiInitStep).Assembly;
        
        /// <summary>
        /// Globální nastavení spisovny
        /// </summary>
        protected GSpiGlobal SpiGlobalInst
        {
            get
            {
                if (m_GSpiGlobal == null)
                {
                    m_GSpiGlobal = new GSpiGlobal(GUserProcess.Current);
                }
                return m_GSpiGlobal;
            }
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>Result</returns>
        public GInitialSequenceResult Execute(GInitialSequenceContext context)
        {
            var initialSequence = context.UserProcess;
            // An unauthorized process fails here, before any parameter is read or any archive is
            // loaded.
            if (!initialSequence.IsAuthorized)
                throw new GException(32180003, 23120217);

            var parameters = context.Parameters;
            if (parameters.TryGetValue(CONTEXT_PARAMETER_KEY, out var ixsSpi) &&
                !string.IsNullOrWhiteSpace(ixsSpi) && ixsSpi != CHANGE_VALUE)
            {
                var userMenu = initialSequence.UserMenu;
                // If the menu already holds an info with this id, the archive is not looked up
                // again and no menu entries are added a second time. Only the next step runs.
                var existingInfo = userMenu.Infos.Find(info => info != null && info.Id == CONTEXT_PARAMETER_KEY);
                if (existingInfo == null)
                {
                    // The requested id is accepted only if it matches the ixs_spi of one of the
                    // current archives, and the first match wins.
                    var existingSpisovny = GetAktualniSpisovny();
                    var selected = existingSpisovny
                                .Where(spi => spi != null && spi.ixs_spi == ixsSpi)
                                .FirstOrDefault();
                    
                    if (selected == null)
                        throw new GNonFatalException(32180002, 23120218);//Nelze nastavit aktivni spisovnu.
                    SpiGlobalInst.TypSpisovny = selected.typ_spi;
                    userMenu.Infos.Add(new GUserMenuInfo
                    {
                        Id = CONTEXT_PARAMETER_KEY,
                        Title = GResources.GetResourceText(ThisAssembly, 23120219, true),//Aktivní spisovna
                        Value = selected.nazev
                    });

                    // The change action is offered only when there is another archive to switch
                    // to.
                    if (existingSpisovny.Count > 1)//Lze změnit aktivní spisovnu
                        userMenu.Actions.Add(new GUserMenuAction
                        {
                            Id = CONTEXT_PARAMETER_KEY,
                            Title = GResources.GetResourceText(ThisAssembly, 23120219, true),
                            Parameters = new Dictionary<string, string>
                            {
                                {CONTEXT_PARAMETER_KEY, CHANGE_VALUE}
                            }
                        });

                    // The type is set before the id, on the same global instance.
                    SetConfigurationValue(selected.ixs_spi);
                }

                // Both a freshly registered choice and one already present in the menu continue
                // here.
                return GInitialSequenceCommon.ExecuteNextStep(this, context);
            }

            var spisovny = GetAktualniSpisovny();
            // With more than one archive nothing is chosen automatically; the dialog result
            // replaces the call to the next step.
            if (spisovny.Count > 1)
            {
                return UserChoose(parameters, spisovny, CONTEXT_PARAMETER_KEY, initialSequence);
            }

            if (spisovny.Count == 1)
            {
                // A single archive is written back into the parameters as if it had been chosen.
                // No change action is added because there is no alternative.
                parameters[CONTEXT_PARAMETER_KEY] = spisovny.First().ixs_spi;
                SpiGlobalInst.TypSpisovny = spisovny.First().typ_spi;
                initialSequence.UserMenu.Infos.Add(new GUserMenuInfo { Id = CONTEXT_PARAMETER_KEY, Title = GResources.GetResourceText(ThisAssembly, 23120219, true), Value = spisovny.First().nazev });//Aktivní spisovna
                SetConfigurationValue(parameters[CONTEXT_PARAMETER_KEY]);
                return GInitialSequenceCommon.ExecuteNextStep(this, context);
            }

            // Reached only when the list is empty.
            throw new GNonFatalException(32180001, 23120220);//Nelze načíst žádnou spisovnu. GSpi není funkční!
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>bool</returns>
        public bool Validate(GInitialSequenceContext context)
        {
            // No precondition is checked; the step always reports itself valid.
            return true;
        }

        /// <summary>
        /// Obstará dialog pro uživatelský výběr
        /// </summary>
        private GInitialSequenceResult UserChoose(Dictionary<string, string> parameters,
            IList<GSpisspiDto> data, string spisovnaKey, GInitialSequenceUserProcess initialSequence)
        {
            var gridFormat = new GGridFormat();
            gridFormat.Columns.AddRange(new List<GColumn>()
            {
                new GColumn(GColumn.ColumnTypeEnum.Standard, "nazev", GResources.GetResourceText(ThisAssembly, 23120221, true)),//Název
                new GColumn(GColumn.ColumnTypeEnum.Standard, "zkratka", GResources.GetResourceText(ThisAssembly, 23120222, true)),//Zkratka
                new GColumn(GColumn.ColumnTypeEnum.Standard, "typ_spi_txt", GResources.GetResourceText(ThisAssembly, 23120223, true)),//Typ spisovny
                new GColumn(GColumn.ColumnTypeEnum.Standard, CONTEXT_PARAMETER_KEY, GResources.GetResourceText(ThisAssembly, 23120224, true)),//Obj. číslo spisovny
            });

            // For example, the key "ixs_spi" gives "GSpiInitStep-ixs_spi".
            var sequenceKey = $"GSpiInitStep-{spisovnaKey}";
            return new GInitialSequenceResult(InitialSequenceResult.IsUserClicked, sequenceKey, parameters,
                outputData: new GInitialSequenceOutputData1OfN(GResources.GetResourceText(ThisAssembly, 23120219, true), data, gridFormat, new[] { CONTEXT_PARAMETER_KEY })//Aktivní spisovna
                {
                    // The name column stays visible whatever column settings the dialog applies.
                    AlwaysVisibleColumns = new[] { "nazev" }
                });
        }

        private void SetConfigurationValue(GString ixsSpi)
        {
            SpiGlobalInst.AktualniSpisovna = ixsSpi;
        }

        private IList<GSpisspiDto> GetAktualniSpisovny()
        {
            // Called with a null argument and possibly more than once per Execute, and each call
            // makes a new request for the list.
            return GUserProcess.Current.CreateObject<IGSpisovna>().GetAktualniSpisovny(null).Data;
        }

        /// <summary>
        /// Vrati id aktualni spisovny nebo GString.Null, je-li puvod volani mimo Spi.
        /// </summary>
        /// <param name="userProcess">Pouzivatelsky proces.</param>
        public static GString GetIxsSpiAkt(GUserProcess userProcess)
        {
            // A null process, a null Gpc or a missing key all end in GString.Null.
            var dictionaryGpc = userProcess?.Gpc?.ToDictionary();
            if (dictionaryGpc != null && dictionaryGpc.TryGetValue(CONTEXT_PARAMETER_KEY, out var aktualniSpisovna))
            {
                // For example, a Gpc entry of ixs_spi = "X1" is returned as a GString holding
                // "X1".
                return new GString(aktualniSpisovna);
            }

            return GString.Null;
        }
    }
}
