/*
 * Holds the filter and selection settings used by the client dialogs. Each object starts with
 * default values, so a dialog can show it before the user changes anything. Two constructors fetch
 * a default pair of dates from GWflClientCommon.GetDatesFromTo. They place those dates in their
 * date ranges, and the other defaults come from property initializers. GPrehledVypujcekFilterDto
 * inherits its date range and Vlastni from GSeznamDokSpisFilterDto.
 */
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Client;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using Telvovio.Wfl.Interface.Lists;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Client
{
	public class GPrehledUlozenychFilterDto : IGDto
	{
		public GPrehledUlozenychFilterDto()
		{
			GDateTime dDatum, dDatum2;
			// The same date pair fills both intervals, so the creation range and the storage range
			// start identical; each end is cast from GDateTime to GDate.
			GWflClientCommon.GetDatesFromTo(out dDatum, out dDatum2, null);
			this.dat_vzniku    = new GIntervalDto<GDate>((GDate)dDatum, (GDate)dDatum2);
			this.dat_uloz_spi  = new GIntervalDto<GDate>((GDate)dDatum, (GDate)dDatum2);
			this.Vlastni       = false;
		}

		[GFilter]
		public GInt16 StavSul { get; set; }

		public GIntervalDto<GDate> dat_vzniku { get; set; }
		public GIntervalDto<GDate> dat_uloz_spi { get; set; }

		[GRequired(0)]		//IXS uložené místo
		public GString IxsUlm { get; set; } = GString.Null;

		public bool Vlastni { get; set; }
		public bool FiltrDleData { get; set; } = true;

		public bool VcetneVnorenychULM { get; set; }
	}

	public class GSeznamDokSpisFilterDto : IGDto
	{

		public GSeznamDokSpisFilterDto()
		{
			GDateTime dDatum, dDatum2;
			GWflClientCommon.GetDatesFromTo(out dDatum, out dDatum2, null);
			// Unlike the GDate intervals above, this range keeps the GDateTime values from
			// GetDatesFromTo without casting them.
			this.Datum = new WflDateIntervalDto() {start = dDatum, end = dDatum2};

		}
		public WflDateIntervalDto Datum { get; set; }

		public bool Vlastni { get; set; }
	}

	/// <summary>
	/// The inherited constructor sets the default Datum range, and the property initializers below
	/// add the defaults specific to this filter.
	/// </summary>
	public class GPrehledVypujcekFilterDto : GSeznamDokSpisFilterDto
	{
		public TypSeznamuVypujcekEnum TypSeznamuVypujcek { get; set; } = TypSeznamuVypujcekEnum.Neukonceno;

		public TypVypujceniEnum TypVypujceni { get; set; }

		public StavVypujceniEnum StavVypujceni { get; set; }



		public GString ZeSpisovny { get; set; } = GString.Null;

		public GString IxsVyl { get; set; } = GString.Null;


		public GSuFunRefDto InterniSubjekt { get; set; } = new GSuFunRefDto();

		public GEsuIxsStruktura ExterniSubject { get; set; } = new GEsuIxsStruktura();

	}

	public class GTypSeznamuSpiFilterDto : IGDto
	{


		public TypSeznamuSpi TypSeznamu { get; set; } = TypSeznamuSpi.Aktualni;
	}

	public class GSeznamKPrevzetiDoSpisovnyFilterDto : GPrevzetiDoSpisovnyBaseDto
	{
		public GSeznamKPrevzetiDoSpisovnyFilterDto()
		{
			this.Vlastni = false;
		}

		public GString IxsTyp { get; set; } = GString.Null;
		public GIntervalDto<GDate> Datum { get; set; }
		public bool Vlastni { get; set; }
		public TypDokSpisKPrevzeti TypSeznamu { get; set; }
		public TypAkceSUmistenim AkceSUmistenim { get; set; } = TypAkceSUmistenim.Normalni;
		public bool VcetnePodrizeneSpZnaky { get; set; } = false;
		public bool Uzavrit { get; set; } = false;
		public bool SmazatUmisteni { get; set; } = false;
		public GString SpPlan { get; set; } = GString.Null;
		public GString SpZnak { get; set; } = GString.Null;
		public GInt16 TypAg { get; set; } = GInt16.Null;
		public TypFiltrDleDatumu TypFiltrDleDatumu { get; set; } = TypFiltrDleDatumu.PoslZmena;
		public bool KontrolaPredPrevzetimEnabled { get; set; } = false;

	}

	public class GVyberSpiDto : IGDto
	{
		[GRequired(0)]
		public GString IxsSpi { get; set; }

		public GString Nazev { get; set; }

		/// <summary>
		/// Only IxsSpi gets an explicit GString.Null here, and Nazev keeps its type default.
		/// </summary>
		public GVyberSpiDto()
		{
			this.IxsSpi = GString.Null;
		}
	}
}
