using System;
using System.Collections.Generic;
using System.Reflection;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using static Telvovio.Spi.Interface.FilSpisvyl;

namespace Telvovio.Spi.Client
{
	/// <summary>
	/// Klasa umo¾òující volat metody obsa¾ené v <see cref="IGVypujckyLists"/>
	/// </summary>
	public class GVypujckyLists : GAppLogicClient
	{
		#region Private variables

		private IGVypujckyLists m_oAppLogic;
		private GWflGlobal m_GWflGlobal;

		#endregion Private variables

		/// <summary>
		/// Getter na assembly této t¯¡dy.
		/// </summary>
		private static Assembly ThisAssembly
		{
			get { return typeof(GVypujckyLists).Assembly; }
		}

		/// <summary>
		/// Created on first use, so a GWflGlobal is built only when a spisovna filter actually
		/// looks up the current spisovna.
		/// </summary>
		protected GWflGlobal WflGlobalInst
		{
			get
			{
				if (m_GWflGlobal == null)
					m_GWflGlobal = new GWflGlobal(base.UserProcess);
				return m_GWflGlobal;
			}
		}

		/// <summary>
		/// Konstruktor t°¡dy GVypujckyLists.
		/// Vytv¾°í instanci pro <see cref="IGVypujckyLists"/>.
		/// </summary>
		/// <param name="userProcess">Referenceí na aktu·lnÌ UserProcess </param>
		public GVypujckyLists(GUserProcess userProcess) : base(userProcess)
		{
			// The app-logic proxy is resolved once here, and every pass-through method below calls
			// through it.
			m_oAppLogic = (IGVypujckyLists) base.UserProcess.CreateObject(typeof(IGVypujckyLists));
		}

		/// <summary>
		/// P¯echodov· metoda pro <see cref="IGVypujckyLists.SeznamVypujcekPohledUSU"/>
		/// </summary>
		/// <param name="filters">Pole obsahuje filtry</param>
		/// <returns>Vrací datatable</returns>
		public GNahlizeniNaUlozeneDataSet.SeznamDataTable SeznamVypujcekPohledUSU(GFilter<FilWflhpis>[] filters)
		{
			return m_oAppLogic.SeznamVypujcekPohledUSU(filters);
		}

		/// <summary>
		/// P¯echodov· metoda pro <see cref="IGVypujckyLists.ZmenaTerminu"/>
		/// </summary>
		/// <param name="ixsVyp">Kl¸Ë spisovÈho z·znamu. Je obsaûen v parametru <paramref name="ixsVyp"/></param>
		/// <param name="datVracNew">Nov˝ datum vr·cenÌ uöivateli. Je obsaûen v parametru <paramref name="datVracNew"/></param>
		public void ZmenaTerminu(GString ixsVyp, GDateTime datVracNew)
		{
			m_oAppLogic.ZmenaTerminu(ixsVyp, datVracNew);
		}

		/// <summary>
		/// Metoda naËte filtry z DTO.
		/// </summary>
		/// <param name="_model">Empatick˝ model</param>
		/// <returns>Filtry naËtenÈ z DTO</returns>
		public List<GFilter<FilSpisvyl>> GetFiltersSeznamVypujcek(GPrehledVypujcekFilterDto _model)
		{
			// A null model is rejected before any filter is built.
			if (_model == null)
				throw new GArgumentNullException(23100467);
			List<GFilter<FilSpisvyl>> filters = new List<GFilter<FilSpisvyl>>();
			//Filtr podle ˙diole spisu
			if (!_model.IxsVyl.IsNullOrEmpty)
			{
				// A given IxsVyl selects one loan directly. It becomes the only filter, and date,
				// list type and state are ignored, so Datum may be null on this path.
				filters.Add(zadatIxsVyl, OperatorEnum.equal, _model.IxsVyl);
			}
			else
			{
				#region Datum

				//DatumOd a datumDo nemuûe b˝t null
				if (_model.Datum == null || _model.Datum.start.IsNull || _model.Datum.end.IsNull)
					throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120093));

