/*
 * Client-side wrapper that gets an IGVypujcniListekDet implementation from the user process when
 * constructed and forwards detail lookups to it, returning its row as is.
 */
using Telvovio.General;
using Telvovio.Spi.Interface;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;

namespace Telvovio.Spi.Client
{
	public class GVypujcniListekDet : GAppLogicClient
	{
		IGVypujcniListekDet m_oAppLogic; //!< Aplikační rozhraní komponenty

        ///////////////////////////////////////////////////////////////////////////////////////////////

        //! Kostruktor aplikační logiky
        /*!
          \param userProcess proces, pod kterým aplikační logika běží
        */
        public GVypujcniListekDet(GUserProcess userProcess)
			: base(userProcess)
		{
			m_oAppLogic = (IGVypujcniListekDet) UserProcess.CreateObject(typeof(IGVypujcniListekDet));
		}

        /// <summary>
        /// The row, or whatever the implementation returns for an unknown id, reaches the caller
        /// with no check here.
        /// </summary>
        public GVypujcniListekDataSet.SeznamRow Detail(GString ixsVyl)
        {
            return m_oAppLogic.Detail(ixsVyl);
        }
    }
}
