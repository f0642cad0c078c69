/*
 * GSpiGlobal is a client-side front for archive (spisovna) operations. Most of its members forward
 * to an application-logic object that the constructor creates from the user process, and a few
 * read or write values in the user-process context. Its main logic builds a table of IDs for a
 * collective archive sheet from a dictionary that maps each ID to a list mode. Packages are
 * expanded into their documents, and files into their content. Failures on single entries are
 * gathered into a message instead of stopping the run. GThisAssembly supplies a lazily created
 * resource manager and facts about the assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security;

using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Gin.Interface;
using Telvovio.Spi.Interface;
using Telvovio.Ssl.Client;
using Telvovio.Ssl.Interface;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;
using Telvovio.ControlsLogic.Client;
using Telvovio.ControlsLogic.Interface;

namespace Telvovio.Spi.Client
{

	public class GSpiGlobal : GWflGlobal
	{
		/// <summary>
		/// Static logger shared by all instances and used only for debug traces.
		/// </summary>
		private static readonly IGLogger Log = GLogManager.CurrentClassLogger();

		/// <summary>
		/// Stays null until the first read of BalikAppLogicInst.
		/// </summary>
		IGBalik m_BalikAppLogicInst = null;
		/// <summary>
		/// Set once in the constructor, and every forwarding member calls through it, so it is in
		/// place before any of them can run.
		/// </summary>
		private IGSpiGlobal m_oAppLogic = null;

		/// <summary>
		/// Assembly used to look up the resource text for the failure header in
		/// GetIDsISbernyArchDokSpisBalik.
		/// </summary>
		private static Assembly ThisAssembly { get { return typeof(GSpiGlobal).Assembly; } }
		public IGBalik BalikAppLogicInst
		{
			get
			{
				if (m_BalikAppLogicInst == null)
				{
					// Created on first access and then reused for the lifetime of this instance.
					m_BalikAppLogicInst = new GServiceClient(UserProcess).CreateObject<IGBalik>();
				}
				return m_BalikAppLogicInst;
			}
		}

		public bool MoznoPristupDoViceSpisoven
		{
			get
			{
				// The flag is kept as a string in the user-process context under the same key the
				// setter writes, and is turned back into a bool by GetSettingBoolValue.
				return GWflClientCommon.GetSettingBoolValue(UserProcess.Context.GetParamStrValue("MoznoPristupDoViceSpisoven"));
			}
			set
			{
				// Stores bool.ToString(), that is "True" or "False", which the getter parses back.
				UserProcess.Context.AddParam("MoznoPristupDoViceSpisoven", value.ToString());
			}
		}

		public GSpiGlobal(GUserProcess userProcess)
			: base(userProcess)
		{
			m_oAppLogic = (IGSpiGlobal)UserProcess.CreateObject(typeof(IGSpiGlobal));

		}

		public GSpisspiDataSet.SeznamDataTable GetAktualniSpisovny(bool PouzePristupneFunkci = true)
		{
			return m_oAppLogic.GetAktualniSpisovny(PouzePristupneFunkci);
		}

		public bool IsPouzeJednaSpisovna(bool _sPristupemFunkce)
		{
			GString _ixsSpi;
			string _nazevSpi;
			// Throws away the ID and name outputs of the three-argument overload.
			return IsPouzeJednaSpisovna(_sPristupemFunkce, out _ixsSpi, out _nazevSpi);
		}

		public bool IfPrehledySkartacniRizeni(SpictspEnum _typSpisovny)
		{

			// The result starts as true and is cleared in two cases: the SS archive type, or
			// database parameter gin_n23_vedd equal to 1 while gin_n23_poso is not 1. Both
			// parameters default to 0, so when neither is set the result stays true. For example,
			// vedd=1 and poso=0 give false, and vedd=1 and poso=1 give true.
			bool _ifPrehledySkartacniRizeni = true;
			if (_typSpisovny == SpictspEnum.SS)
			{
				_ifPrehledySkartacniRizeni = false;
			}
			else if (UserProcess.Configuration.GetDatabaseParameter("gin_n23_vedd", 0) == 1 && UserProcess.Configuration.GetDatabaseParameter("gin_n23_poso", 0) != 1)
			{
				// Logged before the value is cleared, so this trace always shows true.
				Log.Debug("AddPrehledySkartacniRizeni 23900018/1", _ifPrehledySkartacniRizeni.ToString());
				_ifPrehledySkartacniRizeni = false;
			}
			Log.Debug("AddPrehledySkartacniRizeni 23900018/2", _ifPrehledySkartacniRizeni.ToString());
			return _ifPrehledySkartacniRizeni;
		}

		/// <summary>
		/// Context parameter key shared by the getter and the setter below.
		/// </summary>
		private const string VlozitParovyKod = "000000N0CKHA";

		public GBoolean GetIfVlozitDoBalikuIParovyDokument()
		{
			// GBoolean.Null means no value is stored: it is returned when the context parameter is
			// an empty string, which keeps it apart from an explicit false.
			GBoolean vlozitDoBalikuIParovyDokument = GBoolean.Null;
			string sVlozitDoBalikuIParovyDokument = UserProcess.Context.GetParamStrValue(VlozitParovyKod);
			if (sVlozitDoBalikuIParovyDokument != string.Empty)
			{
				vlozitDoBalikuIParovyDokument = GWflClientCommon.GetSettingBoolValue(sVlozitDoBalikuIParovyDokument);
			}
			return vlozitDoBalikuIParovyDokument;
		}

		public void SetIfVlozitDoBalikuIParovyDokument(GBoolean _value)
		{
			// Null and GBoolean.Null are ignored, so this method cannot remove a stored value.
			if (_value != null && _value != GBoolean.Null)
			{
				UserProcess.Context.SetAddParam(VlozitParovyKod, _value);
			}
		}

		public bool UkladatSIPBalickyNaLocal(TypGenerovanehoBalickuDlePrijemce _typ)
		{
			// Esspras packages always count as SIP. Every other type follows the user setting.
			if (_typ == TypGenerovanehoBalickuDlePrijemce.Esspras)
			{
				//ak je to balicky pre ESSPRAS, vzdy je to SIP
				return true;
			}
			else //TypGenerovanehoBalickuDlePrijemce.Ostatni
			{
				return UkladatSIPBalickyNaLocalDleUserSettings();
			}
		}

		public bool UkladatSIPBalickyNaLocalDleUserSettings()
		{
			return GWflClientCommon.UkladatSIPBalickyNaLocal;
		}

		public bool IsPouzeJednaSpisovna(bool _sPristupemFunkce, out GString _ixsSpi)
		{
			string _nazevSpi;
			return IsPouzeJednaSpisovna(_sPristupemFunkce, out _ixsSpi, out _nazevSpi);

		}

		public GSpisspiDataSet.SeznamRow GetSpisovnaInfo(GString _ixsSpi)
		{
			try
			{
				// A null or empty ID is rejected before any read.
				if (_ixsSpi.IsNullOrEmpty)
				{
					throw new GArgumentNullException(23100009);
				}

				// Reads archives filtered by equal ID and returns the first row. If nothing
				// matches, Rows[0] throws a non-G exception, which the last catch wraps.
				return new GReaderSpisspi(UserProcess).ReadData(new GFilter<FilterSpisspi>(FilterSpisspi.IxsSpi, OperatorEnum.Equal, _ixsSpi)).Rows[0];
			}
			catch (GException)
			{
				// GExceptions pass through unchanged so their codes are kept. Any other exception
				// is wrapped below.
				throw;
			}
			catch (Exception exc)
			{
				throw new GException(23100131, 23120054, exc);
			}
		}

		public bool LzeMenitSkartZnak(GString skarZnak)
		{
			return m_oAppLogic.LzeMenitSkartZnak(skarZnak);
		}



		/// <summary>
		/// Vrati seznam ID
		/// </summary>
		/// <param name="pids"></param>
		/// <param name="l_sHlaska"></param>
		/// <returns></returns>
		public GSbernyArchBalikDokSpisDataSet.SeznamDataTable GetIDsISbernyArchDokSpisBalik(Dictionary<GString, TypRezimuPraceSeznamu> pids, bool pouzeEle, out string l_sHlaska)
		{
			GSbernyArchBalikDokSpisDataSet.SeznamDataTable _PIDs = new GSbernyArchBalikDokSpisDataSet.SeznamDataTable();
			l_sHlaska = string.Empty;
			try
			{
				// An empty dictionary gives an empty table and an empty message. Otherwise each
				// entry is expanded by its mode, and the document and spis modes share the same
				// handler.
				if (pids.Count > 0)
				{
					// projedu ID - tady nejsou stejne ID  "ls_spisify" jako v celem generatoru balicku
					foreach (KeyValuePair<GString, TypRezimuPraceSeznamu> pid in pids)
					{
						try
						{
							switch (pid.Value)
							{
								case TypRezimuPraceSeznamu.ZarazeniDleSpisu:
									GetIDsSbernehoArchuDokSpis(pid.Key, GString.Null, pouzeEle, ref _PIDs);
									break;
								case TypRezimuPraceSeznamu.ZarazeniDokumentuDoSpisu:
								case TypRezimuPraceSeznamu.ZarazeniDleDokumentu:
									//neevid si to resi sam uvnitr teto funkcse
									GetIDsSbernehoArchuDokSpis(pid.Key, GString.Null, pouzeEle, ref _PIDs);
									break;
								case TypRezimuPraceSeznamu.ZarazeniDleZpracovatelskehoBalicku:
									GetIDsSbernehoArchuBaliku(pid.Key, pouzeEle, ref _PIDs);
									break;
								default:
									// Modes not listed add no rows.
									break;
							}
						}
						catch (Exception exc)
						{
							// The resource header is added only before the first failure. Later
							// failures just append.
							if (l_sHlaska == string.Empty)
							{
								l_sHlaska += GResources.GetResourceText(ThisAssembly, 23120099, true) + ":" + Environment.NewLine;
							}
							// pid is a KeyValuePair, so its text takes the "[key, value]" form.
							// The loop then goes on with the next entry.
							l_sHlaska += pid + " - " + exc.Message + ", ";

						}

					}
				}
			}

			catch (Exception exc)
			{
				// Reached only for errors outside the per-entry catch, such as reading Count on a
				// null dictionary.
				throw new GException(23100099, 23120054, exc);
			}
			return _PIDs;
		}


		/// <summary>
		/// Pridani do seznamu pro generovani sberneho archu pro komplet DS a Job do existujiciho seznamu (balik nebo spis)
		/// </summary>
		/// <param name="_ixp"></param>
		/// <param name="_PIDs"></param>
		public void GetIDsSbernehoArchuDokSpis(GString _ixp, GString _ixs_zup, bool pouzeEle, ref GSbernyArchBalikDokSpisDataSet.SeznamDataTable _PIDs)
		{
			try
			{
				// An unregistered item gets a single row, or none when pouzeEle is set. A
				// registered item is read from the database and gets a row unless pouzeEle is set
				// and its SEle is 0. If it is a file, its content rows follow.
				Log.Debug("GetIDsSbernehoArchuDokSpis 23100301/1 START ixp: {0}", _ixp);
				GNeevidDokSpisDto neevidDetail;
				if (IsNeevidovDokSpis(_ixp, out neevidDetail))
				{
					if (!pouzeEle)
					{
						AddRowSbernehoArchu(_ixp, _ixs_zup, neevidDetail.priz_spis == (short)SpispEnum.JeSpis, ref _PIDs);
					}
				}
				else
				{
					GDetWflspid dokSpis = new GDetWflspid(UserProcess);
					dokSpis.ReadDbData(_ixp);

					if (!pouzeEle || dokSpis.SEle != (short)0)
					{
						AddRowSbernehoArchu(_ixp, _ixs_zup, dokSpis.PrizSpis == (short)SpispEnum.JeSpis, ref _PIDs);
					}

					// JE SPIS
					if (dokSpis.PrizSpis == (short)SpispEnum.JeSpis)
					{
						// For TypSpis 2 this check runs after the file's own row is added. If it
						// throws, that row stays and none of the file's content is added.
						if (dokSpis.TypSpis == (short)2)
							GDetWflspid.CheckExistenceSpojenehoSbernehoArchu(UserProcess, dokSpis.Ixp);
						// Content rows are filtered by s_ele the same way as the file itself, and
						// each one points ixp_spis at the parent file.
						GObsahSpisuDataSet.SeznamDataTable obsahDoBalicku = new GDetSslsdcj(UserProcess).ObsahSpisu(dokSpis.Ixp, true);

						foreach (GObsahSpisuDataSet.SeznamRow rowSeznamSpisyCJ in obsahDoBalicku)
						{
							if (!pouzeEle || rowSeznamSpisyCJ.s_ele != (short)0)
							{
								GSbernyArchBalikDokSpisDataSet.SeznamRow rowSeznamBalikySA = _PIDs.NewSeznamRow();
								// ixs_zup is filled only when a package ID was passed in, that is
								// when the call comes from GetIDsSbernehoArchuBaliku.
								if (!_ixs_zup.IsNullOrEmpty) rowSeznamBalikySA.ixs_zup = _ixs_zup;
								rowSeznamBalikySA.ixp_spis = _ixp;
								rowSeznamBalikySA.ixp = rowSeznamSpisyCJ.ixp;
								_PIDs.AddSeznamRow(rowSeznamBalikySA);
							}
						}
					}
				}
				Log.Debug("GetIDsSbernehoArchuDokSpis 23100301/2 END ixp: {0}", _ixp);
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new GException(23100114, 23120054, exc);
			}
		}

		public bool IsNeevidovDokSpis(GString _ixp, out GNeevidDokSpisDto _detail)
		{
			// Cleared before the try so the out parameter is set on every path that returns.
			_detail = null;
			try
			{
				_detail = new GDetailNeevidDokSpis(UserProcess).Detail(_ixp);
				if (_detail == null)
				{
					return false;
				}
				// Only a priz_neevid of 1 counts as unregistered. A null detail counts as
				// registered.
				return _detail.priz_neevid.Value == (short)1;
			}
			// kdyz neexituje dokument - nebylo zvoleno jeko spis, neni findnute v nespisoch - i kdyz je spis tak tato vyjimka je tu ocakavana
			catch (GNonFatalException)
			{
				// Per the existing comment, this exception is expected for normal documents and
				// files and means "not unregistered".
				return false;
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new GException(23100303, 23120054, exc);
			}

		}

		private static void AddRowSbernehoArchu(GString _ixp, GString _ixs_zup, bool _isSpis, ref GSbernyArchBalikDokSpisDataSet.SeznamDataTable _PIDs)
		{
			// ixp is always filled. ixp_spis is set to the same ID only for files, so a plain
			// document row leaves ixp_spis empty.
			GSbernyArchBalikDokSpisDataSet.SeznamRow rowSeznamBalikySA = _PIDs.NewSeznamRow();
			if (!_ixs_zup.IsNullOrEmpty)
				rowSeznamBalikySA.ixs_zup = _ixs_zup;
			if (_isSpis)
				rowSeznamBalikySA.ixp_spis = _ixp;
			rowSeznamBalikySA.ixp = _ixp;
			_PIDs.AddSeznamRow(rowSeznamBalikySA);
		}


		/// <summary>
		/// Pridani do seznamu pro generovani sberneho archu pro komplet DS a Job do existujiciho seznamu (balik nebo spis)
		/// </summary>
		/// <param name="_ixsZup"></param>
		/// <param name="_PIDs"></param>
		public void GetIDsSbernehoArchuBaliku(GString _ixsZup, bool pouzeEle, ref GSbernyArchBalikDokSpisDataSet.SeznamDataTable _PIDs)
		{
			try
			{
				// The package content is fetched through BalikAppLogicInst, which is created on
				// demand.
				GObsahBalikuRequest f = GSpiCommon.GetObsahBalikuFilterRequest(_ixsZup, false);
				Log.Debug(f, "GetIDsSbernehoArchuBaliku 23900029/1 START ixs_zup: {0}", _ixsZup);
				GObsahBalikuResponse dokumentyVBaliku = BalikAppLogicInst.ListObsahBaliku(f);
				Log.Debug(f, "GetIDsSbernehoArchuBaliku 23900029/2  START ixs_zup: {0}", _ixsZup);
				//Dokumenty v baliku

				foreach (var d in dokumentyVBaliku.Data)
				{
					// Each document is expanded with the package ID so its rows carry ixs_zup.
					// GExceptions rethrown there stop the remaining documents of this package.
					GetIDsSbernehoArchuDokSpis(d.ixp, _ixsZup, pouzeEle, ref _PIDs);
				}
				Log.Debug("GetIDsSbernehoArchuBaliku 23900029/3 END ixs_zup: {0}", _ixsZup);
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception exc)
			{
				// Non-G exceptions are wrapped with SPI and WFL message constants rather than the
				// numeric codes used elsewhere.
				throw new GException(GSpiConstants.ErrSpiMessage.SpiSpisArchEmptyListOriginalniSpisy, GWflConstants.ErrWflMessage.ExceptionTextArg1, exc, GString.Null);
			}
		}

		public bool IsPovolenaSpisovna(GString _ixsSpi)
		{
			return m_oAppLogic.IsPovolenaSpisovna(_ixsSpi);
		}

		public GString GetIxsSpiPrvni()
		{
			string _nazev;
			string _hlaska;
			// Throws away the name and message outputs.
			return GetIxsSpiPrvni(out _nazev, out _hlaska);
		}

		public GString GetIxsSpiPrvni(out string _nazev)
		{
			string _hlaska;
			return m_oAppLogic.GetIxsSpiPrvni(out _nazev, out _hlaska);
		}

		public GString GetIxsSpiPrvni(out string _nazev, out string _hlaska)
		{
			return m_oAppLogic.GetIxsSpiPrvni(out _nazev, out _hlaska);
		}

		public bool LzeZrusitPredani(GInt16 _prizVyp, GInt16 _stavSul)
		{
			return m_oAppLogic.LzeZrusitPredani(_prizVyp, _stavSul);
		}


		public bool LzePripravitKPredani(GInt16 _prizVyp, GInt16 _stavSul)
		{
			return m_oAppLogic.LzePripravitKPredani(_prizVyp, _stavSul);
		}

		public bool IsPovolenoMazaniSkartovanychDokSpis()
		{
			return m_oAppLogic.IsPovolenoMazaniSkartovanychDokSpis();
		}

		public bool IsPouzeJednaSpisovna(bool _sPristupemFunkce, out GString _ixsSpi, out string _nazevSpi)
		{
			return m_oAppLogic.IsPouzeJednaSpisovna(_sPristupemFunkce, out _ixsSpi, out _nazevSpi);
		}

		public GString GetNazevBaliku(GString _ixsZup)
		{
			return m_oAppLogic.GetNazevBaliku(_ixsZup);
		}

		public GInt16 TypSpisovny
		{
			// The value lives on the application-logic object, not in this instance.
			get { return m_oAppLogic.TypSpisovny; }
			set { m_oAppLogic.TypSpisovny = value; }
		}

	}


	internal partial class GThisAssembly : IGObject
	{

		/// <summary>
		/// When null, the resource base name becomes the namespace joined to itself with a dot.
		/// </summary>
		static string m_csResourceFile = null;
		static System.Resources.ResourceManager m_oResourceManager = null;

		public static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// Created on first access and then reused.
				if (m_oResourceManager == null)
					m_oResourceManager = new System.Resources.ResourceManager(m_csResourceFile != null ? m_csResourceFile : AssemblyNamespace + "." + AssemblyNamespace, GThisAssembly.Assembly);
				return m_oResourceManager;
			}
		}

		/// <summary>
		/// The assembly and namespace are found through the EmptyStruct type.
		/// </summary>
		public static System.Reflection.Assembly Assembly { get { return typeof(EmptyStruct).Assembly; } }

		/// <summary>
		/// Reads the assembly name from the file at Assembly.Location on every access.
		/// </summary>
		public static System.Reflection.AssemblyName AssemblyName { get { return System.Reflection.AssemblyName.GetAssemblyName(Assembly.Location); } }

		public static string AssemblyNamespace { get { return typeof(EmptyStruct).Namespace; } }

		public static string FileName { get { return System.IO.Path.GetFileName(Assembly.Location); } }

	}

}
