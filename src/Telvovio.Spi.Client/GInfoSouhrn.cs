using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Client;

namespace Telvovio.Spi.Client
{
    /// <summary>
    /// Informační souhrn modulu SPI
    /// </summary>
    public class GInfoSouhrn : GWflInfoSouhrn
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="userProcess"></param>
        public GInfoSouhrn(GUserProcess userProcess)
            : base(userProcess)
        {
            // The server-side implementation is obtained through the user process, so all counts
            // below come from the application logic, not the client.
            m_oAppLogic = (IGInfoSouhrn)base.UserProcess.CreateObject(typeof(IGInfoSouhrn));
        }

        IGInfoSouhrn m_oAppLogic;

        /// <summary>
        /// Načte informační souhrn modulu
        /// </summary>
        public GSpiSouhrnInfoDto GetSouhrn()
        {
            GSpiSouhrnInfoDto oSouhrnInfo = new GSpiSouhrnInfoDto();
            oSouhrnInfo.LoginInfoDto = GetLoginInfoDto();

            // Login info must be set first. The DTO goes by ref, so the server fills in the counts
            // and may replace the instance.
            m_oAppLogic.SetPoctySouhrnu(ref oSouhrnInfo);

            return oSouhrnInfo;
        }

        /// <summary>
        /// Vrátí počty výpůjček k vrácení
        /// </summary>
        /// <param name="pocetPoTerminu"></param>
        /// <param name="pocetDnes"></param>
        /// <param name="pocetDoTriDnu"></param>
        public void GetPocetVypujcekKVraceni(out int pocetPoTerminu, out int pocetDnes, out int pocetDoTriDnu)
        {
            m_oAppLogic.GetPocetVypujcekKVraceni(out pocetPoTerminu, out pocetDnes, out pocetDoTriDnu);
        }
    }
}
