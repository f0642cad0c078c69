/*
 * Turns a shredding-year recount DTO into a list of FilSpiszup filters and asks the server logic
 * for the matching package table. GetFilter builds the conditions, and SeznamBaliku converts them
 * to an array for the call.
 */
using System.Collections.Generic;
using Telvovio.General;
using Telvovio.General.ApplicationInterface;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;


namespace Telvovio.Spi.Client
{
    public class GPrepocetRokuSkartaceLists : GAppLogicClient
    {

        IGPrepocetRokuSkartaceLists m_oAppLogic;
        public GPrepocetRokuSkartaceLists(GUserProcess userProcess) : base(userProcess)
        {
            m_oAppLogic = (IGPrepocetRokuSkartaceLists)UserProcess.CreateObject(typeof(IGPrepocetRokuSkartaceLists));
        }

        public GSpiszupDataSet.SeznamDataTable SeznamBaliku(GPropocetRokuSkartaceFilterDto _dto)
        {
            return m_oAppLogic.SeznamBaliku(GetFilter(_dto).ToArray());
        }

        public List<GFilter<FilSpiszup>> GetFilter(GPropocetRokuSkartaceFilterDto _dto)
        {
            if (_dto == null)
                throw new GArgumentNullException(23100452);

            List<GFilter<FilSpiszup>> filters = new List<GFilter<FilSpiszup>>();

            List<GInt16> zpusoby = new List<global::Telvovio.General.GInt16>();
            // These five code values are always used, and the DTO flag only decides whether 45
            // joins them. For example, with the flag set the In list becomes 0, 10, 30, 70, 75,
            // 45.
            zpusoby.AddRange(new GInt16[] { 0, 10, 30, 70, 75 });

            //balíky ve skartačních návrzích
            if (_dto.IBalikyVeSkartNavrzich)
            {
                zpusoby.Add(45);
            }
            else
            {
                // Without the flag, a Zpusob condition built from the values 0 and 3 is added
                // instead, and the In list keeps only the five base values.
                filters.Add(new GFilter<FilSpiszup>(FilSpiszup.Zpusob, new GInt16(0), new GInt16(3)));
            }

            // In both branches the collected code list is applied as an In condition on
            // FilSpiszup.Mistnost.
            filters.Add(FilSpiszup.Mistnost, GBaseFilter<IGDbType>.In(zpusoby.ToArray()));

            return filters;
        }

    }
}
