using System;
using System.Data;
using Telvovio.General;
using Telvovio.General.GeneratedBy;
using Telvovio.Spi.Interface;
using Telvovio.General.ApplicationClient;
using static Telvovio.General.ApplicationClient.GDataReader;
using Telvovio.General.ApplicationInterface;

namespace Telvovio.Spi.Client
{
    [DataSource(typeof(IGSpiSpisulm), typeof(GSpisulmDataSet.SeznamDataTable), typeof(FilterSpisulm))]
    [Field("ixs_ulm", IsKey = true)]
    [Field("aktivita")]
    [Field("popis", 23120235, 100)]
    [Field("kod_tyu")]
    [Field("budova_kod")]
    [Field("segment_kod")]
    [Field("mistnost_kod")]
    [Field("budova_naz", 23120236, 80)]
    [Field("segment_naz", 23120237, 80)]
    [Field("mistnost_naz", 23120238, 80)]
    [Field("ixs_spi")]
    [Filter("ixs_ulm")]
    [Filter("aktivita", DefaultValue = 100)]
    [Filter("mistnost_kod")]
    [Filter("budova_kod")]
    [Filter("segment_kod")]
    [Filter("kod_tyu")]
    [Filter("ixs_spi")]
    [Filter("popis")]
    [System.CodeDom.Compiler.GeneratedCode("GALClientGenerator482", "490.4.0.0")]
    public class GReaderSpiSpisulm : GDataReader, GALClientGenerator482
    {
        #region ------------------------- Fields/properties ------------------------------
        IGSpiSpisulm m_Reader;
        protected virtual IGSpiSpisulm Reader
        {
            get
            {
                if (m_Reader == null)
                {
                    m_Reader = (IGSpiSpisulm)UserProcess.CreateObject(typeof(IGSpiSpisulm));
                }
                return m_Reader;
            }
            set
            {
                m_Reader = value;
            }
        }

        public Dto Data = new Dto();
        GBaseFilter<GString> m_FilterIxsUlm = new GBaseFilter<GString>();
        GBaseFilter<GInt16> m_FilterAktivita = new GBaseFilter<GInt16>(new GInt16[] { (GInt16)100 });
        GBaseFilter<GString> m_FilterMistnostKod = new GBaseFilter<GString>();
        GBaseFilter<GString> m_FilterBudovaKod = new GBaseFilter<GString>();
        GBaseFilter<GString> m_FilterSegmentKod = new GBaseFilter<GString>();
        GBaseFilter<GInt16> m_FilterKodTyu = new GBaseFilter<GInt16>();
        GBaseFilter<GString> m_FilterIxsSpi = new GBaseFilter<GString>();
        GBaseFilter<GString> m_FilterPopis = new GBaseFilter<GString>();

        #endregion ------------------------- Fields/properties ------------------------------

        #region ------------------------------ base ------------------------------------
        public GReaderSpiSpisulm(GUserProcess userProcess)
            : base(userProcess)
        {
        }

        public override object GetDto()
        {
            return Data;
        }

        [Field(IsKey = true)]
        public GString IxsUlm
        {
            get { return GString.Parse(Data.ixs_ulm, 12, true); }
        }
        [Field]
        public GInt16 Aktivita
        {
            get { return GInt16.Parse(Data.aktivita, true); }
        }
        [Field]
        public GString Popis
        {
            get { return GString.Parse(Data.popis, 50, true); }
        }
        [Field]
        public GInt16 KodTyu
        {
            get { return GInt16.Parse(Data.kod_tyu, true); }
        }
        [Field]
        public GString BudovaKod
        {
            get { return GString.Parse(Data.budova_kod, 8, true); }
        }
        [Field]
        public GString SegmentKod
        {
            get { return GString.Parse(Data.segment_kod, 8, true); }
        }
        [Field]
        public GString MistnostKod
        {
            get { return GString.Parse(Data.mistnost_kod, 8, true); }
        }
        [Field]
        public GString BudovaNaz
        {
            get { return GString.Parse(Data.budova_naz, 50, true); }
        }
        [Field]
        public GString SegmentNaz
        {
            get { return GString.Parse(Data.segment_naz, 50, true); }
        }
        [Field]
        public GString MistnostNaz
        {
            get { return GString.Parse(Data.mistnost_naz, 50, true); }
        }
        [Field]
        public GString IxsSpi
        {
            get { return GString.Parse(Data.ixs_spi, 12, true); }
        }

