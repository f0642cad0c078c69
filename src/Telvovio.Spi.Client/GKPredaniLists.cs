/*
 * Wraps an application-logic object for listing and handing over records, and saves and loads two
 * kinds of filter settings per user. The list and hand-over methods pass their arguments straight
 * to that object and return its result unchanged. Each pair of filter methods writes and reads the
 * same setting keys under the ID the caller supplies. In the settings methods, a GException is
 * rethrown as is, and any other exception is wrapped in a new GException whose first code differs
 * per method.
 */
using System;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Client;

namespace Telvovio.Spi.Client
{
	public class GKPredaniLists : GAppLogicClient
	{
		private IGKPredaniLists m_oAppLogic;

		public GKPredaniLists(GUserProcess userProcess)
			: base(userProcess)
		{
			// Created once per instance through the user process, and used by every list and
			// hand-over method below.
			m_oAppLogic = (IGKPredaniLists)base.UserProcess.CreateObject(typeof(IGKPredaniLists));
		}

		public GSpitpreDataSet.SeznamDataTable SeznamDoSpisovny(params GFilter<FilSpitpre>[] filters)
		{
			return m_oAppLogic.SeznamDoSpisovny(filters);
		}

		public GSpiszupDataSet.SeznamDataTable SeznamPripravenychProSpravniArch(GString[] ixsUlozMist, params GFilter<FilSpiszup>[] filters)
		{
			return m_oAppLogic.SeznamPripravenychProSpravniArch(ixsUlozMist, filters);
		}

		public void PredatBalikyZeSpisovnyDoSpisovny(GString[] pids, GString ixsSpi, GString ixsFun, bool kontrolovatUlozMisto)
		{
			m_oAppLogic.PredatBalikyZeSpisovnyDoSpisovny(pids, ixsSpi, ixsFun, kontrolovatUlozMisto);
		}

		public GSpitpreDataSet.SeznamDataTable GetAktualSpitpreData()
		{
			return m_oAppLogic.GetAktualSpitpreData();
		}

		public void SaveSettingsFiltru(GProSpravniArchivFilterDto _dto, string ID)
		{
			try
			{
				base.UserProcess.UserSettings.SetUserSetting(ID, "Vlastni", $"{_dto.Vlastni}");
				// The year is written only when it is set and above 2000, so null or 1999 skips
				// the write and leaves any earlier stored year in place.
				if (!_dto.RokPredani.IsNull && _dto.RokPredani > 0 && _dto.RokPredani > 2000)
				{
					// Stored under the key "RokSkartace", the same key GetSettingsFiltru reads
					// back into RokPredani.
					base.UserProcess.UserSettings.SetUserSetting(ID, "RokSkartace", $"{_dto.RokPredani}");
				}
			}
			catch (GException)
			{
				// Rethrowing here keeps a GException from falling into the general handler below,
				// which would wrap it again.
				throw;
			}
			catch (Exception innerException)
			{
				throw new GException(23100478, 23120240, innerException);
			}
		}

		public void GetSettingsFiltru(ref GProSpravniArchivFilterDto _dto, string ID)
		{
			try
			{
				// A stored "Vlastni" setting is turned into a bool, with false passed as the
				// default.
				_dto.Vlastni = GWflClientCommon.GetSettingBoolValue(base.UserProcess.UserSettings.GetUserSetting(ID, "Vlastni"), defauldBoolValue: false);
				// The current year is passed as the default, and the result is wrapped in a
				// GInt16.
				_dto.RokPredani = new GInt16(GWflClientCommon.GetSettingIntValue(base.UserProcess.UserSettings.GetUserSetting(ID, "RokSkartace"), DateTime.Now.Year));
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception innerException)
			{
				throw new GException(23100479, 23120240, innerException);
			}
		}

		public void SaveSettingsFiltru(GSpisovnaFilterDto _dto, string ID)
		{
			try
			{
				base.UserProcess.UserSettings.SetUserSetting(ID, "IxsSpi", $"{_dto.IxsSpi}");
				base.UserProcess.UserSettings.SetUserSetting(ID, "IxsFunSpi", $"{_dto.IxsFunSpi}");
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception innerException)
			{
				throw new GException(23100480, 23120240, innerException);
			}
		}

		public void GetSettingsFiltru(ref GSpisovnaFilterDto _dto, string ID)
		{
			try
			{
				// Both values are copied as returned, with no default supplied, unlike the other
				// GetSettingsFiltru.
				_dto.IxsSpi = base.UserProcess.UserSettings.GetUserSetting(ID, "IxsSpi");
				_dto.IxsFunSpi = base.UserProcess.UserSettings.GetUserSetting(ID, "IxsFunSpi");
			}
			catch (GException)
			{
				throw;
			}
			catch (Exception innerException)
			{
				throw new GException(23100481, 23120240, innerException);
			}
		}
	}
}
