namespace Telvovio.Spi.Client {
    using System;
    using System.CodeDom.Compiler;
    using System.Data;
    using Telvovio.General;
    using Telvovio.General.ApplicationClient;
    using Telvovio.General.ApplicationInterface;
    using Telvovio.General.GeneratedBy;
    using Telvovio.Spi.Interface;
    
    
    [GeneratedCodeAttribute("GALClientGenerator482", "524.30.0.0")]
    [GDataReader.FieldAttribute("ixs_ska", IsKey=true)]
    [GDataReader.FieldAttribute("ixs_spi")]
    [GDataReader.FieldAttribute("nazev")]
    [GDataReader.FieldAttribute("nazev_add", 23120221, 150)]
    [GDataReader.FieldAttribute("dat_zmena", 23120230, 120)]
    [GDataReader.FieldAttribute("skar_znak", 23120228, 50)]
    [GDataReader.FieldAttribute("priz_skar")]
    [GDataReader.FieldAttribute("priz_ske")]
    [GDataReader.FieldAttribute("nazev_rf", 23120229, 100)]
    [GDataReader.FieldAttribute("priz_mimskr")]
    [GDataReader.FieldAttribute("rok_skartace")]
    [GDataReader.FieldAttribute("aktivita")]
    [GDataReader.FieldAttribute("ixs_esu")]
    [GDataReader.FieldAttribute("zmenu_prov")]
    [GDataReader.FilterAttribute("nazev")]
    [GDataReader.FilterAttribute("ixs_spi")]
    [GDataReader.FilterAttribute("ixs_ska")]
    [GDataReader.FilterAttribute("priz_skar")]
    [GDataReader.FilterAttribute("priz_mimskr")]
    [GDataReader.FilterAttribute("aktivita", DefaultValue=100)]
    [GDataReader.FilterAttribute("PouzeSNesmazanymObsahem", FilterType=typeof(GBoolean), IsValueFilter=true, DefaultValue=false)]
    [GDataReader.DataSourceAttribute(typeof(IGSpisska), typeof(GSpisskaDataSet.SeznamDataTable), typeof(FilterSpisska))]
    public class GReaderSpisska : GDataReader, GALClientGenerator482 {
        
        private IGSpisska m_Reader;
        
        public GReaderSpisska.Dto Data = new GReaderSpisska.Dto();
        
        private GBaseFilter<GString> m_FilterNazev = new GBaseFilter<GString>();
        
        private GBaseFilter<GString> m_FilterIxsSpi = new GBaseFilter<GString>();
        
        private GBaseFilter<GString> m_FilterIxsSka = new GBaseFilter<GString>();
        
        private GBaseFilter<GInt16> m_FilterPrizSkar = new GBaseFilter<GInt16>();
        
        private GBaseFilter<GInt16> m_FilterPrizMimskr = new GBaseFilter<GInt16>();
        
        private GBaseFilter<GInt16> m_FilterAktivita = new GBaseFilter<GInt16>(((GInt16)(((short)(100)))));
        
        private GValueFilter<GBoolean> m_FilterPouzeSNesmazanymObsahem = new GValueFilter<GBoolean>(((GBoolean)(false)));
        
        public GReaderSpisska(GUserProcess userProcess) : 
                base(userProcess) {
        }
        
        protected virtual IGSpisska Reader {
            get {
                if ((this.m_Reader == null)) {
                    this.m_Reader = ((IGSpisska)(this.UserProcess.CreateObject(typeof(IGSpisska))));
                }
                return this.m_Reader;
            }
            set {
                this.m_Reader = value;
            }
        }
        
        public override object GetDto() {
            return Data;
        }