        protected override void InternalClear()
        {
            Data = new Dto();
        }
        #endregion ------------------------------ base ------------------------------------
        #region ------------------------------ Filter-methods ------------------------------------

        [Filter(FilterColumn = "ixs_ulm")]
        public GBaseFilter<GString> FilterIxsUlm
        {
            set { m_FilterIxsUlm = CheckNullFilter(value); }
            get { return m_FilterIxsUlm; }
        }

        [Filter(FilterColumn = "aktivita")]
        public GBaseFilter<GInt16> FilterAktivita
        {
            set { m_FilterAktivita = CheckNullFilter(value); }
            get { return m_FilterAktivita; }
        }

        [Filter(FilterColumn = "mistnost_kod")]
        public GBaseFilter<GString> FilterMistnostKod
        {
            set { m_FilterMistnostKod = CheckNullFilter(value); }
            get { return m_FilterMistnostKod; }
        }

        [Filter(FilterColumn = "budova_kod")]
        public GBaseFilter<GString> FilterBudovaKod
        {
            set { m_FilterBudovaKod = CheckNullFilter(value); }
            get { return m_FilterBudovaKod; }
        }

        [Filter(FilterColumn = "segment_kod")]
        public GBaseFilter<GString> FilterSegmentKod
        {
            set { m_FilterSegmentKod = CheckNullFilter(value); }
            get { return m_FilterSegmentKod; }
        }

        [Filter(FilterColumn = "kod_tyu")]
        public GBaseFilter<GInt16> FilterKodTyu
        {
            set { m_FilterKodTyu = CheckNullFilter(value); }
            get { return m_FilterKodTyu; }
        }

        [Filter(FilterColumn = "ixs_spi")]
        public GBaseFilter<GString> FilterIxsSpi
        {
            set { m_FilterIxsSpi = CheckNullFilter(value); }
            get { return m_FilterIxsSpi; }
        }

        [Filter(FilterColumn = "popis")]
        public GBaseFilter<GString> FilterPopis
        {
            set { m_FilterPopis = CheckNullFilter(value); }
            get { return m_FilterPopis; }
        }

        protected virtual GFilter<FilterSpisulm>[] GetFilters()
        {
            return new GFilter<FilterSpisulm>[]
			{
                new GFilter<FilterSpisulm, GString>(FilterSpisulm.IxsUlm, FilterIxsUlm),
                new GFilter<FilterSpisulm, GInt16>(FilterSpisulm.Aktivita, FilterAktivita),
                new GFilter<FilterSpisulm, GString>(FilterSpisulm.MistnostKod, FilterMistnostKod),
                new GFilter<FilterSpisulm, GString>(FilterSpisulm.BudovaKod, FilterBudovaKod),
                new GFilter<FilterSpisulm, GString>(FilterSpisulm.SegmentKod, FilterSegmentKod),
                new GFilter<FilterSpisulm, GInt16>(FilterSpisulm.KodTyu, FilterKodTyu),
                new GFilter<FilterSpisulm, GString>(FilterSpisulm.IxsSpi, FilterIxsSpi),
                new GFilter<FilterSpisulm, GString>(FilterSpisulm.Popis, FilterPopis)
			};
        }
        #endregion ------------------------------ Filter-methods ------------------------------------

        #region ------- simple access / without Read methods ------------

        public override IGAppLogicDataRequest CreateRequest()
        {
            return new GAppLogicDataRequest<GFilter<FilterSpisulm>>() { Filters = GetFilters() };
        }

        protected override DataTable ReadDbData()
        {
            return ReadDbDataFiltered(GetFilters());
        }


        public GSpisulmDataSet.SeznamDataTable ReadData(params GFilter<FilterSpisulm>[] filters)
        {
            return ReadDbDataFiltered(GFilter<FilterSpisulm>.JoinFilters(GetFilters(), filters));
        }

        protected virtual GSpisulmDataSet.SeznamDataTable ReadDbDataFiltered(params GFilter<FilterSpisulm>[] filters)
        {
            try
            {
                OnDbReadStart();
                return Reader.GetData(filters.Shrink());
            }
            finally
            {
                OnDbReadEnd();
            }
        }


        public override IGAppLogicData ReadData(IGAppLogicDataRequest c)
        {
            return ReadData((GAppLogicDataRequest<GFilter<FilterSpisulm>>)c);
        }

