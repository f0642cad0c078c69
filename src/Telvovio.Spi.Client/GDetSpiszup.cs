using System;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Client
{
	#region GDetSpiszup

	/// <summary>
	/// Detail na zaznam tabulky SPISZUP
	/// </summary>
	public class GDetSpiszup : GAppLogicClient
	{
		#region Members

		#region Logic

		private IGDetSpiszup m_oAppLogic;

		#endregion

		#region Data

		/// <summary>
		/// Each field holds its own instance from construction, so every field refers to an object
		/// before any read. SetDefaults mostly just sets IsNull on these instances. ReadDetail, and
		/// parts of SetDefaults, replace the instances outright, so the lengths given here hold
		/// only until then.
		/// </summary>
		private GString m_oIxsZup = new GString(12, true); // Identifikátor zápisu svazku
		private GString m_oIxsUlm = new GString(12, true); // Identifikátor zápisu pŘírůstku
		private GString m_oIxsZupNad = new GString(12, true); // Identifikátor nadřazeného svazku
		private GInt16 m_oPrizNad = new GInt16(); // Příznak nadřazeného svazku
		private GInt32 m_oPocetPis = new GInt32(); // Počet písemností
		private GInt32 m_oPocetJ = new GInt32(); // Počet jednotek
		private GInt16 m_oStavSul = new GInt16(); // Stav výmaz. Příznak
		private GInt16 m_oPrizSkn = new GInt16(); // Příznak vazby SKARNÝ
		private GInt16 m_oPrizVyp = new GInt16(); // Příznak vazby VÝPŮJČKA
		private GInt16 m_oPrizSkar = new GInt16(); // Příznak skartovaného svazku
		private GInt16 m_oKodTyz = new GInt16(); // Typ svazku (Šachtula,Kufr,...)
		/// <summary>
		/// The getters for SpisPl, SpisZnak and SkarZnak return the Trimmed copy, and Nazev calls
		/// Trim(). Every other string getter returns the value as stored, so code comparing these
		/// properties must not assume they are trimmed the same way.
		/// </summary>
		private GString m_oSpisPl = new GString(5, true); // Plný spisový znak
		private GString m_oSpisZnak = new GString(50, true); // Spisový znak
		private GString m_oSkarZnak = new GString(2, true); // Znak skartačního režimu
		private GInt16 m_oSkarLhuta = new GInt16(); // Skartační lhůta
		private GInt16 m_oSkarLhutaSpra = new GInt16(); // Skartační lhůta před předáním
		private GString m_oNazev = new GString(100, true); // Název svazku
		private GString m_oPopis = new GString(100, true); // Popis svazku
		private GInt16 m_oRokSkartace = new GInt16(); // Rok skartace
		private GInt16 m_oRokPredaniSpra = new GInt16(); // Rok předání do SPRA
		private GInt16 m_oPrizRokSkPre = new GInt16(); // Příznak roka SKARTACE nebo PŘEDÁNÍ
		private GDecimal m_oBm = new GDecimal(); // Běžný metr
		private GDecimal m_oBmPos = new GDecimal(); // POSKYTNUTÉ Bm
		private GDecimal m_oKubatura = new GDecimal(); // Kubatura
		private GString m_oUmisteni = new GString(100, true); // Umístění
		private GString m_oIxsSuOd = new GString(12, true); // Identifikátor působnosti SU přidělené územ. orgánu
		private GString m_oIxsSpiDo = new GString(12, true); // Identifikátor působnosti SPIR po otevření zápisu
		private GString m_oIxsZmpOd = new GString(12, true); // Identifikátor zápisu zaměstnance protokolujícího převzetí originálu
		private GString m_oNazevSuOd = new GString(256, true); // od Název UO FPÚ IPÚ ÚVI
		private GString m_oNazevFunOd = new GString(256, true); // od Název funkce úřední osoby
		private GString m_oNazevRefOd = new GString(256, true); // od Název funkce úřad. osoby do protokolu o otevření
		private GString m_oIxsFunDo = new GString(12, true); // Identifikátor funkčního místa zaměstnance protokolujícího převzetí originálu
		private GString m_oIxsSpiAkt = new GString(12, true); // Identifikátor působnosti SPIR po posledním spojování/rozdělování se zápisem
		private GString m_oIxsFunAkt = new GString(12, true); // Identifikátor funkčního místa zaměstnance, který zápis spojoval/rozděloval
		private GDateTime m_oDatSkartace = new GDateTime(); // Datum skartace
		private GDateTime m_oDatVzniku = new GDateTime(); // Datum vzniku
		private GDateTime m_oDatUlozSpi = new GDateTime(); // Datum převzetí do SPIR
		private GDateTime m_oDatPrijSpi = new GDateTime(); // Datum uložení v SPIR
		private GDateTime m_oDatZmena = new GDateTime(); // Datum poslední změny
		private GString m_oZmenuProv = new GString(12, true); // Zaměstnanec, který provedl změnu
		private GString m_oPozSkar = new GString(50, true); // Pozice ve skartační knize
		private GDecimal m_oVaha = new GDecimal(); // Váha svazku
		private GString m_oPolice = new GString(20, true); // Umístění svazku - police
		private GString m_oPaprsek = new GString(20, true); // Umístění svazku - paprsek
		private GInt16 m_oSFyz = new GInt16(); // Str šachtulí dlouhodob./trval. uložení
		private GInt16 m_oSEle = new GInt16(); // Str šachtulí dlouhodobého ulož.el.d.
		private GInt32 m_oPocetKrabic = new GInt32(); // celkový POČET KRABIC (ŠACHTULÍ, BEDEN, KUFRŮ atd.)
		private GInt16 m_oRokOd = new GInt16(); // Rok první písemnosti ve svazku
		private GInt16 m_oRokDo = new GInt16(); // Rok poslední písemnosti ve svazku
		private GInt16 m_oPrizRokPrep = new GInt16(); // Příznak roka DO nebo Rok
		private GInt32 m_oPocetListu = new GInt32(); // Počet listů
		private GString m_oPoznamka = new GString(50, true); // Poznámka
		private GInt32 m_oPocetJFyz = new GInt32(); // Fyzický počet jednotek
		private GInt32 m_oPocetPisFyz = new GInt32(); // Fyzický počet písemností
		private GInt16 m_oPrizPocPrep = new GInt16(); // Příznak Počtu převzatého
		private GInt16 m_oPrizSkznPrep = new GInt16(); // Příznak používání skart. znaku a lhůty z číselníku spisového plánu řídící orgán
		
		#endregion
		
		#endregion

		#region Public Properties

		/// <summary>
		/// member variable<br><br>Initialized flag</br>
		/// </summary>
		public Boolean Initialized { get; set; }
		/// <summary>
		/// member variable<br><br>Identifikátor zápisu svazku</br>
		/// </summary>
		public GString IxsZup { get { return Clone<GString>(this.m_oIxsZup); } }
		/// <summary>
		/// member variable<br><br>Identifikátor zápisu pŘírůstku</br>
		/// </summary>
		public GString IxsUlm { get { return Clone<GString>(this.m_oIxsUlm); } }
		/// <summary>
		/// member variable<br><br>Identifikátor nadřazeného svazku</br>
		/// </summary>
		public GString IxsZupNad { get { return Clone<GString>(this.m_oIxsZupNad); } }
		/// <summary>
		/// member variable<br><br>Příznak nadřazeného svazku</br>
		/// </summary>
		public GInt16 PrizNad { get { return Clone<GInt16>(this.m_oPrizNad); } }
		/// <summary>
		/// member variable<br><br>Počet písemností</br>
		/// </summary>
		public GInt32 PocetPis { get { return Clone<GInt32>(this.m_oPocetPis); } }
		/// <summary>
		/// member variable<br><br>Počet jednotek</br>
		/// </summary>
		public GInt32 PocetJ { get { return Clone<GInt32>(this.m_oPocetJ); } }
		/// <summary>
		/// member variable<br><br>Stav výmaz. Příznak</br>
		/// </summary>
		public GInt16 StavSul { get { return Clone<GInt16>(this.m_oStavSul); } }
		/// <summary>
		/// member variable<br><br>Příznak vazby SKARNÝ</br>
		/// </summary>
		public GInt16 PrizSkn { get { return Clone<GInt16>(this.m_oPrizSkn); } }
		/// <summary>
		/// member variable<br><br>Příznak vazby VÝPŮJČKA</br>
		/// </summary>
		public GInt16 PrizVyp { get { return Clone<GInt16>(this.m_oPrizVyp); } }
		/// <summary>
		/// member variable<br><br>Příznak skartovaného svazku</br>
		/// </summary>
		public GInt16 PrizSkar { get { return Clone<GInt16>(this.m_oPrizSkar); } }
		/// <summary>
		/// member variable<br><br>Typ svazku (Šachtula,Kufr,...)</br>
		/// </summary>
		public GInt16 KodTyz { get { return Clone<GInt16>(this.m_oKodTyz); } }
		/// <summary>
		/// member variable<br><br>Plný spisový znak</br>
		/// </summary>
		public GString SpisPl { get { return Clone<GString>(this.m_oSpisPl).Trimmed; } }
		/// <summary>
		/// member variable<br><br>Spisový znak</br>
		/// </summary>
		public GString SpisZnak { get { return Clone<GString>(this.m_oSpisZnak).Trimmed; } }
		/// <summary>
		/// member variable<br><br>Znak skartačního režimu</br>
		/// </summary>
		public GString SkarZnak { get { return Clone<GString>(this.m_oSkarZnak).Trimmed; } }
		/// <summary>
		/// member variable<br><br>Skartační lhůta</br>
		/// </summary>
		public GInt16 SkarLhuta { get { return Clone<GInt16>(this.m_oSkarLhuta); } }
		/// <summary>
		/// member variable<br><br>Skartační lhůta před předáním</br>
		/// </summary>
		public GInt16 SkarLhutaSpra { get { return Clone<GInt16>(this.m_oSkarLhutaSpra); } }
		/// <summary>
		/// member variable<br><br>Název svazku</br>
		/// </summary>
		public GString Nazev { get { return Clone<GString>(this.m_oNazev).Trim(); } }
		/// <summary>
		/// member variable<br><br>Popis svazku</br>
		/// </summary>
		public GString Popis { get { return Clone<GString>(this.m_oPopis); } }
		/// <summary>
		/// member variable<br><br>Rok skartace</br>
		/// </summary>
		public GInt16 RokSkartace { get { return Clone<GInt16>(this.m_oRokSkartace); } }
		/// <summary>
		/// member variable<br><br>Rok předání do SPRA</br>
		/// </summary>
		public GInt16 RokPredaniSpra { get { return Clone<GInt16>(this.m_oRokPredaniSpra); } }
		/// <summary>
		/// member variable<br><br>Příznak roka SKARTACE nebo PŘEDÁNÍ</br>
		/// </summary>
		public GInt16 PrizRokSkPre { get { return Clone<GInt16>(this.m_oPrizRokSkPre); } }
		/// <summary>
		/// member variable<br><br>Běžný metr</br>
		/// </summary>
		public GDecimal Bm { get { return Clone<GDecimal>(this.m_oBm); } }
		/// <summary>
		/// member variable<br><br>POSKYTNUTÉ Bm</br>
		/// </summary>
		public GDecimal BmPos { get { return Clone<GDecimal>(this.m_oBmPos); } }
		/// <summary>
		/// member variable<br><br>Kubatura</br>
		/// </summary>
		public GDecimal Kubatura { get { return Clone<GDecimal>(this.m_oKubatura); } }
		/// <summary>
		/// member variable<br><br>Umístění</br>
		/// </summary>
		public GString Umisteni { get { return Clone<GString>(this.m_oUmisteni); } }
		/// <summary>
		/// member variable<br><br>Identifikátor působnosti SU přidělené územ. orgánu</br>
		/// </summary>
		public GString IxsSuOd { get { return Clone<GString>(this.m_oIxsSuOd); } }
		/// <summary>
		/// member variable<br><br>Identifikátor působnosti SPIR po otevření zápisu</br>
		/// </summary>
		public GString IxsSpiDo { get { return Clone<GString>(this.m_oIxsSpiDo); } }
		/// <summary>
		/// member variable<br><br>Identifikátor zápisu zaměstnance protokolujícího převzetí originálu</br>
		/// </summary>
		public GString IxsZmpOd { get { return Clone<GString>(this.m_oIxsZmpOd); } }
		/// <summary>
		/// member variable<br><br>Název UO FPÚ IPÚ ÚVI</br>
		/// </summary>
		public GString NazevSuOd { get { return Clone<GString>(this.m_oNazevSuOd); } }
		/// <summary>
		/// member variable<br><br>Název funkce úřední osoby</br>
		/// </summary>
		public GString NazevFunOd { get { return Clone<GString>(this.m_oNazevFunOd); } }
		/// <summary>
		/// member variable<br><br>Název funkce úřad. osoby do protokolu o otevření</br>
		/// </summary>
		public GString NazevRefOd { get { return Clone<GString>(this.m_oNazevRefOd); } }
		/// <summary>
		/// member variable<br><br>Identifikátor funkčního místa zaměstnance protokolujícího převzetí originálu</br>
		/// </summary>
		public GString IxsFunDo { get { return Clone<GString>(this.m_oIxsFunDo); } }
		/// <summary>
		/// member variable<br><br>Identifikátor působnosti SPIR po posledním spojování/rozdělování se zápisem</br>
		/// </summary>
		public GString IxsSpiAkt { get { return Clone<GString>(this.m_oIxsSpiAkt); } }
		/// <summary>
		/// member variable<br><br>Identifikátor funkčního místa zaměstnance, který zápis spojoval/rozděloval</br>
		/// </summary>
		public GString IxsFunAkt { get { return Clone<GString>(this.m_oIxsFunAkt); } }
		/// <summary>
		/// member variable<br><br>Datum skartace</br>
		/// </summary>
		public GDateTime DatSkartace { get { return Clone<GDateTime>(this.m_oDatSkartace); } }
		/// <summary>
		/// member variable<br><br>Datum vzniku</br>
		/// </summary>
		public GDateTime DatVzniku { get { return Clone<GDateTime>(this.m_oDatVzniku); } }
		/// <summary>
		/// member variable<br><br>Datum převzetí do SPIR</br>
		/// </summary>
		public GDateTime DatUlozSpi { get { return Clone<GDateTime>(this.m_oDatUlozSpi); } }
		/// <summary>
		/// member variable<br><br>Datum uložení v SPIR</br>
		/// </summary>
		public GDateTime DatPrijSpi { get { return Clone<GDateTime>(this.m_oDatPrijSpi); } }
		/// <summary>
		/// member variable<br><br>Datum poslední změny</br>
		/// </summary>
		public GDateTime DatZmena { get { return Clone<GDateTime>(this.m_oDatZmena); } }
		/// <summary>
		/// member variable<br><br>Zaměstnanec, který provedl změnu</br>
		/// </summary>
		public GString ZmenuProv { get { return Clone<GString>(this.m_oZmenuProv); } }
		/// <summary>
		/// member variable<br><br>Pozice ve skartační knize</br>
		/// </summary>
		public GString PozSkar { get { return Clone<GString>(this.m_oPozSkar); } }
		/// <summary>
		/// member variable<br><br>Váha svazku</br>
		/// </summary>
		public GDecimal Vaha { get { return Clone<GDecimal>(this.m_oVaha); } }
		/// <summary>
		/// member variable<br><br>Umístění svazku - police</br>
		/// </summary>
		public GString Police { get { return Clone<GString>(this.m_oPolice); } }
		/// <summary>
		/// member variable<br><br>Umístění svazku - paprsek</br>
		/// </summary>
		public GString Paprsek { get { return Clone<GString>(this.m_oPaprsek); } }
		/// <summary>
		/// member variable<br><br>Str šachtulí dlouhodob./trval. uložení</br>
		/// </summary>
		public GInt16 SFyz { get { return Clone<GInt16>(this.m_oSFyz); } }
		/// <summary>
		/// member variable<br><br>Str šachtulí dlouhodobého ulož.el.d.</br>
		/// </summary>
		public GInt16 SEle { get { return Clone<GInt16>(this.m_oSEle); } }
		/// <summary>
		/// member variable<br><br>celkový POČET KRABIC (ŠACHTULÍ, BEDEN, KUFRŮ atd.)</br>
		/// </summary>
		public GInt32 PocetKrabic { get { return Clone<GInt32>(this.m_oPocetKrabic); } }
		/// <summary>
		/// member variable<br><br>Rok první písemnosti ve svazku</br>
		/// </summary>
		public GInt16 RokOd { get { return Clone<GInt16>(this.m_oRokOd); } }
		/// <summary>
		/// member variable<br><br>Rok poslední písemnosti ve svazku</br>
		/// </summary>
		public GInt16 RokDo { get { return Clone<GInt16>(this.m_oRokDo); } }
		/// <summary>
		/// member variable<br><br>Příznak roka DO nebo Rok</br>
		/// </summary>
		public GInt16 PrizRokPrep { get { return Clone<GInt16>(this.m_oPrizRokPrep); } }
		/// <summary>
		/// member variable<br><br>Počet listů</br>
		/// </summary>
		public GInt32 PocetListu { get { return Clone<GInt32>(this.m_oPocetListu); } }
		/// <summary>
		/// member variable<br><br>Poznámka</br>
		/// </summary>
		public GString Poznamka { get { return Clone<GString>(this.m_oPoznamka); } }
		/// <summary>
		/// member variable<br><br>Fyzický počet jednotek</br>
		/// </summary>
		public GInt32 PocetJFyz { get { return Clone<GInt32>(this.m_oPocetJFyz); } }
		/// <summary>
		/// member variable<br><br>Fyzický počet písemností</br>
		/// </summary>
		public GInt32 PocetPisFyz { get { return Clone<GInt32>(this.m_oPocetPisFyz); } }
		/// <summary>
		/// member variable<br><br>Příznak Počtu převzatého</br>
		/// </summary>
		public GInt16 PrizPocPrep { get { return Clone<GInt16>(this.m_oPrizPocPrep); } }
		/// <summary>
		/// member variable<br><br>Příznak používání skart. znaku a lhůty z číselníku spisového plánu řídící orgán</br>
		/// </summary>
		public GInt16 PrizSkznPrep { get { return Clone<GInt16>(this.m_oPrizSkznPrep); } }

		#endregion

		#region Constructor

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="userProcess">Objekt instance procesu</param>
		public GDetSpiszup(GUserProcess userProcess) : base(userProcess)
		{
			// Instance logiky
			this.m_oAppLogic = (IGDetSpiszup)this.UserProcess.CreateObject(typeof (IGDetSpiszup));
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Nastaví výchozí hodnoty datových prvků
		/// </summary>
		public void SetDefaults()
		{
			// Initialized flag
			this.Initialized = false;

			// Identifikátor zápisu svazku
			this.m_oIxsZup.IsNull = true;

			// Identifikátor zápisu pŘírůstku
			this.m_oIxsUlm.IsNull = true;

			// Identifikátor nadřazeného svazku
			this.m_oIxsZupNad.IsNull = true;

			// Příznak nadřazeného svazku
			this.m_oPrizNad.IsNull = true;

			// Počet písemností
			this.m_oPocetPis.IsNull = true;

			// Počet jednotek
			this.m_oPocetJ.IsNull = true;

			// Stav výmaz. Příznak
			this.m_oStavSul.IsNull = true;

			// Příznak vazby SKARNÝ
			this.m_oPrizSkn.IsNull = true;

			// Příznak vazby VÝPŮJČKA
			this.m_oPrizVyp.IsNull = true;

			// Příznak skartovaného svazku
			this.m_oPrizSkar.IsNull = true;

			// Typ svazku (Šachtula,Kufr,...)
			this.m_oKodTyz.IsNull = true;

			// Plný spisový znak
			this.m_oSpisPl.IsNull = true;

			// Spisový znak
			this.m_oSpisZnak.IsNull = true;

			// Znak skartačního režimu
			this.m_oSkarZnak.IsNull = true;

			// Skartační lhůta
			this.m_oSkarLhuta.IsNull = true;

			// Skartační lhůta před předáním
			this.m_oSkarLhutaSpra.IsNull = true;

			// Název svazku
			this.m_oNazev.IsNull = true;

			// Popis svazku
			this.m_oPopis.IsNull = true;

			// Rok skartace
			this.m_oRokSkartace.IsNull = true;

			// Rok předání do SPRA
			this.m_oRokPredaniSpra.IsNull = true;

			// Příznak roka SKARTACE nebo PŘEDÁNÍ
			this.m_oPrizRokSkPre.IsNull = true;

			// Běžný metr
			this.m_oBm.IsNull = true;

			// POSKYTNUTÉ Bm
			this.m_oBmPos.IsNull = true;

			// Kubatura
			this.m_oKubatura.IsNull = true;

			// Umístění
			this.m_oUmisteni.IsNull = true;

			// Identifikátor působnosti SU přidělené územ. orgánu
			this.m_oIxsSuOd.IsNull = true;

			// Identifikátor působnosti SPIR po otevření zápisu
			this.m_oIxsSpiDo.IsNull = true;

			// Identifikátor zápisu zaměstnance protokolujícího převzetí originálu
			this.m_oIxsZmpOd.IsNull = true;

			// od Název UO FPÚ IPÚ ÚVI
			this.m_oNazevSuOd.IsNull = true;

			// od Název funkce úřední osoby
			this.m_oNazevFunOd.IsNull = true;

			// od Název funkce úřad. osoby do protokolu o otevření
			this.m_oNazevRefOd.IsNull = true;

			// Identifikátor funkčního místa zaměstnance protokolujícího převzetí originálu
			this.m_oIxsFunDo.IsNull = true;

			// Identifikátor působnosti SPIR po posledním spojování/rozdělování se zápisem
			this.m_oIxsSpiAkt.IsNull = true;

			// Identifikátor funkčního místa zaměstnance, který zápis spojoval/rozděloval
			this.m_oIxsFunAkt.IsNull = true;

			// Datum skartace
			this.m_oDatSkartace.IsNull = true;

			// Datum vzniku
			this.m_oDatVzniku.IsNull = true;

			// Datum převzetí do SPIR
			this.m_oDatUlozSpi.IsNull = true;

			// Datum uložení v SPIR
			this.m_oDatPrijSpi.IsNull = true;

			// Datum poslední změny
			this.m_oDatZmena.IsNull = true;

			// Zaměstnanec, který provedl změnu
			this.m_oZmenuProv.IsNull = true;

			// Pozice ve skartační knize
			this.m_oPozSkar.IsNull = true;

			// Váha svazku
			this.m_oVaha.IsNull = true;

			// Umístění svazku - police
			this.m_oPolice.IsNull = true;

			// Umístění svazku - paprsek
			this.m_oPaprsek.IsNull = true;

			// Str šachtulí dlouhodob./trval. uložení
			this.m_oSFyz.IsNull = true;

			// Str šachtulí dlouhodobého ulož.el.d.
			this.m_oSEle.IsNull = true;

			// Počet krabic celkem
			this.m_oPocetKrabic.IsNull = true;

			// Rok první písemnosti ve svazku
			this.m_oRokOd.IsNull = true;

			// Rok poslední písemnosti ve svazku
			this.m_oRokDo.IsNull = true;

			// Příznak roka DO nebo Rok
			this.m_oPrizRokPrep.IsNull = true;

			// Počet listů
			this.m_oPocetListu.IsNull = true;

			// Poznámka
			this.m_oPoznamka.IsNull = true;

			// Fyzický počet jednotek
			this.m_oPocetJFyz.IsNull = true;

			// Fyzický počet písemností
			this.m_oPocetPisFyz.IsNull = true;

			// Příznak Počtu převzatého
			this.m_oPrizPocPrep = new GInt16(1);

			// Like PrizPocPrep above, this flag defaults to 1 instead of null. A new instance
			// replaces the field rather than having IsNull cleared.
			this.m_oPrizSkznPrep = new GInt16(1);

			// The default package type comes from the first setting. An empty value or "0" there
			// counts as unset and falls back to the second setting.
			string sTyp = UserProcess.UserSettings.GetUserSetting("GDEV00N0AYT4", "typBaliku");
			// Stays 0 when the text does not parse. A non-numeric setting therefore still sets
			// KodTyz, to 0 rather than leaving it null.
			int iTypBaliku = 0;
			// Only string.Empty and "0" trigger the fallback. A null string passes both checks,
			// and int.TryParse fails on it, so it ends up as 0.
			if (sTyp == string.Empty || sTyp == "0")
			{
				sTyp = UserProcess.UserSettings.GetUserSetting("GDEV00N0B5A1");
			}
			// When neither setting gives a value, m_oKodTyz keeps the IsNull set earlier in this
			// method. Examples: first "", second "" gives null; first "0", second "3" gives 3;
			// first "0", second "0" gives 0; first "x" skips the fallback and gives 0.
			if (sTyp != string.Empty)
			{
				int.TryParse(sTyp, out iTypBaliku);
				// A new GInt16 replaces the field, so the instance whose IsNull was set above is
				// dropped here.
				this.m_oKodTyz = new GInt16(iTypBaliku);
			}

		}

		/// <summary>
		/// Načte detail
		/// </summary>
		/// <param name="ixsZup">Identifikátor zápisu svazku</param>
		public void ReadDetail(GString ixsZup)
		{
			// Null and empty identifiers both throw before any server call, so the row lookup
			// below always gets a non-empty key.
			if(ixsZup == null || ixsZup.IsNullOrEmpty) throw new GArgumentNullException(23100054);

			// Request Logic the detail
			GDetailBaliku oDetailBaliku = new GDetailBaliku(UserProcess);
			// This runs before any field is touched. If the lookup throws, the object keeps its
			// previous state, including Initialized.
			GSpiszupDataSet.SeznamRow oSeznamRow = oDetailBaliku.Detail(ixsZup);

			// Each field is replaced by the object the row returns rather than written into. The
			// length and IsNull setup from construction or SetDefaults therefore no longer applies
			// after this point.
			this.m_oIxsUlm = oSeznamRow.ixs_ulm;
			this.m_oIxsZupNad = oSeznamRow.ixs_zup_nad;
			this.m_oPrizNad = oSeznamRow.priz_nad;
			this.m_oPocetPis = oSeznamRow.pocet_pis;
			this.m_oPocetJ = oSeznamRow.pocet_j;
			this.m_oStavSul = oSeznamRow.stav_sul;
			this.m_oPrizSkn = oSeznamRow.priz_skn;
			this.m_oPrizVyp = oSeznamRow.priz_vyp;
			// This overwrites the type taken from user settings in SetDefaults, so that default
			// lasts only until a detail is read.
			this.m_oKodTyz = oSeznamRow.kod_tyz;
			this.m_oSpisPl = oSeznamRow.spis_pl;
			this.m_oSpisZnak = oSeznamRow.spis_znak;
			this.m_oSkarZnak = oSeznamRow.skar_znak;
			this.m_oSkarLhuta = oSeznamRow.skar_lhuta;
			this.m_oSkarLhutaSpra = oSeznamRow.skar_lhuta_spra;
			this.m_oNazev = oSeznamRow.nazev;
			this.m_oPopis = oSeznamRow.popis;
			this.m_oRokSkartace = oSeznamRow.rok_skartace;
			this.m_oRokPredaniSpra = oSeznamRow.rok_predani_spra;
			this.m_oPrizRokSkPre = oSeznamRow.priz_rok_sk_pre;
			this.m_oBm = oSeznamRow.bm;
			this.m_oBmPos = oSeznamRow.bm_pos;
			this.m_oKubatura = oSeznamRow.kubatura;
			this.m_oUmisteni = oSeznamRow.umisteni;
			this.m_oIxsSuOd = oSeznamRow.ixs_su_od;
			this.m_oIxsSpiDo = oSeznamRow.ixs_spi_do;
			this.m_oIxsZmpOd = oSeznamRow.ixs_zmp_od;
			this.m_oNazevSuOd = oSeznamRow.nazev_su_od;
			this.m_oNazevFunOd = oSeznamRow.nazev_fun_od;
			this.m_oNazevRefOd = oSeznamRow.nazev_ref_od;
			this.m_oIxsFunDo = oSeznamRow.ixs_fun_do;
			this.m_oIxsSpiAkt = oSeznamRow.ixs_spi_akt;
			this.m_oIxsFunAkt = oSeznamRow.ixs_fun_akt;
			this.m_oDatSkartace = oSeznamRow.dat_skartace;
			this.m_oDatVzniku = oSeznamRow.dat_vzniku;
			this.m_oDatUlozSpi = oSeznamRow.dat_uloz_spi;
			this.m_oDatPrijSpi = oSeznamRow.dat_prij_spi;
			this.m_oDatZmena = oSeznamRow.dat_zmena;
			this.m_oZmenuProv = oSeznamRow.zmenu_prov;
			this.m_oPozSkar = oSeznamRow.poz_skar;
			this.m_oVaha = oSeznamRow.vaha;
			this.m_oPolice = oSeznamRow.police;
			this.m_oPaprsek = oSeznamRow.paprsek;
			this.m_oSFyz = oSeznamRow.s_fyz;
			this.m_oSEle = oSeznamRow.s_ele;
			this.m_oPocetKrabic = oSeznamRow.poc_krabic;
			this.m_oRokOd = oSeznamRow.rok_od;
			this.m_oRokDo = oSeznamRow.rok_do;
			this.m_oPrizRokPrep = oSeznamRow.priz_rok_prep;
			this.m_oPocetListu = oSeznamRow.pocet_listu;
			this.m_oPoznamka = oSeznamRow.poznamka;
			this.m_oPocetJFyz = oSeznamRow.pocet_j_fyz;
			this.m_oPocetPisFyz = oSeznamRow.pocet_pis_fyz;
			// These two overwrite the default of 1 set in SetDefaults with the values from the
			// row.
			this.m_oPrizPocPrep = oSeznamRow.priz_poc_prep;
			this.m_oPrizSkznPrep = oSeznamRow.priz_skzn_prep;
			// Placed after the others, but the order here does not matter, because each line
			// assigns a separate field from the same row.
			this.m_oPrizSkar = oSeznamRow.priz_skar;

			// Identifikátor zápisu svazku
			this.m_oIxsZup = ixsZup;

			// This is set last, after every field is filled. Initialized is not cleared at the
			// start of this method, so a failed reload leaves it at its earlier value. IxsZup
			// comes from the argument rather than from the row, so it holds the identifier the
			// caller asked for.
			this.Initialized = true;
		}

		#endregion
	}

	#endregion
}