				//°azenÌ datumu
				GWflClientCommon.SetDatesFromTo(_model.Datum.start, _model.Datum.end, UserProcess);
				// The missing-date check and SetDatesFromTo stay outside the try. Inside it, a
				// GException passes through unchanged, and any other exception becomes GException
				// 23100073/23120054.
				try
				{
					//Filtrov·nÌ od-do
					filters.Add(zadatDatumVypujceni, OperatorEnum.greaterEqual, _model.Datum.start);
					// The end date goes through IGWflCommon.ResolveDateTimeDo before it serves as
					// the inclusive upper bound, while the start is used as given.
					filters.Add(zadatDatumVypujceni, OperatorEnum.lessEqual, IGWflCommon.ResolveDateTimeDo(_model.Datum.end));

					#endregion Datum

					// Assigned only in the seznamAktualnichVypujcek branch; no other path reads
					// it.
					GDateTime now;

					//V z·vislosti na TypSeznamuVypujcek se bude filtrovat
					switch (_model.TypSeznamuVypujcek)
					{
						#region Filtr 1: Seznam aktu·lnÌch v˝pujËek

						// Overdue and current loans are measured against server time, not the
						// client clock.
						case TypSeznamuVypujcekEnum.seznamAktualnichVypujcek:
							//Aktu·ln√ ËasovÈ rozsah
							now = GWflClientCommon.GetServerDateTime();
							switch (_model.StavVypujceni)
							{
								// Strictly less, so a termin equal to now counts as current (next
								// case), not overdue.
								case StavVypujceniEnum.prekroeno:
									//Datum vypr≈ujËky je men˘ ne aktu·lnÌ datum
									filters.Add(zadatDatumTermin, OperatorEnum.less, now);
									break;

								//Aktu·lnÌ obsahuje i datum, tzn. mi mÏ kromÏ toho, co je ve stavu prekroen max. datum tak musÌ zase zobrazovat i aktu·lnÌ, ten filtr se tam nedÏl·.
								case StavVypujceniEnum.aktualni:
									// A current loan has its termin from now up to
									// ResolveDateTimeDo(now). Other StavVypujceni values add no
									// termin filter at all.
									filters.Add(zadatDatumTermin, OperatorEnum.greaterEqual, new GDateTime((DateTime)now));
									filters.Add(zadatDatumTermin, OperatorEnum.lessEqual, IGWflCommon.ResolveDateTimeDo(now));
									break;
							}
							//Typ v˝pujËky (V˝p. ke spisovÈ slu˛bÏ, V˝pujËka ext. subjekt˘m, ...)
							switch (_model.TypVypujceni)
							{
								//V˝pujËka ke spisovÈ slu˛bÏ
								case TypVypujceniEnum.vypujckaVnitrni:
									// Internal and external loans are told apart by zadatPlatnost
									// 1 and 2. Any other TypVypujceni adds no zadatPlatnost
									// filter.
									filters.Add(zadatPlatnost, OperatorEnum.equal, new GInt16(1));
									if (_model.InterniSubjekt != null && !_model.InterniSubjekt.ixs_fun.IsNullOrEmpty)
										filters.Add(zadatFunkce, OperatorEnum.equal, _model.InterniSubjekt.ixs_fun);
									break;

								//V˝pujËka ext. subjekt˘m
								case TypVypujceniEnum.vypujckaExterni:
									filters.Add(zadatPlatnost, OperatorEnum.equal, new GInt16(2));
									if (!_model.ExterniSubject.IxsEsu.IsNullOrEmpty)
									{
										filters.Add(zadatKodSubjektu, OperatorEnum.equal, _model.ExterniSubject.IxsEsu);

										//Pokud bude vyplnÏn licencÌ poËet, a taktÈû po¯adÌ, tak se bude filtrovat i podle tÏchto atributu
										if (!_model.ExterniSubject.Lic.IsNullOrEmpty && !_model.ExterniSubject.Poradi.IsNull)
										{
											// Licence and order narrow the subject only together.
											// If either is missing, neither is added.
											filters.Add(zadatLicence, OperatorEnum.equal, _model.ExterniSubject.Lic);
											filters.Add(zadatPoradi_v, OperatorEnum.equal, _model.ExterniSubject.Poradi);
										}
									}
									break;
							}
							break;

						#endregion Filtr 1: Seznam aktu·lnÌch v˝pujËek

						#region Filtr 2: evidence spisÙ v ob¯hu

						case TypSeznamuVypujcekEnum.seznamVypujcek:
							// The function filter applies only to own loans. Subject, and function
							// when used, fall back to the session's IxsSu/IxsFun when the model
							// gives none.
							if (_model.Vlastni) filters.Add(zadatFunkce, OperatorEnum.equal, _model.InterniSubjekt == null || _model.InterniSubjekt.ixs_fun.IsNullOrEmpty ? UserProcess.SessionInfo.IxsFun : _model.InterniSubjekt.ixs_fun);
							filters.Add(zadatStav, OperatorEnum.ne, new GInt16(0));
							filters.Add(zadatSubjekt, OperatorEnum.equal, _model.InterniSubjekt == null || _model.InterniSubjekt.ixs_su.IsNullOrEmpty ? UserProcess.SessionInfo.IxsSu : _model.InterniSubjekt.ixs_su);
							break;

						#endregion Filtr 2: evidence spisÙ v ob¯hu
					}

					// Only these three list types take a spisovna filter. An explicit ZeSpisovny
					// wins over the current spisovna, and with neither set no spisovna filter is
					// added.
					if (_model.TypSeznamuVypujcek == TypSeznamuVypujcekEnum.seznamAktualnichVypujcek
						|| _model.TypSeznamuVypujcek == TypSeznamuVypujcekEnum.seznamVypujcek
						|| _model.TypSeznamuVypujcek == TypSeznamuVypujcekEnum.seznamVypujcekDofiltrovane)
					{
						if (!_model.ZeSpisovny.IsNullOrEmpty)
							filters.Add(zadatSpisovna, OperatorEnum.equal, _model.ZeSpisovny);
						else if(!WflGlobalInst.AktualniSpisovna.IsNullOrEmpty)
							filters.Add(zadatSpisovna, OperatorEnum.equal, WflGlobalInst.AktualniSpisovna);
					}

					switch (_model.TypSeznamuVypujcek)
					{
						case TypSeznamuVypujcekEnum.seznamAktualnichVypujcek:
						case TypSeznamuVypujcekEnum.seznamVypujcek:

							#region Filtr 4:  Stav v˝pujËky

							switch (_model.StavVypujceni)
							{
								//V˝pujky ve stavu v˝pujËka.
								case StavVypujceniEnum.vypujceno:
									// Skipped for seznamVypujcek, which already carries zadatStav
									// ne 0 from above; equal 0 would contradict it.
									if (_model.TypSeznamuVypujcek != TypSeznamuVypujcekEnum.seznamVypujcek)
										filters.Add(zadatStav, OperatorEnum.equal, new GInt16(0));
									break;
								case StavVypujceniEnum.vypujceneExterni:
								case StavVypujceniEnum.prekroeno:
								case StavVypujceniEnum.aktualni:
									// One filter on zadatStav carrying the three values 1, 2 and
									// 3. Overdue and current share this state set and differ only
									// by the termin filter added earlier.
									var modes = new List<GOperatorValue>();
									modes.Add(new GOperatorValue(OperatorEnum.eq, new GInt16(1)));
									modes.Add(new GOperatorValue(OperatorEnum.eq, new GInt16(2)));
									modes.Add(new GOperatorValue(OperatorEnum.eq, new GInt16(3)));
									filters.Add(new GFilter<FilSpisvyl>(zadatStav, modes.ToArray()));
									break;
								//Po pouûit√ ses·n
								case StavVypujceniEnum.posesani:
									filters.Add(zadatStav, OperatorEnum.equal, new GInt16(4));
									break;
							}
							break;

							#endregion Filtr 4:  Stav v˝pujËky

						// This list type gets no filters from the first switch: only dates,
						// spisovna and state. A StavVypujceni outside these four cases leaves the
						// state unfiltered.
						case TypSeznamuVypujcekEnum.seznamVypujcekDofiltrovane:

							#region Filtr 5:  Stav v˝pujËky

							switch (_model.StavVypujceni)
							{
								//Po pouûit√
								case StavVypujceniEnum.poUziti:
									filters.Add(zadatStav, OperatorEnum.equal, new GInt16(10));
									break;
								//VrÆceno
								case StavVypujceniEnum.vraceno:
									filters.Add(zadatStav, OperatorEnum.equal, new GInt16(15));
									break;
								//Neaktu·ln√ -loh
								case StavVypujceniEnum.neaktualni:
									filters.Add(zadatStav, OperatorEnum.equal, new GInt16(20));
									break;
								//Vöe
								case StavVypujceniEnum.vse:
									var modes2 = new List<GOperatorValue>();
									modes2.Add(new GOperatorValue(OperatorEnum.eq, new GInt16(10)));
									modes2.Add(new GOperatorValue(OperatorEnum.eq, new GInt16(15)));
									modes2.Add(new GOperatorValue(OperatorEnum.eq, new GInt16(20)));
									filters.Add(new GFilter<FilSpisvyl>(zadatStav, modes2.ToArray()));
									break;
							}
							break;

							#endregion Filtr 5:  Stav v˝pujËky
					}
				}
				catch (GException)
				{
					throw;
				}
				catch (Exception e)
				{
					throw new GException(23100073, 23120054, e);
				}
			}
			// On the IxsVyl path this holds exactly one filter.
			return filters;
		}

		/// <param name="nejdeOSpisovnu">P¯i false a p¯iheven IXS_SP se filtruje podle pole spisovny</param>
		public List<GFilter<FilSpisvyl>> GetFiltersSeznamVypujcek(GDateTime datVypujceniOd, GDateTime datVypujceniDo, bool vlastni, GString ixsSuDo, GString ixsFunDo, bool nejdeOSpisovnu)
		{
			if (datVypujceniOd.IsNull || datVypujceniDo.IsNull)
				throw new GNonFatalException(GResources.GetResourceText(ThisAssembly, 23120093));

			GWflClientCommon.SetDatesFromTo(datVypujceniOd, datVypujceniDo);

			List<GFilter<FilSpisvyl>> filters = new List<GFilter<FilSpisvyl>>();
			try
			{
				// filtrovani datumem
				filters.Add(zadatDatumVypujceni, OperatorEnum.greaterEqual, new GDateTime((DateTime)datVypujceniOd));
				// The end is cut to its date first, so a time of day on datVypujceniDo has no
				// effect on the bound.
				filters.Add(zadatDatumVypujceni, OperatorEnum.lessEqual, IGWflCommon.ResolveDateTimeDo(datVypujceniDo.BaseValue.Date));

				// statementy do datového sptapu pøidávám jen pokud se nejedná o filtrování seznamu výpujèek ve spisovnì 
				if (GWflClientCommon.IsFazeTypuSpisovna() && !WflGlobalInst.AktualniSpisovna.IsNullOrEmpty && !nejdeOSpisovnu)
					filters.Add(zadatSpisovna, OperatorEnum.equal, WflGlobalInst.AktualniSpisovna);
				else
				{
					// Reached when the phase is not spisovna, no current spisovna is set, or
					// nejdeOSpisovnu is true. Only the spisovna branch above skips the state and
					// subject filters.
					filters.Add(zadatStav, OperatorEnum.ne, new GInt16(0));
					filters.Add(zadatSubjekt, OperatorEnum.equal, ixsSuDo.IsNullOrEmpty ? UserProcess.SessionInfo.IxsSu : ixsSuDo);

					if (vlastni)             // pokud se nejedná o filtrování seznamu výpujèek ve spisovnì, ale máme filtr vypujcky vlastnich spisu, pøidáme filtrování dle aktuální funkce nebo dle funkce u výpujèky
						filters.Add(zadatFunkce, OperatorEnum.equal, ixsFunDo.IsNullOrEmpty ? UserProcess.SessionInfo.IxsFun : ixsFunDo);
				}
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new GException(23100468, 23120054, e);
			}

			return filters;
		}

		/// <summary>
		/// Metoda ukládá nastavení filtru
		/// </summary>
		/// <param name="_dto">Empatick˝ model</param>
		/// <param name="ID">ID pøenedené ze zavolané metody</param>
		public void SaveSettingsFiltru(GPrehledVypujcekFilterDto _dto, String ID)
		{
			// The keys written here must match those read in GetSettingsFiltru. Enums are stored
			// as their int value so they can be parsed back.
			try
			{
				//Ukl·d·nÌ filtr˘
				base.UserProcess.UserSettings.SetUserSetting(ID, "Vlastni", _dto.Vlastni.ToString());
				base.UserProcess.UserSettings.SetUserSetting(ID, "StavVypujceni", ((int)_dto.StavVypujceni).ToString());
				base.UserProcess.UserSettings.SetUserSetting(ID, "TypVypujceni", ((int)_dto.TypVypujceni).ToString());
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new GException(23100484, 23120240, e);
			}
		}

		/// <summary>
		/// Metoda naËÌt· filtry dle ID
		/// </summary>
		/// <param name="_dto">Empatick˝ model</param>
		/// <param name="ID">ID pøenesené ze zavolané metody</param>
		public void GetSettingsFiltru(ref GPrehledVypujcekFilterDto _dto, String ID)
		{
			try
			{
				//Naëtenì filtr˘ dle ID
				_dto.Vlastni = GWflClientCommon.GetSettingBoolValue(base.UserProcess.UserSettings.GetUserSetting(ID, "Vlastni"), false);
				// An int from settings is cast to the enum without a range check, so a value no
				// member has passes through. 0 is the fallback handed to GetSettingIntValue.
				_dto.StavVypujceni = (StavVypujceniEnum)GWflClientCommon.GetSettingIntValue(base.UserProcess.UserSettings.GetUserSetting(ID, "StavVypujceni"), 0);
				_dto.TypVypujceni = (TypVypujceniEnum)GWflClientCommon.GetSettingIntValue(base.UserProcess.UserSettings.GetUserSetting(ID, "TypVypujceni"), 0);
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new GException(23100485, 23120240, e);
			}
		}
	}
}
