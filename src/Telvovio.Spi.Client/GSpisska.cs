/*
 * Client-side wrapper that asks the user process for an IGSpisska implementation once, at
 * construction, and passes filter queries to it, returning its data table unchanged.
 */
using Telvovio.General;
using Telvovio.Spi.Interface;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;

namespace Telvovio.Spi.Client
{
	public class GSpisska : GAppLogicClient
	{
		IGSpisska m_oAppLogic; //!< Aplikační rozhraní komponenty

        ///////////////////////////////////////////////////////////////////////////////////////////////

        //! Kostruktor aplikační logiky
        /*!
          \param userProcess proces, pod kterým aplikační logika běží
        */
        public GSpisska(GUserProcess userProcess)
			: base(userProcess)
		{
			m_oAppLogic = (IGSpisska) UserProcess.CreateObject(typeof(IGSpisska));
		}

        /// <summary>
        /// The params array goes on as given, so a call with no filters sends an empty array.
        /// </summary>
        public GSpisskaDataSet.SeznamDataTable SkartacniNavrhy(params GFilter<FilterSpisska>[] filters)
        {
            return m_oAppLogic.SkartacniNavrhy(filters);
        }
    }
}
