/*
 * Client-side wrapper that gets an IGArchivniKnihaLists implementation from the user process when
 * it is built. It passes Seznam to that implementation unchanged, with ixsSpi, the origin date
 * range and the vlastni flag, and returns the result.
 */
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Client
{
    public class GArchivniKnihaLists : GAppLogicClient
    {
        IGArchivniKnihaLists m_oAppLogic;
        public GArchivniKnihaLists(GUserProcess userProcess) : base(userProcess)
        {
            m_oAppLogic = (IGArchivniKnihaLists)UserProcess.CreateObject(typeof(IGArchivniKnihaLists));
        }


        public GArchivniKnihaDataSet.SeznamDataTable Seznam(GString ixsSpi, GDateTime datVznikuOd, GDateTime datVznikuDo, bool vlastni)
        {
            return m_oAppLogic.Seznam(ixsSpi, datVznikuOd, datVznikuDo, vlastni);
        }
    }
}