        public virtual GAppLogicData<Dto> ReadData(GAppLogicDataRequest<GFilter<FilterSpisulm>> c)
        {
            return new GAppLogicData<Dto>(c, ReadDbDataFiltered(c.Filters).ToDtoList<Dto>());
        }

        #endregion ------- simple access / without Read methods ------------

        #region ------- read data -------------------------------
        protected override void InternalSetData(DataRow row)
        {
            GSpisulmDataSet.SeznamRow oRow = (GSpisulmDataSet.SeznamRow)row;

            Data.ixs_ulm = oRow.ixs_ulm.Trimmed;
            Data.aktivita = oRow.aktivita;
            Data.popis = oRow.popis.Trimmed;
            Data.kod_tyu = oRow.kod_tyu;
            Data.budova_kod = oRow.budova_kod.Trimmed;
            Data.segment_kod = oRow.segment_kod.Trimmed;
            Data.mistnost_kod = oRow.mistnost_kod.Trimmed;
            Data.budova_naz = oRow.budova_naz.Trimmed;
            Data.segment_naz = oRow.segment_naz.Trimmed;
            Data.mistnost_naz = oRow.mistnost_naz.Trimmed;
            Data.ixs_spi = oRow.ixs_spi.Trimmed;
        }

        public void CopyFrom(GReaderSpiSpisulm from)
        {
            Data = from.Data;
        }
        #endregion ------- read data -------------------------------

        #region -------------------- set ------------------------
        // Nastavit hodnoty pro další operace, neprovádí se test existence v db, neprovádí se čtení
        public bool SetValidData(GString ixs_ulm, GInt16 aktivita, GString popis, GInt16 kod_tyu, GString budova_kod, GString segment_kod, GString mistnost_kod, GString budova_naz, GString segment_naz, GString mistnost_naz, GString ixs_spi)
        {
            if (ixs_ulm == null || ((GDbType)ixs_ulm).IsNull)
            {
                base.Clear();
                return false;
            }

            Data.ixs_ulm = ixs_ulm;
            Data.aktivita = aktivita;
            Data.popis = popis;
            Data.kod_tyu = kod_tyu;
            Data.budova_kod = budova_kod;
            Data.segment_kod = segment_kod;
            Data.mistnost_kod = mistnost_kod;
            Data.budova_naz = budova_naz;
            Data.segment_naz = segment_naz;
            Data.mistnost_naz = mistnost_naz;
            Data.ixs_spi = ixs_spi;

            m_bDataValid = true;
            return true;
        }

        // zjistí existenci v db s danými klíči, pokud existuje, načtou se, jinak se vyčistí
        // vrací nově platnost dat
        public bool SetValidData(GString ixs_ulm)
        {
            if (ixs_ulm == null || ((GDbType)ixs_ulm).IsNull)
            {
                Clear();
                return false;
            }
            // pokud jsou data platná a klíče jsou stejné, dotaz do databáze se neprovádí
            if (DataValid && ixs_ulm.Equals(Data.ixs_ulm))
                return true;

            GSpisulmDataSet.SeznamDataTable t = ReadDbDataFiltered(
		new GFilter<FilterSpisulm>(FilterSpisulm.IxsUlm, ixs_ulm));
            return SetValidData(t);
        }

        // interface pro metody GetShortDescription a UpdateDataFromKeys v ovladacich
        public override void SetValidDataFromKeys(String[] keys)
        {
            SetValidData(GString.Parse(keys[0]));
        }
        #endregion -------------------- set ------------------------

        #region ------------- data object / data -------------

		public override object Verify(object o)
		{
			return Verify((Dto)o);
		}

		public virtual Dto Verify(Dto o)
        {
            SetValidData(o.ixs_ulm);
            return Data;
        }

        // Pevně daný seznam sloupců, pro generování metod použitých v DataReader (metody Verify, GetData)
        // pro získání obsahu DTO
        public class Dto : IGDto
        {
            [GKey] public GString ixs_ulm;
            public GInt16 aktivita;
            public GString popis;
            public GInt16 kod_tyu;
            public GString budova_kod;
            public GString segment_kod;
            public GString mistnost_kod;
            public GString budova_naz;
            public GString segment_naz;
            public GString mistnost_naz;
            public GString ixs_spi;
        };
        #endregion ------------- data object -------------
    }
}
