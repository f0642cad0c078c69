/*
 * Client-side wrapper that obtains an IGDetailNeevidDokSpis implementation from the user process
 * once, at construction, and hands every call to it unchanged. Results come straight back from it,
 * and no other state is kept, so the only ordering rule is that construction comes first.
 */
using Telvovio.General;
using Telvovio.Spi.Interface;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Support.Dms;

namespace Telvovio.Spi.Client
{
	public class GDetailNeevidDokSpis : GAppLogicClient
	{
		IGDetailNeevidDokSpis m_oAppLogic; //!< Aplikační rozhraní komponenty

        ///////////////////////////////////////////////////////////////////////////////////////////////

        //! Kostruktor aplikační logiky
        /*!
          \param userProcess proces, pod kterým aplikační logika běží
        */
        public GDetailNeevidDokSpis(GUserProcess userProcess)
			: base(userProcess)
		{
			// The object is created per wrapper instance through the process passed to the base
			// class, and every method below relies on this field being set here.
			m_oAppLogic = (IGDetailNeevidDokSpis) UserProcess.CreateObject(typeof(IGDetailNeevidDokSpis));
		}

        public GNeevidDokSpisDto Detail(GString ixp)
        {
            return m_oAppLogic.Detail(ixp);
        }
        public void Novy(GNeevidDokSpisDto neevidDokSpisRow)
        {
            m_oAppLogic.Novy(neevidDokSpisRow);
        }
        public void Oprava(GNeevidDokSpisDto neevidDokSpisRow)
        {
            m_oAppLogic.Oprava(neevidDokSpisRow);
        }

        /// <summary>
        /// The generated identifier is returned as is and not stored, so a caller that wants to use
        /// it with Novy or SetIxbElPrilohy must keep it.
        /// </summary>
        public GString GenerateIxpDokSpis()
        {
            return m_oAppLogic.GenerateIxpDokSpis();
        }
        public void SetIxbElPrilohy(GString _ixp, GString _ixbElPrilohy)
        {
            m_oAppLogic.SetIxbElPrilohy(_ixp, _ixbElPrilohy);
        }
        public GString GetIxbElPrilohy(GString _ixp)
        {
            return m_oAppLogic.GetIxbElPrilohy(_ixp);
        }
    }
}