        [GDataReader.FieldAttribute(IsKey=true)]
        public GString IxsSka {
            get {
                return GString.Parse(Data.ixs_ska, ((ushort)(12)));
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GString IxsSpi {
            get {
                return GString.Parse(Data.ixs_spi, ((ushort)(12)));
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GString Nazev {
            get {
                return GString.Parse(Data.nazev, ((ushort)(100)));
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GString NazevAdd {
            get {
                return GString.Parse(Data.nazev_add, ((ushort)(254)));
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GDateTime DatZmena {
            get {
                return GDateTime.Parse(Data.dat_zmena);
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GString SkarZnak {
            get {
                return GString.Parse(Data.skar_znak, ((ushort)(2)));
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GInt16 PrizSkar {
            get {
                return GInt16.Parse(Data.priz_skar);
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GInt16 PrizSke {
            get {
                return GInt16.Parse(Data.priz_ske);
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GString NazevRf {
            get {
                return GString.Parse(Data.nazev_rf, ((ushort)(254)));
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GInt16 PrizMimskr {
            get {
                return GInt16.Parse(Data.priz_mimskr);
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GInt16 RokSkartace {
            get {
                return GInt16.Parse(Data.rok_skartace);
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GInt16 Aktivita {
            get {
                return GInt16.Parse(Data.aktivita);
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GString IxsEsu {
            get {
                return GString.Parse(Data.ixs_esu, ((ushort)(12)));
            }
        }
        
        [GDataReader.FieldAttribute()]
        public GString ZmenuProv {
            get {
                return GString.Parse(Data.zmenu_prov, ((ushort)(12)));
            }
        }
        
        protected override void InternalClear() {
            Data = new GReaderSpisska.Dto();
        }

        [GDataReader.FilterAttribute(FilterColumn="nazev")]
        public GBaseFilter<GString> FilterNazev {
            get {
                return m_FilterNazev;
            }
            set {
                m_FilterNazev = GAppLogicClient.CheckNullFilter(value);
            }
        }
        
        [GDataReader.FilterAttribute(FilterColumn="ixs_spi")]
        public GBaseFilter<GString> FilterIxsSpi {
            get {
                return m_FilterIxsSpi;
            }
            set {
                m_FilterIxsSpi = GAppLogicClient.CheckNullFilter(value);
            }
        }
        
        [GDataReader.FilterAttribute(FilterColumn="ixs_ska")]
        public GBaseFilter<GString> FilterIxsSka {
            get {
                return m_FilterIxsSka;
            }
            set {
                m_FilterIxsSka = GAppLogicClient.CheckNullFilter(value);
            }
        }
        
        [GDataReader.FilterAttribute(FilterColumn="priz_skar")]
        public GBaseFilter<GInt16> FilterPrizSkar {
            get {
                return m_FilterPrizSkar;
            }
            set {
                m_FilterPrizSkar = GAppLogicClient.CheckNullFilter(value);
            }
        }
        
        [GDataReader.FilterAttribute(FilterColumn="priz_mimskr")]
        public GBaseFilter<GInt16> FilterPrizMimskr {
            get {
                return m_FilterPrizMimskr;
            }
            set {
                m_FilterPrizMimskr = GAppLogicClient.CheckNullFilter(value);
            }
        }
        
        [GDataReader.FilterAttribute(FilterColumn="aktivita")]
        public GBaseFilter<GInt16> FilterAktivita {
            get {
                return m_FilterAktivita;
            }
            set {
                m_FilterAktivita = GAppLogicClient.CheckNullFilter(value);
            }
        }
        
        [GDataReader.FilterAttribute(FilterColumn="PouzeSNesmazanymObsahem")]
        public GValueFilter<GBoolean> FilterPouzeSNesmazanymObsahem {
            get {
                return m_FilterPouzeSNesmazanymObsahem;
            }
            set {
                m_FilterPouzeSNesmazanymObsahem = GAppLogicClient.CheckNullFilter(value);
            }
        }
        
        protected virtual GFilter<FilterSpisska>[] GetFilters() {
            return new GFilter<FilterSpisska>[] {
                    new GFilter<FilterSpisska, GString>(FilterSpisska.FilterNazev, FilterNazev),
                    new GFilter<FilterSpisska, GString>(FilterSpisska.FilterIxsSpi, FilterIxsSpi),
                    new GFilter<FilterSpisska, GString>(FilterSpisska.FilterIxsSka, FilterIxsSka),
                    new GFilter<FilterSpisska, GInt16>(FilterSpisska.FilterPrizSkar, FilterPrizSkar),
                    new GFilter<FilterSpisska, GInt16>(FilterSpisska.FilterPrizMimskr, FilterPrizMimskr),
                    new GFilter<FilterSpisska, GInt16>(FilterSpisska.FilterAktivita, FilterAktivita),
                    new GFilter<FilterSpisska, GBoolean>(FilterSpisska.FilterPouzeSNesmazanymObsahem, FilterPouzeSNesmazanymObsahem)};
        }
        
        public override IGAppLogicDataRequest CreateRequest() {
            return new GAppLogicDataRequest<GFilter<FilterSpisska>>() {
                        Filters = GetFilters()};
        }
        
        protected override DataTable ReadDbData() {
            return this.ReadDbDataFiltered(GetFilters());
        }
        
        public GSpisskaDataSet.SeznamDataTable ReadData(params GFilter<FilterSpisska>[] filters) {
            return ReadDbDataFiltered(GFilter<FilterSpisska>.JoinFilters(GetFilters(), filters));
        }
        
        protected virtual GSpisskaDataSet.SeznamDataTable ReadDbDataFiltered(params GFilter<FilterSpisska>[] filters) {
            try {
                this.OnDbReadStart();
                GSpisskaDataSet.SeznamDataTable res = this.Reader.GetData(GFilterExtensions.Shrink(filters));
                return res;
            }
            finally {
                this.OnDbReadEnd();
            }
        }
        
        public override IGAppLogicData ReadData(IGAppLogicDataRequest c) {
            return this.ReadData(((GAppLogicDataRequest<GFilter<FilterSpisska>>)(c)));
        }
        
        public virtual GAppLogicData<GReaderSpisska.Dto> ReadData(GAppLogicDataRequest<GFilter<FilterSpisska>> c) {
            return new GAppLogicData<GReaderSpisska.Dto>(c, GDtoConverter.ToDtoList< GReaderSpisska.Dto>(this.ReadDbDataFiltered(c.Filters)));
        }
        
        protected override void InternalSetData(DataRow row) {
            GSpisskaDataSet.SeznamRow rowtyped = ((GSpisskaDataSet.SeznamRow)(row));
            this.Data.ixs_ska = rowtyped.ixs_ska.Trimmed;
            this.Data.ixs_spi = rowtyped.ixs_spi.Trimmed;
            this.Data.nazev = rowtyped.nazev.Trimmed;
            this.Data.nazev_add = rowtyped.nazev_add.Trimmed;
            this.Data.dat_zmena = rowtyped.dat_zmena;
            this.Data.skar_znak = rowtyped.skar_znak.Trimmed;
            this.Data.priz_skar = rowtyped.priz_skar;
            this.Data.priz_ske = rowtyped.priz_ske;
            this.Data.nazev_rf = rowtyped.nazev_rf.Trimmed;
            this.Data.priz_mimskr = rowtyped.priz_mimskr;
            this.Data.rok_skartace = rowtyped.rok_skartace;
            this.Data.aktivita = rowtyped.aktivita;
            this.Data.ixs_esu = rowtyped.ixs_esu.Trimmed;
            this.Data.zmenu_prov = rowtyped.zmenu_prov.Trimmed;
        }
        
        protected override void InternalSetData(IGDto dto) {
            throw new NotSupportedException();
        }
        
        public void CopyFrom(GReaderSpisska from) {
            Data = from.Data;
        }
        
        public bool SetValidData(GString ixs_ska, GString ixs_spi, GString nazev, GString nazev_add, GDateTime dat_zmena, GString skar_znak, GInt16 priz_skar, GInt16 priz_ske, GString nazev_rf, GInt16 priz_mimskr, GInt16 rok_skartace, GInt16 aktivita, GString ixs_esu, GString zmenu_prov) {
            if (((ixs_ska == null) 
                        || ixs_ska.IsNull)) {
                Clear();
                return false;
            }
            Data.ixs_ska = ixs_ska;
            Data.ixs_spi = ixs_spi;
            Data.nazev = nazev;
            Data.nazev_add = nazev_add;
            Data.dat_zmena = dat_zmena;
            Data.skar_znak = skar_znak;
            Data.priz_skar = priz_skar;
            Data.priz_ske = priz_ske;
            Data.nazev_rf = nazev_rf;
            Data.priz_mimskr = priz_mimskr;
            Data.rok_skartace = rok_skartace;
            Data.aktivita = aktivita;
            Data.ixs_esu = ixs_esu;
            Data.zmenu_prov = zmenu_prov;
            m_bDataValid = true;
            return true;
        }
        
        public bool SetValidData(GString ixs_ska) {
            if (((ixs_ska == null) 
                        || ixs_ska.IsNull)) {
                Clear();
                return false;
            }
            if ((this.DataValid && ixs_ska.Equals(Data.ixs_ska))) {
                return true;
            }
            GSpisskaDataSet.SeznamDataTable data = this.ReadDbDataFiltered(new GFilter<FilterSpisska>(FilterSpisska.FilterIxsSka, ixs_ska));
            return base.SetValidData(data);
        }

        public override void SetValidDataFromKeys(string[] keys) {
            SetValidData(GString.Parse(keys[0]));
        }
        
        public override object Verify(object o) {
            return Verify((GReaderSpisska.Dto)o);
        }
        
        public virtual GReaderSpisska.Dto Verify(GReaderSpisska.Dto o) {
            SetValidData(o.ixs_ska);
            return Data;
        }
        
        public class Dto : IGDto {
            [GKey()]
            public GString ixs_ska;
            
            public GString ixs_spi;
            
            public GString nazev;
            
            public GString nazev_add;
            
            public GDateTime dat_zmena;
            
            public GString skar_znak;
            
            public GInt16 priz_skar;
            
            public GInt16 priz_ske;
            
            public GString nazev_rf;
            
            public GInt16 priz_mimskr;
            
            public GInt16 rok_skartace;
            
            public GInt16 aktivita;
            
            public GString ixs_esu;
            
            public GString zmenu_prov;
        }
    }
}
