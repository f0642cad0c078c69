namespace Telvovio.Spi.Client {
    /// <summary>
    ///   Třída prostředků se zadaným typem pro vyhledání lokalizovaných řetězců atp.
    /// </summary>
    // Tato třída byla generována automaticky třídou StronglyTypedResourceBuilder
    // pomocí nástroje jako ResGen nebo Visual Studio.
    // Řádek znovu vygenerován vykonáním ResGen s možností /str nebo sestavením projektu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Vrací na základě ResourceManager mezipaměti uloženou v této třídě.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = Telvovio.General.GResources.GetResourceManagerBase("Telvovio.Spi.Client.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše aktuální vlastnost CurrentUICulture aktuálního
        ///   vlákna pro všechna vyhledávání prostředků pomocí této třídy prostředků.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _23120001 {
            get {
                return ResourceManager.GetString("23120001", resourceCulture);
            }
        }
        
        internal static string _23120002 {
            get {
                return ResourceManager.GetString("23120002", resourceCulture);
            }
        }
        
        internal static string _23120003 {
            get {
                return ResourceManager.GetString("23120003", resourceCulture);
            }
        }
        
        internal static string _23120004 {
            get {
                return ResourceManager.GetString("23120004", resourceCulture);
            }
        }
        
        internal static string _23120005 {
            get {
                return ResourceManager.GetString("23120005", resourceCulture);
            }
        }
        
        internal static string _23120006 {
            get {
                return ResourceManager.GetString("23120006", resourceCulture);
            }
        }
        
        internal static string _23120011 {
            get {
                return ResourceManager.GetString("23120011", resourceCulture);
            }
        }
        
        internal static string _23120012 {
            get {
                return ResourceManager.GetString("23120012", resourceCulture);
            }
        }
        
        internal static string _23120013 {
            get {
                return ResourceManager.GetString("23120013", resourceCulture);
            }
        }
        
        internal static string _23120014 {
            get {
                return ResourceManager.GetString("23120014", resourceCulture);
            }
        }
        
        internal static string _23120017 {
            get {
                return ResourceManager.GetString("23120017", resourceCulture);
            }
        }
        
        internal static string _23120018 {
            get {
                return ResourceManager.GetString("23120018", resourceCulture);
            }
        }
        
        internal static string _23120019 {
            get {
                return ResourceManager.GetString("23120019", resourceCulture);
            }
        }
        
        internal static string _23120020 {
            get {
                return ResourceManager.GetString("23120020", resourceCulture);
            }
        }
        
        internal static string _23120021 {
            get {
                return ResourceManager.GetString("23120021", resourceCulture);
            }
        }
        
        internal static string _23120022 {
            get {
                return ResourceManager.GetString("23120022", resourceCulture);
            }
        }
        
        internal static string _23120025 {
            get {
                return ResourceManager.GetString("23120025", resourceCulture);
            }
        }
        
        internal static string _23120026 {
            get {
                return ResourceManager.GetString("23120026", resourceCulture);
            }
        }
        
        internal static string _23120027 {
            get {
                return ResourceManager.GetString("23120027", resourceCulture);
            }
        }
        
        internal static string _23120028 {
            get {
                return ResourceManager.GetString("23120028", resourceCulture);
            }
        }
        
        internal static string _23120029 {
            get {
                return ResourceManager.GetString("23120029", resourceCulture);
            }
        }
        
        internal static string _23120032 {
            get {
                return ResourceManager.GetString("23120032", resourceCulture);
            }
        }
        
        internal static string _23120033 {
            get {
                return ResourceManager.GetString("23120033", resourceCulture);
            }
        }
        
        internal static string _23120034 {
            get {
                return ResourceManager.GetString("23120034", resourceCulture);
            }
        }
        
        internal static string _23120035 {
            get {
                return ResourceManager.GetString("23120035", resourceCulture);
            }
        }
        
        internal static string _23120036 {
            get {
                return ResourceManager.GetString("23120036", resourceCulture);
            }
        }
        
        internal static string _23120037 {
            get {
                return ResourceManager.GetString("23120037", resourceCulture);
            }
        }
        
        internal static string _23120038 {
            get {
                return ResourceManager.GetString("23120038", resourceCulture);
            }
        }
        
        internal static string _23120039 {
            get {
                return ResourceManager.GetString("23120039", resourceCulture);
            }
        }
        
        internal static string _23120040 {
            get {
                return ResourceManager.GetString("23120040", resourceCulture);
            }
        }
        
        internal static string _23120045 {
            get {
                return ResourceManager.GetString("23120045", resourceCulture);
            }
        }
        
        internal static string _23120046 {
            get {
                return ResourceManager.GetString("23120046", resourceCulture);
            }
        }
        
        internal static string _23120047 {
            get {
                return ResourceManager.GetString("23120047", resourceCulture);
            }
        }
        
        internal static string _23120048 {
            get {
                return ResourceManager.GetString("23120048", resourceCulture);
            }
        }
        
        internal static string _23120053 {
            get {
                return ResourceManager.GetString("23120053", resourceCulture);
            }
        }
        
        internal static string _23120059 {
            get {
                return ResourceManager.GetString("23120059", resourceCulture);
            }
        }
        
        internal static string _23120060 {
            get {
                return ResourceManager.GetString("23120060", resourceCulture);
            }
        }
        
        internal static string _23120063 {
            get {
                return ResourceManager.GetString("23120063", resourceCulture);
            }
        }
        
        internal static string _23120064 {
            get {
                return ResourceManager.GetString("23120064", resourceCulture);
            }
        }
        
        internal static string _23120065 {
            get {
                return ResourceManager.GetString("23120065", resourceCulture);
            }
        }
        
        internal static string _23120066 {
            get {
                return ResourceManager.GetString("23120066", resourceCulture);
            }
        }
        
        internal static string _23120067 {
            get {
                return ResourceManager.GetString("23120067", resourceCulture);
            }
        }
        
        internal static string _23120068 {
            get {
                return ResourceManager.GetString("23120068", resourceCulture);
            }
        }
        
        internal static string _23120069 {
            get {
                return ResourceManager.GetString("23120069", resourceCulture);
            }
        }
        
        internal static string _23120070 {
            get {
                return ResourceManager.GetString("23120070", resourceCulture);
            }
        }
        
        internal static string _23120071 {
            get {
                return ResourceManager.GetString("23120071", resourceCulture);
            }
        }
        
        internal static string _23120072 {
            get {
                return ResourceManager.GetString("23120072", resourceCulture);
            }
        }
        
        internal static string _23120073 {
            get {
                return ResourceManager.GetString("23120073", resourceCulture);
            }
        }
        
        internal static string _23120074 {
            get {
                return ResourceManager.GetString("23120074", resourceCulture);
            }
        }
        
        internal static string _23120075 {
            get {
                return ResourceManager.GetString("23120075", resourceCulture);
            }
        }
        
        internal static string _23120076 {
            get {
                return ResourceManager.GetString("23120076", resourceCulture);
            }
        }
        
        internal static string _23120077 {
            get {
                return ResourceManager.GetString("23120077", resourceCulture);
            }
        }
        
        internal static string _23120079 {
            get {
                return ResourceManager.GetString("23120079", resourceCulture);
            }
        }
        
        internal static string _23120080 {
            get {
                return ResourceManager.GetString("23120080", resourceCulture);
            }
        }
        
        internal static string _23120081 {
            get {
                return ResourceManager.GetString("23120081", resourceCulture);
            }
        }
        
        internal static string _23120082 {
            get {
                return ResourceManager.GetString("23120082", resourceCulture);
            }
        }
        
        internal static string _23120083 {
            get {
                return ResourceManager.GetString("23120083", resourceCulture);
            }
        }
        
        internal static string _23120085 {
            get {
                return ResourceManager.GetString("23120085", resourceCulture);
            }
        }
        
        internal static string _23120086 {
            get {
                return ResourceManager.GetString("23120086", resourceCulture);
            }
        }
        
        internal static string _23120087 {
            get {
                return ResourceManager.GetString("23120087", resourceCulture);
            }
        }
        
        internal static string _23120089 {
            get {
                return ResourceManager.GetString("23120089", resourceCulture);
            }
        }
        
        internal static string _23120090 {
            get {
                return ResourceManager.GetString("23120090", resourceCulture);
            }
        }
        
        internal static string _23120093 {
            get {
                return ResourceManager.GetString("23120093", resourceCulture);
            }
        }
        
        internal static string _23120099 {
            get {
                return ResourceManager.GetString("23120099", resourceCulture);
            }
        }
        
        internal static string _23120101 {
            get {
                return ResourceManager.GetString("23120101", resourceCulture);
            }
        }
        
        internal static string _23120102 {
            get {
                return ResourceManager.GetString("23120102", resourceCulture);
            }
        }
        
        internal static string _23120103 {
            get {
                return ResourceManager.GetString("23120103", resourceCulture);
            }
        }
        
        internal static string _23120104 {
            get {
                return ResourceManager.GetString("23120104", resourceCulture);
            }
        }
        
        internal static string _23120105 {
            get {
                return ResourceManager.GetString("23120105", resourceCulture);
            }
        }
        
        internal static string _23120106 {
            get {
                return ResourceManager.GetString("23120106", resourceCulture);
            }
        }
        
        internal static string _23120107 {
            get {
                return ResourceManager.GetString("23120107", resourceCulture);
            }
        }
        
        internal static string _23120108 {
            get {
                return ResourceManager.GetString("23120108", resourceCulture);
            }
        }
        
        internal static string _23120112 {
            get {
                return ResourceManager.GetString("23120112", resourceCulture);
            }
        }
        
        internal static string _23120115 {
            get {
                return ResourceManager.GetString("23120115", resourceCulture);
            }
        }
        
        internal static string _23120116 {
            get {
                return ResourceManager.GetString("23120116", resourceCulture);
            }
        }
        
        internal static string _23120117 {
            get {
                return ResourceManager.GetString("23120117", resourceCulture);
            }
        }
        
        internal static string _23120118 {
            get {
                return ResourceManager.GetString("23120118", resourceCulture);
            }
        }
        
        internal static string _23120119 {
            get {
                return ResourceManager.GetString("23120119", resourceCulture);
            }
        }
        
        internal static string _23120120 {
            get {
                return ResourceManager.GetString("23120120", resourceCulture);
            }
        }
        
        internal static string _23120121 {
            get {
                return ResourceManager.GetString("23120121", resourceCulture);
            }
        }
        
        internal static string _23120122 {
            get {
                return ResourceManager.GetString("23120122", resourceCulture);
            }
        }
        
        internal static string _23120123 {
            get {
                return ResourceManager.GetString("23120123", resourceCulture);
            }
        }
        
        internal static string _23120125 {
            get {
                return ResourceManager.GetString("23120125", resourceCulture);
            }
        }
        
        internal static string _23120127 {
            get {
                return ResourceManager.GetString("23120127", resourceCulture);
            }
        }
        
        internal static string _23120128 {
            get {
                return ResourceManager.GetString("23120128", resourceCulture);
            }
        }
        
        internal static string _23120129 {
            get {
                return ResourceManager.GetString("23120129", resourceCulture);
            }
        }
        
        internal static string _23120130 {
            get {
                return ResourceManager.GetString("23120130", resourceCulture);
            }
        }
        
        internal static string _23120132 {
            get {
                return ResourceManager.GetString("23120132", resourceCulture);
            }
        }
        
        internal static string _23120136 {
            get {
                return ResourceManager.GetString("23120136", resourceCulture);
            }
        }
        
        internal static string _23120138 {
            get {
                return ResourceManager.GetString("23120138", resourceCulture);
            }
        }
        
        internal static string _23120140 {
            get {
                return ResourceManager.GetString("23120140", resourceCulture);
            }
        }
        
        internal static string _23120141 {
            get {
                return ResourceManager.GetString("23120141", resourceCulture);
            }
        }
        
        internal static string _23120145 {
            get {
                return ResourceManager.GetString("23120145", resourceCulture);
            }
        }
        
        internal static string _23120146 {
            get {
                return ResourceManager.GetString("23120146", resourceCulture);
            }
        }
        
        internal static string _23120147 {
            get {
                return ResourceManager.GetString("23120147", resourceCulture);
            }
        }
        
        internal static string _23120149 {
            get {
                return ResourceManager.GetString("23120149", resourceCulture);
            }
        }
        
        internal static string _23120150 {
            get {
                return ResourceManager.GetString("23120150", resourceCulture);
            }
        }
        
        internal static string _23120151 {
            get {
                return ResourceManager.GetString("23120151", resourceCulture);
            }
        }
        
        internal static string _23120154 {
            get {
                return ResourceManager.GetString("23120154", resourceCulture);
            }
        }
        
        internal static string _23120155 {
            get {
                return ResourceManager.GetString("23120155", resourceCulture);
            }
        }
        
        internal static string _23120158 {
            get {
                return ResourceManager.GetString("23120158", resourceCulture);
            }
        }
        
        internal static string _23120159 {
            get {
                return ResourceManager.GetString("23120159", resourceCulture);
            }
        }
        
        internal static string _23120160 {
            get {
                return ResourceManager.GetString("23120160", resourceCulture);
            }
        }
        
        internal static string _23120161 {
            get {
                return ResourceManager.GetString("23120161", resourceCulture);
            }
        }
        
        internal static string _23120162 {
            get {
                return ResourceManager.GetString("23120162", resourceCulture);
            }
        }
        
        internal static string _23120163 {
            get {
                return ResourceManager.GetString("23120163", resourceCulture);
            }
        }
        
        internal static string _23120164 {
            get {
                return ResourceManager.GetString("23120164", resourceCulture);
            }
        }
        
        internal static string _23120169 {
            get {
                return ResourceManager.GetString("23120169", resourceCulture);
            }
        }
        
        internal static string _23120170 {
            get {
                return ResourceManager.GetString("23120170", resourceCulture);
            }
        }
        
        internal static string _23120171 {
            get {
                return ResourceManager.GetString("23120171", resourceCulture);
            }
        }
        
        internal static string _23120172 {
            get {
                return ResourceManager.GetString("23120172", resourceCulture);
            }
        }
        
        internal static string _23120174 {
            get {
                return ResourceManager.GetString("23120174", resourceCulture);
            }
        }
        
        internal static string _23120175 {
            get {
                return ResourceManager.GetString("23120175", resourceCulture);
            }
        }
        
        internal static string _23120176 {
            get {
                return ResourceManager.GetString("23120176", resourceCulture);
            }
        }
        
        internal static string _23120177 {
            get {
                return ResourceManager.GetString("23120177", resourceCulture);
            }
        }
        
        internal static string _23120178 {
            get {
                return ResourceManager.GetString("23120178", resourceCulture);
            }
        }
        
        internal static string _23120179 {
            get {
                return ResourceManager.GetString("23120179", resourceCulture);
            }
        }
        
        internal static string _23120180 {
            get {
                return ResourceManager.GetString("23120180", resourceCulture);
            }
        }
        
        internal static string _23120181 {
            get {
                return ResourceManager.GetString("23120181", resourceCulture);
            }
        }
        
        internal static string _23120182 {
            get {
                return ResourceManager.GetString("23120182", resourceCulture);
            }
        }
        
        internal static string _23120183 {
            get {
                return ResourceManager.GetString("23120183", resourceCulture);
            }
        }
        
        internal static string _23120184 {
            get {
                return ResourceManager.GetString("23120184", resourceCulture);
            }
        }
        
        internal static string _23120185 {
            get {
                return ResourceManager.GetString("23120185", resourceCulture);
            }
        }
        
        internal static string _23120186 {
            get {
                return ResourceManager.GetString("23120186", resourceCulture);
            }
        }
        
        internal static string _23120187 {
            get {
                return ResourceManager.GetString("23120187", resourceCulture);
            }
        }
        
        internal static string _23120188 {
            get {
                return ResourceManager.GetString("23120188", resourceCulture);
            }
        }
        
        internal static string _23120189 {
            get {
                return ResourceManager.GetString("23120189", resourceCulture);
            }
        }
        
        internal static string _23120190 {
            get {
                return ResourceManager.GetString("23120190", resourceCulture);
            }
        }
        
        internal static string _23120191 {
            get {
                return ResourceManager.GetString("23120191", resourceCulture);
            }
        }
        
        internal static string _23120192 {
            get {
                return ResourceManager.GetString("23120192", resourceCulture);
            }
        }
        
        internal static string _23120193 {
            get {
                return ResourceManager.GetString("23120193", resourceCulture);
            }
        }
        
        internal static string _23120194 {
            get {
                return ResourceManager.GetString("23120194", resourceCulture);
            }
        }
        
        internal static string _23120195 {
            get {
                return ResourceManager.GetString("23120195", resourceCulture);
            }
        }
        
        internal static string _23120196 {
            get {
                return ResourceManager.GetString("23120196", resourceCulture);
            }
        }
        
        internal static string _23120197 {
            get {
                return ResourceManager.GetString("23120197", resourceCulture);
            }
        }
        
        internal static string _23120198 {
            get {
                return ResourceManager.GetString("23120198", resourceCulture);
            }
        }
        
        internal static string _23120202 {
            get {
                return ResourceManager.GetString("23120202", resourceCulture);
            }
        }
        
        internal static string _23120203 {
            get {
                return ResourceManager.GetString("23120203", resourceCulture);
            }
        }
        
        internal static string _23120204 {
            get {
                return ResourceManager.GetString("23120204", resourceCulture);
            }
        }
        
        internal static string _23120205 {
            get {
                return ResourceManager.GetString("23120205", resourceCulture);
            }
        }
        
        internal static string _23120206 {
            get {
                return ResourceManager.GetString("23120206", resourceCulture);
            }
        }
        
        internal static string _23120207 {
            get {
                return ResourceManager.GetString("23120207", resourceCulture);
            }
        }
        
        internal static string _23120208 {
            get {
                return ResourceManager.GetString("23120208", resourceCulture);
            }
        }
        
        internal static string _23120209 {
            get {
                return ResourceManager.GetString("23120209", resourceCulture);
            }
        }
        
        internal static string _23120210 {
            get {
                return ResourceManager.GetString("23120210", resourceCulture);
            }
        }
        
        internal static string _23120211 {
            get {
                return ResourceManager.GetString("23120211", resourceCulture);
            }
        }
        
        internal static string _23120212 {
            get {
                return ResourceManager.GetString("23120212", resourceCulture);
            }
        }
        
        internal static string _23120213 {
            get {
                return ResourceManager.GetString("23120213", resourceCulture);
            }
        }
        
        internal static string _23120219 {
            get {
                return ResourceManager.GetString("23120219", resourceCulture);
            }
        }
        
        internal static string _23120221 {
            get {
                return ResourceManager.GetString("23120221", resourceCulture);
            }
        }
        
        internal static string _23120222 {
            get {
                return ResourceManager.GetString("23120222", resourceCulture);
            }
        }
        
        internal static string _23120223 {
            get {
                return ResourceManager.GetString("23120223", resourceCulture);
            }
        }
        
        internal static string _23120224 {
            get {
                return ResourceManager.GetString("23120224", resourceCulture);
            }
        }
        
        internal static string _23120225 {
            get {
                return ResourceManager.GetString("23120225", resourceCulture);
            }
        }
        
        internal static string _23120227 {
            get {
                return ResourceManager.GetString("23120227", resourceCulture);
            }
        }
        
        internal static string _23120228 {
            get {
                return ResourceManager.GetString("23120228", resourceCulture);
            }
        }
        
        internal static string _23120229 {
            get {
                return ResourceManager.GetString("23120229", resourceCulture);
            }
        }
        
        internal static string _23120230 {
            get {
                return ResourceManager.GetString("23120230", resourceCulture);
            }
        }
        
        internal static string _23120231 {
            get {
                return ResourceManager.GetString("23120231", resourceCulture);
            }
        }
        
        internal static string _23120232 {
            get {
                return ResourceManager.GetString("23120232", resourceCulture);
            }
        }
        
        internal static string _23120233 {
            get {
                return ResourceManager.GetString("23120233", resourceCulture);
            }
        }
        
        internal static string _23120234 {
            get {
                return ResourceManager.GetString("23120234", resourceCulture);
            }
        }
        
        internal static string _23120235 {
            get {
                return ResourceManager.GetString("23120235", resourceCulture);
            }
        }
        
        internal static string _23120236 {
            get {
                return ResourceManager.GetString("23120236", resourceCulture);
            }
        }
        
        internal static string _23120237 {
            get {
                return ResourceManager.GetString("23120237", resourceCulture);
            }
        }
        
        internal static string _23120238 {
            get {
                return ResourceManager.GetString("23120238", resourceCulture);
            }
        }
        
        internal static string _23120245 {
            get {
                return ResourceManager.GetString("23120245", resourceCulture);
            }
        }
        
        internal static string _23120246 {
            get {
                return ResourceManager.GetString("23120246", resourceCulture);
            }
        }
        
        internal static string _23120247 {
            get {
                return ResourceManager.GetString("23120247", resourceCulture);
            }
        }
        
        internal static string _23120248 {
            get {
                return ResourceManager.GetString("23120248", resourceCulture);
            }
        }
        
        internal static string _23120249 {
            get {
                return ResourceManager.GetString("23120249", resourceCulture);
            }
        }
        
        internal static string _23120250 {
            get {
                return ResourceManager.GetString("23120250", resourceCulture);
            }
        }
        
        internal static string _23120252 {
            get {
                return ResourceManager.GetString("23120252", resourceCulture);
            }
        }
        
        internal static string _23120253 {
            get {
                return ResourceManager.GetString("23120253", resourceCulture);
            }
        }
        
        internal static string _23120254 {
            get {
                return ResourceManager.GetString("23120254", resourceCulture);
            }
        }
        
        internal static string _23120255 {
            get {
                return ResourceManager.GetString("23120255", resourceCulture);
            }
        }
        
        internal static string _23120256 {
            get {
                return ResourceManager.GetString("23120256", resourceCulture);
            }
        }
        
        internal static string _23120257 {
            get {
                return ResourceManager.GetString("23120257", resourceCulture);
            }
        }
        
        internal static string _23120258 {
            get {
                return ResourceManager.GetString("23120258", resourceCulture);
            }
        }
        
        internal static string _23120259 {
            get {
                return ResourceManager.GetString("23120259", resourceCulture);
            }
        }
        
        internal static string _23120260 {
            get {
                return ResourceManager.GetString("23120260", resourceCulture);
            }
        }
        
        internal static string _23120261 {
            get {
                return ResourceManager.GetString("23120261", resourceCulture);
            }
        }
        
        internal static string _23120262 {
            get {
                return ResourceManager.GetString("23120262", resourceCulture);
            }
        }
        
        internal static string _23120269 {
            get {
                return ResourceManager.GetString("23120269", resourceCulture);
            }
        }
        
        internal static string _23120270 {
            get {
                return ResourceManager.GetString("23120270", resourceCulture);
            }
        }
        
        internal static string _23920004 {
            get {
                return ResourceManager.GetString("23920004", resourceCulture);
            }
        }
        
        internal static string _23920005 {
            get {
                return ResourceManager.GetString("23920005", resourceCulture);
            }
        }
        
        internal static string _23920006 {
            get {
                return ResourceManager.GetString("23920006", resourceCulture);
            }
        }
        
        internal static string _23920007 {
            get {
                return ResourceManager.GetString("23920007", resourceCulture);
            }
        }
        
        internal static string _23920008 {
            get {
                return ResourceManager.GetString("23920008", resourceCulture);
            }
        }
        
        internal static string _23920009 {
            get {
                return ResourceManager.GetString("23920009", resourceCulture);
            }
        }
        
        internal static string _23920010 {
            get {
                return ResourceManager.GetString("23920010", resourceCulture);
            }
        }
        
        internal static string _23920012 {
            get {
                return ResourceManager.GetString("23920012", resourceCulture);
            }
        }
        
        internal static string _23920013 {
            get {
                return ResourceManager.GetString("23920013", resourceCulture);
            }
        }
    }
}
