using System;
using System.Data;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Interface;
using static Telvovio.General.ApplicationClient.GDataReader;

namespace Telvovio.Spi.Client
{
	/// <summary>Čtečka spisoven (SPISSPI) přes aplikační server <see cref="IGSpisspi"/>.</summary>
	[DataSource(typeof(IGSpisspi), typeof(GSpisspiDataSet.SeznamDataTable), typeof(FilterSpisspi))]
	[Field("ixs_spi", IsKey = true)]
	[Field("nazev", 23120221, 100)]
	[Field("zkratka", 23120222, 50)]
	[Field("typ_spi")]
	[Filter("ixs_spi")]
	public class GReaderSpisspi : GDataReader
	{
		IGSpisspi m_Reader;
		protected virtual IGSpisspi Reader
		{
			get
			{
				if (m_Reader == null)
				{
					m_Reader = (IGSpisspi)UserProcess.CreateObject(typeof(IGSpisspi));
				}
				return m_Reader;
			}
			set
			{
				m_Reader = value;
			}
		}

		public Dto Data = new Dto();
		GBaseFilter<GString> m_FilterIxsSpi = new GBaseFilter<GString>();

		public GReaderSpisspi(GUserProcess userProcess)
			: base(userProcess)
		{
		}

		public override object GetDto()
		{
			return Data;
		}

		[Field(IsKey = true)]
		public GString IxsSpi
		{
			get { return GString.Parse(Data.ixs_spi, 12, true); }
		}
		[Field]
		public GString Nazev
		{
			get { return GString.Parse(Data.nazev, 100, true); }
		}
		[Field]
		public GString Zkratka
		{
			get { return GString.Parse(Data.zkratka, 20, true); }
		}
		[Field]
		public GInt16 TypSpi
		{
			get { return GInt16.Parse(Data.typ_spi, true); }
		}

		protected override void InternalClear()
		{
			Data = new Dto();
		}

		[Filter(FilterColumn = "ixs_spi")]
		public GBaseFilter<GString> FilterIxsSpi
		{
			set { m_FilterIxsSpi = CheckNullFilter(value); }
			get { return m_FilterIxsSpi; }
		}

		protected virtual GFilter<FilterSpisspi>[] GetFilters()
		{
			return new GFilter<FilterSpisspi>[]
			{
				new GFilter<FilterSpisspi, GString>(FilterSpisspi.IxsSpi, FilterIxsSpi)
			};
		}

		public override IGAppLogicDataRequest CreateRequest()
		{
			return new GAppLogicDataRequest<GFilter<FilterSpisspi>>() { Filters = GetFilters() };
		}

		protected override DataTable ReadDbData()
		{
			return ReadDbDataFiltered(GetFilters());
		}

		public GSpisspiDataSet.SeznamDataTable ReadData(params GFilter<FilterSpisspi>[] filters)
		{
			return ReadDbDataFiltered(GFilter<FilterSpisspi>.JoinFilters(GetFilters(), filters));
		}

		protected virtual GSpisspiDataSet.SeznamDataTable ReadDbDataFiltered(params GFilter<FilterSpisspi>[] filters)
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
			return ReadData((GAppLogicDataRequest<GFilter<FilterSpisspi>>)c);
		}

		public virtual GAppLogicData<Dto> ReadData(GAppLogicDataRequest<GFilter<FilterSpisspi>> c)
		{
			return new GAppLogicData<Dto>(c, ReadDbDataFiltered(c.Filters).ToDtoList<Dto>());
		}

		protected override void InternalSetData(DataRow row)
		{
			GSpisspiDataSet.SeznamRow oRow = (GSpisspiDataSet.SeznamRow)row;

			Data.ixs_spi = oRow.ixs_spi.Trimmed;
			Data.nazev = oRow.nazev.Trimmed;
			Data.zkratka = oRow.zkratka.Trimmed;
			Data.typ_spi = oRow.typ_spi;
		}

		// zjistí existenci v db s daným klíčem, pokud existuje, načte se, jinak se vyčistí
		public bool SetValidData(GString ixs_spi)
		{
			if (ixs_spi == null || ixs_spi.IsNull)
			{
				Clear();
				return false;
			}
			if (DataValid && ixs_spi.Equals(Data.ixs_spi))
				return true;

			return SetValidData(ReadDbDataFiltered(new GFilter<FilterSpisspi>(FilterSpisspi.IxsSpi, ixs_spi)));
		}

		public override void SetValidDataFromKeys(String[] keys)
		{
			SetValidData(GString.Parse(keys[0]));
		}

		public override object Verify(object o)
		{
			return Verify((Dto)o);
		}

		public virtual Dto Verify(Dto o)
		{
			SetValidData(o.ixs_spi);
			return Data;
		}

		public class Dto : IGDto
		{
			[GKey] public GString ixs_spi;
			public GString nazev;
			public GString zkratka;
			public GInt16 typ_spi;
		}
	}
}
