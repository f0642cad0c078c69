/*
 * Wraps an application-logic object for storing, handing over, packing and removing records and
 * for changing their file mark. Most methods pass their arguments straight through to that object.
 * The two storage methods first run the placement DTO through GSpiClientCommon.ResolveUlozeni.
 * Inserting into a package first runs a count check on a package-detail helper that is created on
 * first use.
 */
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Client
{
	public class GKUlozeniLists : GAppLogicClient
	{
		private IGKUlozeniLists m_oAppLogic;

		private GDetailBaliku m_GDetailBaliku;

		/// <summary>
		/// Built on first access with this instance's user process, then reused for every later
		/// call.
		/// </summary>
		private GDetailBaliku DetailBalikuInst
		{
			get
			{
				if (m_GDetailBaliku == null)
				{
					m_GDetailBaliku = new GDetailBaliku(base.UserProcess);
				}
				return m_GDetailBaliku;
			}
		}

		public GKUlozeniLists(GUserProcess userProcess)
			: base(userProcess)
		{
			// Created once in the constructor and used by every public method.
			m_oAppLogic = (IGKUlozeniLists)base.UserProcess.CreateObject(typeof(IGKUlozeniLists));
		}

		public void UlozitDokumentyASpisy(GString[] pids, GUlozeniDto umisteni)
		{
			// The DTO is passed by ref, so the app logic receives whatever value ResolveUlozeni
			// leaves in it.
			GSpiClientCommon.ResolveUlozeni(ref umisteni);
			m_oAppLogic.UlozitDokumentyASpisy(pids, umisteni);
		}

		public void PredatDokumentyASpisyDoSpisovny(GString[] pids, GString ixsSu, GString ixsFun)
		{
			m_oAppLogic.PredatDokumentyASpisyDoSpisovny(pids, ixsSu, ixsFun);
		}

		public void VlozitDoBaliku(GString[] pids, GString ixsBaliku)
		{
			// The count check runs first, so if it throws, the insertion call below is never made.
			DetailBalikuInst.KontrolaPoctuEntitVBaliku(ixsBaliku, pids);
			m_oAppLogic.VlozitDoBaliku(pids, ixsBaliku);
		}

		public void VyjmoutZeSpisovny(GString[] pids, GString ixsSuDo, GString ixsFunDo, bool pridelit)
		{
			m_oAppLogic.VyjmoutZeSpisovny(pids, ixsSuDo, ixsFunDo, pridelit);
		}

		public void VyjmoutBalikZeSpisovny(GString ixsZup, GString ixsSuDo, GString ixsFunDo, bool _predat)
		{
			m_oAppLogic.VyjmoutBalikZeSpisovny(ixsZup, ixsSuDo, ixsFunDo, _predat);
		}

		public void ZmenitSpisovyZnak(GString[] pids, ZmenaSpisZnakuStru _value)
		{
			m_oAppLogic.ZmenitSpisovyZnak(pids, _value);
		}

		public GSpitzupDataSet.SeznamDataTable SeznamBaliku(params GFilter<FilSpitzup>[] filters)
		{
			return m_oAppLogic.SeznamBaliku(filters);
		}

		public GSpitzupDataSet.SeznamDataTable GetAktualSpitzupData()
		{
			return m_oAppLogic.GetAktualSpitzupData();
		}

		public void UlozitBaliky(GString[] pids, GUlozeniDto umisteni)
		{
			// The placement is resolved here in the same way as in UlozitDokumentyASpisy, before
			// the call is forwarded.
			GSpiClientCommon.ResolveUlozeni(ref umisteni);
			m_oAppLogic.UlozitBaliky(pids, umisteni);
		}
	}
}
