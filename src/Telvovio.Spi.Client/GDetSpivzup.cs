/*
 * Loads one record, chosen by the key ixp, through an application-logic object and holds its
 * columns as typed fields on the client side. The constructor gets that logic object from the user
 * process. ReadSpivzupDetail fills every backing field in one call, then stores the key and sets
 * Initialized. SetDefaults marks every field null and clears Initialized. Each public property
 * returns Clone of its backing field, and GetDetailSpivzup goes straight to the logic object
 * without touching the held fields.
 */
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Client
{
	public class GDetSpivzup : GAppLogicClient
	{
		/// <summary>
		/// Created once in the constructor; both ReadSpivzupDetail and GetDetailSpivzup delegate to
		/// it.
		/// </summary>
		IGDetSpivzup m_oAppLogic;
		public GDetSpivzup(GUserProcess userProcess)
			: base(userProcess)
		{
			// The object is requested by interface type, and the base constructor has already run
			// by this point, so base.UserProcess is available here.
			m_oAppLogic = (IGDetSpivzup) base.UserProcess.CreateObject(typeof(IGDetSpivzup));
		}
		/// <summary>
		/// True only after ReadSpivzupDetail returns normally, and set false again by SetDefaults.
		/// The property getters never check it, so callers must test it themselves to tell loaded
		/// values from defaults.
		/// </summary>
		protected bool Initialized { get; set; }
		#region Public properties

		public GString Ixp				{ get { return Clone(m_oIxp); } }

		public GString IxsZup				{ get { return Clone(m_oIxsZup); } }

		public GInt16 PrizZup				{ get { return Clone(m_oPrizZup); } }

		public GInt16 PrizSpis				{ get { return Clone(m_oPrizSpis); } }

		public GString IxpSpis				{ get { return Clone(m_oIxpSpis); } }

		public GInt16 StavSul				{ get { return Clone(m_oStavSul); } }

		public GInt16 PrizVyp				{ get { return Clone(m_oPrizVyp); } }

		public GInt16 PrizSkn				{ get { return Clone(m_oPrizSkn); } }

		public GString SpisPl				{ get { return Clone(m_oSpisPl); } }

		public GString SpisZnak				{ get { return Clone(m_oSpisZnak); } }

		public GString SkarZnak				{ get { return Clone(m_oSkarZnak); } }

		public GInt16 SkarLhuta				{ get { return Clone(m_oSkarLhuta); } }

		public GString Nazev				{ get { return Clone(m_oNazev); } }

		public GString AktZnacka				{ get { return Clone(m_oAktZnacka); } }

		public GString IxsSuOd				{ get { return Clone(m_oIxsSuOd); } }

		public GString IxsZmpOd				{ get { return Clone(m_oIxsZmpOd); } }

		public GString NazevSuOd				{ get { return Clone(m_oNazevSuOd); } }

		public GString NazevFunOd				{ get { return Clone(m_oNazevFunOd); } }

		public GString NazevRefOd				{ get { return Clone(m_oNazevRefOd); } }

		public GString IxsSpi				{ get { return Clone(m_oIxsSpi); } }

		public GString IxsFun				{ get { return Clone(m_oIxsFun); } }

		public GDateTime DatVyriz				{ get { return Clone(m_oDatVyriz); } }

		public GDateTime DatPod				{ get { return Clone(m_oDatPod); } }

		public GDateTime DatSkartace				{ get { return Clone(m_oDatSkartace); } }

		public GDateTime DatPrijSpi				{ get { return Clone(m_oDatPrijSpi); } }

		public GDateTime DatZmena				{ get { return Clone(m_oDatZmena); } }

		public GString ZmenuProv				{ get { return Clone(m_oZmenuProv); } }

		public GString PozSkar				{ get { return Clone(m_oPozSkar); } }

		public GDateTime DatUzav				{ get { return Clone(m_oDatUzav); } }

		public GInt16 StatusPis				{ get { return Clone(m_oStatusPis); } }
		#endregion
		#region Private properties
		/// <summary>
		/// Every backing field gets an object when the instance is built, so SetDefaults can set
		/// IsNull on each one without replacing it.
		/// </summary>
		GString m_oIxp				= new GString(12, true);
		GString m_oIxsZup				= new GString(12, true);
		GInt16 m_oPrizZup				= new GInt16();
		GInt16 m_oPrizSpis				= new GInt16();
		GString m_oIxpSpis				= new GString(12, true);
		GInt16 m_oStavSul				= new GInt16();
		GInt16 m_oPrizVyp				= new GInt16();
		GInt16 m_oPrizSkn				= new GInt16();
		GString m_oSpisPl				= new GString(5, true);
		GString m_oSpisZnak				= new GString(10, true);
		GString m_oSkarZnak				= new GString(1, true);
		GInt16 m_oSkarLhuta				= new GInt16();
		GString m_oNazev				= new GString(25, true);
		GString m_oAktZnacka				= new GString(30, true);
		GString m_oIxsSuOd				= new GString(12, true);
		GString m_oIxsZmpOd				= new GString(12, true);
		GString m_oNazevSuOd				= new GString(50, true);
		GString m_oNazevFunOd				= new GString(50, true);
		GString m_oNazevRefOd				= new GString(50, true);
		GString m_oIxsSpi				= new GString(12, true);
		GString m_oIxsFun				= new GString(12, true);
		GDateTime m_oDatVyriz				= new GDateTime();
		GDateTime m_oDatPod				= new GDateTime();
		GDateTime m_oDatSkartace				= new GDateTime();
		GDateTime m_oDatPrijSpi				= new GDateTime();
		GDateTime m_oDatZmena				= new GDateTime();
		GString m_oZmenuProv				= new GString(12, true);
		GString m_oPozSkar				= new GString(50, true);
		GDateTime m_oDatUzav				= new GDateTime();
		GInt16 m_oStatusPis				= new GInt16();
		#endregion
		#region Public methods
		/// <summary>
		/// Marks values null in place rather than creating new objects, and includes m_oIxp, so the
		/// stored key is cleared along with the data.
		/// </summary>
		public void SetDefaults()
		{
			m_oIxp.IsNull				= true;
			m_oIxsZup.IsNull				= true;
			m_oPrizZup.IsNull				= true;
			m_oPrizSpis.IsNull				= true;
			m_oIxpSpis.IsNull				= true;
			m_oStavSul.IsNull				= true;
			m_oPrizVyp.IsNull				= true;
			m_oPrizSkn.IsNull				= true;
			m_oSpisPl.IsNull				= true;
			m_oSpisZnak.IsNull				= true;
			m_oSkarZnak.IsNull				= true;
			m_oSkarLhuta.IsNull				= true;
			m_oNazev.IsNull				= true;
			m_oAktZnacka.IsNull				= true;
			m_oIxsSuOd.IsNull				= true;
			m_oIxsZmpOd.IsNull				= true;
			m_oNazevSuOd.IsNull				= true;
			m_oNazevFunOd.IsNull				= true;
			m_oNazevRefOd.IsNull				= true;
			m_oIxsSpi.IsNull				= true;
			m_oIxsFun.IsNull				= true;
			m_oDatVyriz.IsNull				= true;
			m_oDatPod.IsNull				= true;
			m_oDatSkartace.IsNull				= true;
			m_oDatPrijSpi.IsNull				= true;
			m_oDatZmena.IsNull				= true;
			m_oZmenuProv.IsNull				= true;
			m_oPozSkar.IsNull				= true;
			m_oDatUzav.IsNull				= true;
			m_oStatusPis.IsNull				= true;

			// Signals that the fields no longer hold a loaded record.
			Initialized = false;

		}

		// read data of main object and detail
		public void ReadSpivzupDetail(GString ixp)
		{
			// An empty key is rejected the same way as a null one, before any call reaches the
			// logic object.
			if (ixp == null ||
				ixp.IsNullOrEmpty)
			{
				throw new GArgumentNullException(23400025);
			}

			// Every field except m_oIxp goes by ref, so the logic object may replace any of them.
			// Many parameters share a type, so swapping two GString arguments would still compile
			// while filling the wrong properties; the order must match the interface exactly.
			m_oAppLogic.ReadSpivzupDetail(
				ixp,
				ref m_oIxsZup,
				ref m_oPrizZup,
				ref m_oPrizSpis,
				ref m_oIxpSpis,
				ref m_oStavSul,
				ref m_oPrizVyp,
				ref m_oPrizSkn,
				ref m_oSpisPl,
				ref m_oSpisZnak,
				ref m_oSkarZnak,
				ref m_oSkarLhuta,
				ref m_oNazev,
				ref m_oAktZnacka,
				ref m_oIxsSuOd,
				ref m_oIxsZmpOd,
				ref m_oNazevSuOd,
				ref m_oNazevFunOd,
				ref m_oNazevRefOd,
				ref m_oIxsSpi,
				ref m_oIxsFun,
				ref m_oDatVyriz,
				ref m_oDatPod,
				ref m_oDatSkartace,
				ref m_oDatPrijSpi,
				ref m_oDatZmena,
				ref m_oZmenuProv,
				ref m_oPozSkar,
				ref m_oDatUzav,
				ref m_oStatusPis);

			// If the call above throws, these two lines never run, so Initialized keeps whatever
			// value it had before the call.
			m_oIxp = ixp;
			Initialized = true;
		}

		/// <summary>
		/// Does no key check, unlike ReadSpivzupDetail, and passes _ixp through unchanged. It
		/// neither reads nor updates the held fields or Initialized.
		/// </summary>
		public GSpivzupDataSet.SeznamDataTable GetDetailSpivzup(GString _ixp)
		{
			return m_oAppLogic.GetDetailSpivzup(_ixp);
		}
		#endregion
	}
}
