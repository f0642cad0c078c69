using Telvovio.General;
using Telvovio.Gin.Interface;
using Telvovio.Spi.Interface;
using Telvovio.Ssl.Client;
using Telvovio.Ssl.Interface;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Telvovio.Spi.Client
{
	/// <summary>
	/// Klientská část business objektu pro převzetí do spisovny.
	/// </summary>
	public class GKPrevzetiLists : Telvovio.General.ApplicationClient.GAppLogicClient
	{
		private static readonly IGLogger Log = GLogManager.CurrentClassLogger();

		private GWflLists m_wflList;
		private IGKPrevzetiLists m_oAppLogic;

		private static Assembly ThisAssembly => typeof(GKPrevzetiLists).Assembly;
		
		protected GWflLists WflListsInst
		{
			get
			{				
				// GWflLists is created on first use, which only the agenda list path needs.
				if (m_wflList == null)
				{
					m_wflList = new GWflLists(UserProcess);
				}   
				return m_wflList;
			}
		}
		
		/// <summary>
		/// Inicializace nové instance.
		/// </summary>
		/// <param name="userProcess"></param>
		public GKPrevzetiLists(Telvovio.General.ApplicationClient.GUserProcess userProcess)
			: base(userProcess)
		{
			m_oAppLogic = (IGKPrevzetiLists)UserProcess.CreateObject(typeof(IGKPrevzetiLists));
		}


		/// <summary>
		/// Vrací seznam dokumentů a spisů k převzetí do spisovny bez plnění temp tabulky.
		/// </summary>
		public DokSpisListDataSet.SeznamDataTable SeznamDokumentuASpisuZTempTabulky()
		{
			bool l_bNadLimitem;
			string l_sDotaz;
			return this.SeznamDokumentuASpisu(false, out l_bNadLimitem, out l_sDotaz, null);
		}

		/// <summary>
		/// Vrací seznam dokumentů a spisů k převzetí do spisovny podle zadané filtrace.
		/// Při překročení limitu počtu řádků vrací v <paramref name="_dotaz"/> upozornění.
		/// </summary>
        public DokSpisListDataSet.SeznamDataTable SeznamDokumentuASpisu(GSeznamKPrevzetiDoSpisovnyFilterDto _filterDto, out bool _nadLimitem, out string _dotaz)
		{
			_nadLimitem = false;
			_dotaz = string.Empty;
			// Items received from an agenda are listed through GWflLists with FilWflspid filters.
			// This path never sets _nadLimitem, so no limit warning is produced.
			if (_filterDto.TypSeznamu == TypDokSpisKPrevzeti.PrijateZAgendy)
			{
				var l_aParameters = new List<GFilter<FilWflspid>>();
				FilWflspid l_FilDatumTyp = FilWflspid.DatumAktualizace;
				if (_filterDto.TypFiltrDleDatumu == TypFiltrDleDatumu.UpravyOddIdOk)
				{
					l_FilDatumTyp = FilWflspid.DatumPripojenoDoOddIdok;
				}

				if (_filterDto.Datum != null && _filterDto.Datum.Start != null && !_filterDto.Datum.Start.IsNull)
				{
					// The start bound is exclusive (greater than) and the end bound inclusive
					// (less or equal). The date column depends on TypFiltrDleDatumu.
					l_aParameters.Add(l_FilDatumTyp, OperatorEnum.StrictlyGreaterThan, _filterDto.Datum.Start);
				}
				if (_filterDto.Datum != null && _filterDto.Datum.End != null && !_filterDto.Datum.End.IsNull)
				{
					// The end date is passed through ResolveDateTimeDo before comparing.
					l_aParameters.Add(l_FilDatumTyp, OperatorEnum.lessEqual, IGWflCommon.ResolveDateTimeDo(_filterDto.Datum.End.Value));
				}

				if (!_filterDto.TypAg.IsNull)
				{
					l_aParameters.Add(FilWflspid.TypAg, OperatorEnum.Equal, _filterDto.TypAg);
				}

				return WflListsInst.SeznamKPrevzetiZJineAgendy(l_aParameters.ToArray());
			}

			var l_aFiltersKprevzeti = CreateFiltersKPrevzeti(_filterDto);

			_dotaz = string.Empty;

			var l_oReturn = m_oAppLogic.SeznamDokumentuASpisu(true, out _nadLimitem, l_aFiltersKprevzeti.ToArray());

			if (_nadLimitem)
			{
				// _dotaz stays empty unless the row limit was exceeded. Then it holds two resource
				// texts joined by a newline.
				_dotaz = GResources.GetResourceText(23120252) + Environment.NewLine + GResources.GetResourceText(23120253);
			}
			return l_oReturn;
		}

		/// <summary>
		/// Vrací seznam dokumentů a spisů k převzetí do spisovny podle filtrů.
		/// Při překročení limitu počtu řádků vrací v <paramref name="l_dotaz"/> upozornění.
		/// </summary>
		/// <param name="filters">Filtrovací podmínky.</param>
		public DokSpisListDataSet.SeznamDataTable SeznamDokumentuASpisu(
			bool l_plnitTempTable,
			out bool l_nadLimitem,
			out string l_dotaz,
			params GFilter<FilSpitspi>[] filters)
		{
			l_dotaz = string.Empty;
			
			var l_oReturn = m_oAppLogic.SeznamDokumentuASpisu(l_plnitTempTable, out l_nadLimitem, filters);
			
			if (l_nadLimitem)
			{
				l_dotaz = GResources.GetResourceText(23120252) + Environment.NewLine + GResources.GetResourceText(23120253);
			}

			return l_oReturn;
		}

		/// <summary>
		/// Převod parametrů <see cref="GSeznamKPrevzetiDoSpisovnyFilterDto"/> do filtrů vstupujících do dotazu na seznam spisů a dokumentů k převzetí
		/// </summary>
		public List<GFilter<FilSpitspi>> CreateFiltersKPrevzeti(GSeznamKPrevzetiDoSpisovnyFilterDto _filter)
		{
			var l_aFiltersKprevzeti = new List<GFilter<FilSpitspi>>();

			try
			{
				// OznarTyp is 1 for Ixs, 2 for IdentCislo and 3 for any other list type. It is
				// always sent.
				GInt16 l_OznartypDleRezimu = new GInt16(3);

				switch (_filter.TypSeznamu)
				{
					case TypDokSpisKPrevzeti.Ixs:
						l_OznartypDleRezimu = new GInt16(1);

						if (_filter.IxsUmisteni != null && !_filter.IxsUmisteni.IsNullOrEmpty)
						{
							l_aFiltersKprevzeti.Add(FilSpitspi.FilIxsUmisteni, OperatorEnum.Equal, _filter.IxsUmisteni);
						}
						break;

					case TypDokSpisKPrevzeti.IdentCislo:
						l_OznartypDleRezimu = new GInt16(2);

						if (_filter.SpPlan != null && !_filter.SpPlan.IsNullOrEmpty)
						{
							l_aFiltersKprevzeti.Add(FilSpitspi.SpPlan, OperatorEnum.Equal, _filter.SpPlan);
						}
						if (_filter.SpZnak != null && !_filter.SpZnak.IsNullOrEmpty)
						{
							l_aFiltersKprevzeti.Add(FilSpitspi.SpZnak, OperatorEnum.Equal, _filter.SpZnak);
						}

						// In IdentCislo mode the sub-sign flag is always sent as 1 or 0, even
						// without SpPlan or SpZnak.
						l_aFiltersKprevzeti.Add(FilSpitspi.PodrizeneSpZnaky, OperatorEnum.Equal, new GInt16(_filter.VcetnePodrizeneSpZnaky ? 1 : 0));

						break;
				}

				l_aFiltersKprevzeti.Add(FilSpitspi.OznarTyp, OperatorEnum.Equal, l_OznartypDleRezimu);

				if (!_filter.IxsSuPredavajici.IsNullOrEmpty)
				{
					l_aFiltersKprevzeti.Add(FilSpitspi.IxsSuPredavajici, OperatorEnum.Equal, _filter.IxsSuPredavajici);
				}
				if (!_filter.IxsFunPredavajici.IsNullOrEmpty)
				{
					l_aFiltersKprevzeti.Add(FilSpitspi.IxsFunPredavajici, OperatorEnum.Equal, _filter.IxsFunPredavajici);
				}

				// Vlastni is always sent, as 1 or 0.
				l_aFiltersKprevzeti.Add(FilSpitspi.Vlastni, OperatorEnum.Equal, new GInt16(_filter.Vlastni ? 1 : 0));

				bool l_bDatumyNejsouPrazdne = false;

				if (_filter.Datum != null && _filter.Datum.Start != null && !_filter.Datum.Start.IsNull)
				{
					l_bDatumyNejsouPrazdne = true;
					l_aFiltersKprevzeti.Add(FilSpitspi.DatumAktualizaceOd, OperatorEnum.StrictlyGreaterThan, _filter.Datum.Start);
				}
				if (_filter.Datum != null && _filter.Datum.End != null && !_filter.Datum.End.IsNull)
				{
					l_bDatumyNejsouPrazdne = true;
					l_aFiltersKprevzeti.Add(FilSpitspi.DatumAktualizaceDo, OperatorEnum.StrictlyGreaterThan, _filter.Datum.End);
				}

				// This is 1 when either date bound was given, so the server can tell an unfiltered
				// date range from a filtered one.
				l_aFiltersKprevzeti.Add(FilSpitspi.DatumyJsouVyplneny, OperatorEnum.Equal, new GInt16(l_bDatumyNejsouPrazdne ? 1 : 0));

				if (_filter.IxsTyp != null && !_filter.IxsTyp.IsNullOrEmpty)
				{
					l_aFiltersKprevzeti.Add(FilSpitspi.IxsTyp, OperatorEnum.Equal, _filter.IxsTyp);
				}

				return l_aFiltersKprevzeti;
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception l_exc)
			{
				throw new GException(23100497, 23120054, l_exc);
			}
		}

		/// <summary>
		/// Vrací aktuální data tabulky SPITSPI.
		/// </summary>
        public GSpitspiDataSet.SeznamDataTable GetAktualSpitspiData()
        {
			return m_oAppLogic.GetAktualSpitspiData();
        }

		/// <summary>
		/// Vrací aktuální data seznamu dokumentů a spisů k převzetí.
		/// </summary>
        public DokSpisListDataSet.SeznamDataTable GetAktualDokSpisSpitspiData()
        {
			return m_oAppLogic.GetAktualDokSpisSpitspiData();
        }

		/// <summary>
		/// Přidá do seznamu vybraný spis nebo dokument.
		/// </summary>
		/// <param name="filters"></param>
		public void AddDoSeznamuDokumentCiSpis(params GFilter<FilSpitspi>[] filters)
		{
			m_oAppLogic.AddDoSeznamuDokumentCiSpis(filters);
		}

		/// <summary>
		/// Vrací seznam připravených balíků podle filtrů <see cref="FilSpiszup"/>.
		/// </summary>
		/// <param name="filters"></param>
		public GBalikListDataSet.SeznamDataTable SeznamPripravenychBaliku(params GFilter<FilSpiszup>[] filters)
		{
			return m_oAppLogic.SeznamPripravenychBaliku(filters);
		}
		
		public GSpitpreDataSet.SeznamDataTable SeznamZeSpisovny(params GFilter<FilSpitpre>[] filters)
		{
			return m_oAppLogic.SeznamZeSpisovny(filters);
		}

		/// <summary>
		/// Převzetí dokumentů a spisů do spisovny.
		/// </summary>
		/// <param name="pids">Pole PID dokumentů a spisů, které se mají převzít</param>
		/// <param name="ixsSu">IXS_SU spisového uzlu</param>
		/// <param name="ixsFun">IXS_FUN funkce</param>
		/// <param name="ixsBaliku">IXS_BALIKU balíku, do kterého se dokumenty a spisy umístí</param>
		/// <param name="ixsUmisteni">Umístění, které se má nastavit dokumentům a spisům.</param>
		/// <param name="typPrevzeti">Definuje typ převzetí do spisovny.</param>
		/// <param name="uzavrit">příznak pro uzavření při převzetí</param>
		public void PrevzitDokumentyASpisyDoSpisovny(
			GString[] pids,
			GString ixsSu,
			GString ixsFun,
			ref GString ixsBaliku,
			GString ixsUmisteni,
			TypPrevzetiDoSpisovny typPrevzeti,
			bool uzavrit)
		{
			m_oAppLogic.PrevzitDokumentyASpisyDoSpisovny(pids, ixsSu, ixsFun, ref ixsBaliku, ixsUmisteni, typPrevzeti, uzavrit);
		}

		/// <summary>
		/// Převzetí balíku do spisovny.
		/// </summary>
		/// <param name="ixsSu">Spisovy uzel prevzimajiciho.</param>
		/// <param name="ixsFun">Funkce prevzimajiciho.</param>
		/// <param name="ixsBaliku">Balik, ktery se ma prevzit.</param>
		/// <param name="uzavrit">Zda se maji spisy v baliku uzavrit.</param>
		public void PrevzitBalikDoSpisovny(GString ixsSu, GString ixsFun, GString ixsBaliku, bool uzavrit)
		{
			m_oAppLogic.PrevzitBalikDoSpisovny(ixsSu, ixsFun, ixsBaliku, uzavrit);
		}
		
		/// <summary>
		/// Převzetí balíků ze spisovny do spisovny.
		/// </summary>
		public void PrevzitBalikyZeSpisovnyDoSpisovny(GString[] pids, GString ixsSpi, GString ixsFun, bool kontrolovatUlozMisto)
		{
			m_oAppLogic.PrevzitBalikyZeSpisovnyDoSpisovny(pids, ixsSpi, ixsFun, kontrolovatUlozMisto);
		}
		
		public GResultInfo KontrolaPredPrevzetimEntitDoSpisovny(GKontrolaPredPrevzetimFilterDto filter)
		{
			return m_oAppLogic.KontrolaPredPrevzetimEntitDoSpisovny(filter);
		}
		
		public GSpitpreDataSet.SeznamDataTable GetAktualSpitpreData()
		{
			return m_oAppLogic.GetAktualSpitpreData();
		}

		/// <summary>
		/// Metoda odstraní dané umístění.
		///  </summary>
		public void SmazatUmisteni(GString ixsUmisteni)
		{
			m_oAppLogic.SmazatUmisteni(ixsUmisteni);
		}

		/// <summary>
		/// Změna spisového znaku dokumentům a spisům.
		/// </summary>
		public void ZmenitSpisovyZnak(GString[] pids, ZmenaSpisZnakuStru _value)
		{
			m_oAppLogic.ZmenitSpisovyZnak(pids, _value);
		}

		/// <summary>
		/// Načtení identifikátorů ze souboru a jejich přidání do seznamu pro převzetí do spisovny.
		/// </summary>
		/// <param name="_filePath">Cesta k souboru odkud se načítají data.</param>
		/// <param name="_IDs">Parametr, kde se ukládají PID dokumentů a spisů.</param> 
        /// <param name="_info">Informace o výsledku načítání - kolik se načítalo, kolik se načetlo apod.</param>
		/// <param name="_predavajici">SU, FUN předávajícího načtených dokumentů a spisů</param>
		/// <param name="_typVysledkuOperace">Enum typ výsledku operace.</param>
		/// <returns></returns>
		public List<GSpitskaDto> NactiDataZeSouboru(string _filePath, List<GString> _IDs, out string _info, ref GSuFunRefDto _predavajici, out TypVysledkuOperace _typVysledkuOperace)
        {
			var ret = new List<GSpitskaDto>();

            try
            {
				// Ensures a DTO exists so ixs_su can be read before the first lookup.
				if (_predavajici == null)
                {
					_predavajici = new GSuFunRefDto();
                }

				var l_oPocetCelkem = 0;
				var l_oPocetPridano = 0;
				_info = string.Empty;

				// Error is the default, so an empty path returns Error with empty _info.
				_typVysledkuOperace = TypVysledkuOperace.Error;

				if (_filePath != string.Empty)
				{
					try
                    {
						var l_PIDs = GWflClientCommon.GetIDsFromFile(_filePath);

						l_oPocetCelkem = l_PIDs.Count;

						Log.Debug("NactiDataZeSouboru - 23100509/1, l_oPocetCelkem: {0}", l_oPocetCelkem);

						foreach (var l_PID in l_PIDs)
                        {
                            try
                            {
								// Empty PIDs and PIDs already in _IDs are skipped but still count
								// in the total. So a file repeating a listed PID never reaches
								// Success.
								if (!l_PID.IsNullOrEmpty && !_IDs.Contains(l_PID))
								{
									// The sender is looked up from the first PID, and only when
									// none was passed in and the list is empty. Every later PID
									// reuses it, so all entries in one load share one sender.
									if (_predavajici.ixs_su.IsNullOrEmpty && _IDs.Count == 0)
									{
										// zjisti se záznam, kterému bude doplněn předávající, po té se další záznamy přidávají se stejným předávajícím
										_predavajici = GetSUPredavajcihoDleDok(l_PID);
                                    }
																	
									// musí být vyplněný předávající uzel
									if (!_predavajici.ixs_su.IsNullOrEmpty)
									{
										// The flag is 1 only while _IDs is still empty, so only
										// the first accepted PID of a new list carries it. Every
										// later PID is sent with 0.
										var l_oClearExistingValues = new GInt16(_IDs.Count == 0 ? 1 : 0);
										var l_parameters = GSpiClientCommon.CreateFiltersKPrevzetiDlePID(l_PID, _predavajici.ixs_su, l_oClearExistingValues);
										try
										{
											this.AddDoSeznamuDokumentCiSpis(l_parameters);
											_IDs.Add(l_PID);
											l_oPocetPridano++;
										}
										catch (Exception)
										{
											// A PID the server rejects is skipped. It stays out of
											// _IDs and the added count, and the loop goes on with
											// the next one.
											continue;
										}
									}
								}
							}
                            catch (GException exc)
                            {
								Log.Debug("NactiDataZeSouboru GException CHYBA - 23100509/3, pid: {0}, EXC: {1}", l_PID, exc.Message);
							}
							catch (Exception el)
                            {
								throw new GException(23900012, 23120267, el);
                            }
						}

						Log.Debug("NactiDataZeSouboru - 23100509/4, l_ret.count: {0}", ret.Count);

						// The result depends on added versus total. With 0 added it is Warning.
						// With all added it is Success. Otherwise, for example 7 of 10 added, it
						// is SuccessWithWarnings with the texts "7" and "10".
						if (l_oPocetPridano == 0)
						{
							_info = GResources.GetResourceText(23920005, l_oPocetCelkem);
							_typVysledkuOperace = TypVysledkuOperace.Warning;
						}
						else
						{
							if (l_oPocetPridano == l_oPocetCelkem)
							{
								_typVysledkuOperace = TypVysledkuOperace.Success;
							}
							else
							{
								_typVysledkuOperace = TypVysledkuOperace.SuccessWithWarnings;
							}

							_info = GResources.GetResourceText(23920004, l_oPocetPridano.ToString().Trim(), l_oPocetCelkem.ToString().Trim());
						}
					}
					catch (GException exc)
					{
						throw exc;
					}
				}
			}
			catch (GException exc)
			{
				throw exc;
			}
			catch (Exception e)
            {
				throw new GException(23900010, 23120268, e);
            }

			Log.Debug("NactiDataZeSouboru - 23100509/5, l_ret.count: {0}", ret.Count);
			return ret;
		}

		/// <summary>
		/// Dohledání dat pro dokument nebo spis <see cref="GSuFunRefDto"/>.
		/// </summary>
		/// <param name="ixp">IXP spisu nebo dokumentu</param> 
		/// <returns></returns>
		private GSuFunRefDto GetSUPredavajcihoDleDok(GString ixp)
		{
			GSuFunRefDto ret = new GSuFunRefDto();
			try
			{
				var l_oDet = new GDetWflspid(this.UserProcess);
				l_oDet.ReadDbDataBezKontrolyOpravneni(ixp);
				ret.ixs_su = l_oDet.IxsSuAkt;

				if (!l_oDet.IxsFunAkt.IsNullOrEmpty)
				{
					ret.ixs_fun = l_oDet.IxsFunAkt;
				}
			}
			catch (Exception)
			{
			}

			return ret;
		}

		#region Metody pro Formulář FrmPrevzetiDoSpisovnyDokumentu 

		/// <summary>
		/// Vyzkoušení jestli je dokument úplně vyřízen a uzavřen. 
		/// </summary>
		/// <param name="_row">Řádek seznamu dokumentů a spisů.</param> 
		/// <param name="_vseVyrizeno">Entita je celá vyřízena.</param> 
		/// <param name="_vseUzavreno">Entita je celá uzavřena.</param> 
		/// <param name="_hlaska">Zpráva s informací o stavu.</param> 
		public void GetStavVyrizeniAUzavreni(DokSpisListDataSet.SeznamRow _row, out bool _vseVyrizeno, out bool _vseUzavreno, out string _hlaska)
		{
			GetStavVyrizeniAUzavreni(_row.ixp, _row.priz_spis, _row.s_vyriz, _row.s_uzav, out _vseVyrizeno, out _vseUzavreno, out _hlaska);
		}

		/// <summary>
		/// Vyzkoušení jestli je dokument úplně vyřízen a uzavřen. 
		/// </summary>
		/// <param name="_ixp">Identifikace vstupující entity.</param> 
		/// <param name="_prizSpis">Příznak spisu.</param> 
		/// <param name="_sVyriz">Příznak vyřízenosti.</param> 
		/// <param name="_sUzav">Příznak uzavřenosti.</param> 
		/// <param name="_vseVyrizeno">Entita je celá vyřízena.</param> 
		/// <param name="_vseUzavreno">Entita je celá uzavřena.</param> 
		/// <param name="_hlaska">Zpráva s informací o stavu.</param> 
		public void GetStavVyrizeniAUzavreni(GString _ixp, GInt16 _prizSpis, GInt16 _sVyriz, GInt16 _sUzav, out bool _vseVyrizeno, out bool _vseUzavreno, out string _hlaska)
		{
			try
			{
				_vseVyrizeno = true;
				_vseUzavreno = true;
				_hlaska = string.Empty;

				StringBuilder hlaska = new StringBuilder();

                    // Only the value 0 counts as not done. Any other value counts as settled.
                    if (_sVyriz.Value == 0)
                    {
						_vseVyrizeno = false;
						IGWflCommon.CreateSlozenyText(
							(_prizSpis.Value == 1 ?
							GResources.GetResourceText(ThisAssembly, 23120081, true) :
							GResources.GetResourceText(ThisAssembly, 23120082, true)) + " " +
								_ixp + " " +
								GResources.GetResourceText(ThisAssembly, 23120159, true),
							ref hlaska);
					}

					if (_sUzav.Value == 0)
					{
						_vseUzavreno = false;
						IGWflCommon.CreateSlozenyText(
							(_prizSpis.Value == 1 ?
							GResources.GetResourceText(ThisAssembly, 23120081, true) :
							GResources.GetResourceText(ThisAssembly, 23120082, true)) + " " +
								_ixp + " " +
								GResources.GetResourceText(ThisAssembly, 23120160, true),
							ref hlaska);
					}

				Log.Debug("GetStavVyrizeniAUzavreni:GetStavVyrizeniAUzavreni 23100319 _row.ixp: ", _ixp + ", l_bVseVyrizeno: " + _vseVyrizeno.ToString() + ",  l_bVseUzavreno: " + _vseUzavreno.ToString() + ", ");

				// pokud není vyřízeno ani uzavřeno, není třeba vyhodnocovat obsah - je to úspora času
				if (!_vseVyrizeno && !_vseUzavreno)
				{
					_hlaska = hlaska.ToString();
					return;
				}

				// Only a file (priz_spis 1) has content to check. A single document is judged by
				// its own flags alone.
				if (_prizSpis.Value == 1)
				{
					// obsah se prohlíží jen u spisu
					var l_oDet = new GDetSslsdcj(this.UserProcess);
					var l_dataSetObsah = l_oDet.ObsahSpisu(_ixp, true);

					// Every unsettled item adds one message line. Because the loop stops once both
					// flags are false, the message lists items only up to that point.
					foreach (GObsahSpisuDataSet.SeznamRow l_row in l_dataSetObsah.Rows)
					{
						if (!this.IsVyrizeno(l_row))
						{
							_vseVyrizeno = false;
							IGWflCommon.CreateSlozenyText(
								(l_row.priz_spis.Value == 1 ?
								GResources.GetResourceText(ThisAssembly, 23120081, true) :
								GResources.GetResourceText(ThisAssembly, 23120082, true)) + " " +
							l_row.ixp + " " +
								GResources.GetResourceText(ThisAssembly, 23120159, true),
							ref hlaska);
						}

						if (!this.IsUzavreno(l_row))
						{
							IGWflCommon.CreateSlozenyText(
								(l_row.priz_spis.Value == 1 ?
								GResources.GetResourceText(ThisAssembly, 23120081, true) :
								GResources.GetResourceText(ThisAssembly, 23120082, true)) + " " +
							l_row.ixp + " " +
									GResources.GetResourceText(ThisAssembly, 23120160, true),
								ref hlaska);

							_vseUzavreno = false;
						}
						Log.Debug("GetStavVyrizeniAUzavreni:GetStavVyrizeniAUzavreni 23100317 row.ixp: ", l_row.ixp + ", l_bVseVyrizeno: " + _vseVyrizeno.ToString() + ",  l_bVseUzavreno: " + _vseUzavreno.ToString() + ", ");

						if (!_vseVyrizeno && !_vseUzavreno)
						{
							// je-li něco nevyřízeno a neuzavřeno, víc se nemusí zkoušet
							break;
						}
					}
				}
				Log.Debug("GetStavVyrizeniAUzavreni:GetStavVyrizeniAUzavreni 23100318 _row.ixp: ", _ixp + ", l_bVseVyrizeno: " + _vseVyrizeno.ToString() + ",  l_bVseUzavreno: " + _vseUzavreno.ToString() + ", ");

				_hlaska = hlaska.ToString();
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception l_exc)
			{
				throw new GException(23100447, 23120054, l_exc);
			}
		}
		#endregion

		#region Metody pro Formulář FrmSeznamKPrevzetiDoSpisovny

		/// <summary>
		/// Zapise do user settings definici filtrace
		/// </summary>
		/// <param name="_dto">Filtrace.</param>
		/// <param name="ID">Parametr definuje jednoznačnou instanci (řádek) z user settings.</param>
		/// <param name="_typRezimu">Typ režimu práce seznamu.</param>
		public void SaveSettingsFiltru(GSeznamKPrevzetiDoSpisovnyFilterDto _dto, string ID, TypRezimuPraceSeznamu _typRezimu)
		{
			try
			{
				UserProcess.UserSettings.SetUserSetting(ID, "Vlastni", _dto.Vlastni.ToString());

				// Empty values are normalised to empty strings before ToString, so the stored keys
				// always exist.
				if (_dto.IxsSuPredavajici.IsNullOrEmpty)
				{
					_dto.IxsSuPredavajici = string.Empty;
				}

				if (_dto.IxsFunPredavajici.IsNullOrEmpty)
				{
					_dto.IxsFunPredavajici = string.Empty;
				}

				UserProcess.UserSettings.SetUserSetting(ID, "IxsSuPredavajici", _dto.IxsSuPredavajici.ToString());
				UserProcess.UserSettings.SetUserSetting(ID, "IxsFunPredavajici", _dto.IxsFunPredavajici.ToString());

                GWflClientCommon.SaveToSetUserSetting(ID, _dto.Datum, UserProcess, "Datum");

				Log.Debug("SaveSettingsFiltru:SaveSettingsFiltru 23100498 ID: {0}, IxsFunPredavajici: {1}", ID, _dto.IxsFunPredavajici);

				// TypPrevzeti is saved and loaded only in modes other than
				// NezobrazovatSeznamPredaniDoSpisovny. Keys here must match those in
				// GetSettingsFiltru.
				if (_typRezimu != TypRezimuPraceSeznamu.NezobrazovatSeznamPredaniDoSpisovny)
				{
					UserProcess.UserSettings.SetUserSetting(ID, "TypPrevzeti", ((int)_dto.TypPrevzeti).ToString());
				}
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception l_exc)
			{
				throw new GException(23100476, 23120240, l_exc);
			}
		}

		/// <summary>
		/// Načte z user settings definici filtrace.
		/// </summary>
		/// <param name="_dto">Filtrace.</param>
		/// <param name="ID">Parametr definuje jednoznačnou instanci (řádek) z user settings.</param>
		/// <param name="_typRezimu">Typ režimu práce seznamu.</param>
		public void GetSettingsFiltru(ref GSeznamKPrevzetiDoSpisovnyFilterDto _dto, string ID,  TypRezimuPraceSeznamu _typRezimu)
		{
			try
			{

				_dto.Vlastni = GWflClientCommon.GetSettingBoolValue(UserProcess.UserSettings.GetUserSetting(ID, "Vlastni"), false);

				// A missing key yields an empty string, which CreateFiltersKPrevzeti then leaves
				// out of the filters.
				_dto.IxsSuPredavajici = UserProcess.UserSettings.GetUserSetting(ID, "IxsSuPredavajici") ?? "";
				_dto.IxsFunPredavajici = UserProcess.UserSettings.GetUserSetting(ID, "IxsFunPredavajici") ?? "";

				_dto.Datum = GWflClientCommon.GetFromUserSetting(ID, UserProcess, "Datum");

				Log.Debug("GetSettingsFiltru:GetSettingsFiltru 23100499 ID: {0}, IxsFunPredavajici: {1}", ID, _dto.IxsFunPredavajici);

				if (_typRezimu != TypRezimuPraceSeznamu.NezobrazovatSeznamPredaniDoSpisovny)
				{
					// When nothing is stored, 1 is cast to TypPrevzetiDoSpisovny.
					_dto.TypPrevzeti = (TypPrevzetiDoSpisovny)GWflClientCommon.GetSettingIntValue(UserProcess.UserSettings.GetUserSetting(ID, "TypPrevzeti"), 1);
				}
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception l_exc)
			{
				throw new GException(23100477, 23120240, l_exc);
			}
		}
		#endregion

		#region Metody pro Formulář FrmPrevzetiDoSpisovnyDokumentu 
		#region Privátní metody
		/// <summary>
		/// Zjištění jestli vstupující dokument nebo spis je vyřízen.
		/// </summary>
		/// <param name="_row">Řádek tabulky s informacemi o spisech, složkách a dokumentech.</param>
		/// <returns> TRUE pokud je vyřízen, jinak false.</returns> 
		private bool IsVyrizeno(GObsahSpisuDataSet.SeznamRow _row)
		{
			if (_row == null)
			{
				throw new GArgumentNullException(23100379);
			}

			bool l_bReturn = false;
			try
			{
				// s_vyriz 1 decides at once. Otherwise typ_ag, s_ssl and stav_pis must all be
				// present, or the row is rejected.
				if (!_row.s_vyriz.IsNull && _row.s_vyriz.Value == 1)
				{
					l_bReturn = true;
				}
				else
				{
					if (_row.typ_ag == null || _row.typ_ag.IsNull)
					{
						throw new GArgumentNullException(23100381);
					}

					if (_row.s_ssl == null || _row.s_ssl.IsNull)
					{
						throw new GArgumentNullException(23100382);
					}

					if (_row.stav_pis == null || _row.stav_pis.IsNull)
					{
						throw new GArgumentNullException(23100383);
					}

					// For typ_ag 0, 20 and 190 with s_ssl 1 the result is always false. Otherwise
					// stav_pis must reach 20. For example, stav_pis 25 counts as vyřízeno but not
					// uzavřeno.
					switch (_row.typ_ag.Value)
					{
						case 0:
						case 20:
						case 190:

							if (_row.s_ssl == new GInt16(1))
							{
								l_bReturn = false;
							}
							else
							{
								l_bReturn = _row.stav_pis >= new GInt16(20);
							}
							break;

						default:
							l_bReturn = _row.stav_pis >= new GInt16(20);
							break;
					}
				}
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception l_exc)
			{
				throw new GException(23100320, 23120054, l_exc);
			}

			Log.Debug("IsVyrizeno:IsVyrizeno 23100318 _row.ixp: ", _row.ixp + ", l_bReturn: " + l_bReturn.ToString() + (l_bReturn ? "" : "  - 23100322"));

			return l_bReturn;
		}

		/// <summary>
		/// Zjištění jestli vstupující dokument nebo spis je uzavřen.
		/// </summary>
		/// <param name="_row">Řádek tabulky s informacemi o spisech, složkách a dokumentech.</param>
		/// <returns> TRUE pokud je uzavřen, jinak false.</returns> 
		private bool IsUzavreno(GObsahSpisuDataSet.SeznamRow _row)
		{
			if (_row == null)
			{
				throw new GArgumentNullException(23100380);
			}

			bool l_bReturn = false;
			try
			{
				if (_row.s_uzav.Value == 1)
				{
					l_bReturn = true;
				}
				else
				{
					// Same rule as IsVyrizeno but with threshold 30, and without the presence
					// checks on typ_ag, s_ssl and stav_pis.
					switch (_row.typ_ag.Value)
					{
						case 0:
						case 20:
						case 190:

							if (_row.s_ssl == new GInt16(1))
							{
								l_bReturn = false;
							}
							else
							{
								l_bReturn = _row.stav_pis >= new GInt16(30);
							}
							break;

						default:
							l_bReturn = _row.stav_pis >= new GInt16(30);
							break;
					}
				}
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception l_exc)
			{
				throw new GException(23100323, 23120054, l_exc);
			}

			Log.Debug("IsUzavreno:IsUzavreno 23100321 _row.ixp: ", _row.ixp + ", l_bReturn: " + l_bReturn.ToString() + (l_bReturn ? "" : "  - 23100322"));

			return l_bReturn;
		}
		#endregion
		#endregion
	}
}
