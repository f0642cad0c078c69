/*
 * Gets an IGDigitSpiLists implementation from the user process when constructed. It passes
 * SeznamKonfliktu calls straight to it, with the historical flag and any number of
 * FilKontrolaAIPBalicku filters, and returns the table unchanged.
 */
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Client
{
    public class GDigitSpiLists : GAppLogicClient
    {
        IGDigitSpiLists m_oAppLogic;
        public GDigitSpiLists(GUserProcess userProcess) : base(userProcess)
        {
            m_oAppLogic = (IGDigitSpiLists)UserProcess.CreateObject(typeof(IGDigitSpiLists));
        }

        public GKontrolaAIPBalickuDataSet.SeznamDataTable SeznamKonfliktu(bool _historicky, params GFilter<FilKontrolaAIPBalicku>[] filters)
        {
            return m_oAppLogic.SeznamKonfliktu(_historicky, filters);
        }
    }
}
