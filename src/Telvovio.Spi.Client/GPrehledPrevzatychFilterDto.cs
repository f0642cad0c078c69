/*
 * Filter DTO whose constructor preloads the date interval with the from/to dates from
 * GWflClientCommon.GetDatesFromTo and leaves both flags false. Predavajici starts as an empty
 * reference and IxsSpiPredavajici as GString.Null, so neither is ever null on a fresh instance.
 */
using Telvovio.General;
using Telvovio.General.ApplicationInterface;
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using Telvovio.Wfl.Interface.Lists;


namespace Telvovio.Spi.Client
{
    public class GPrehledPrevzatychFilterDto : IGDto
    {
        public WflDateIntervalDto Datum { get; set; }

        public bool Vlastni { get; set; }
        
        public bool ZeSpisovny { get; set; }
        
        public GSuFunRefDto Predavajici { get; set; } = new GSuFunRefDto();

        public GString IxsSpiPredavajici { get; set; } = GString.Null;

        public GPrehledPrevzatychFilterDto()
        {
            GDateTime datumOd;
            GDateTime datumDo;
            // The dates come back as out values, so the interval can only be built after this
            // call.
            GWflClientCommon.GetDatesFromTo(out datumOd, out datumDo);
            Datum = new WflDateIntervalDto();
            Datum.start = datumOd;
            Datum.end = datumDo;
            Vlastni = false;
        }
    }
}
