// Stand-in for the module Ssl (file plan, shredding marks), interface side: typed data sets.
using System.Data;
using Telvovio.General;

namespace Telvovio.Ssl.Interface
{
	/// <summary>Spisové znaky spisového plánu.</summary>
	public class SeznamSpisovychZnakuDataSet : DataSet
	{
		public SeznamSpisovychZnakuDataSet() { Tables.Add(new SeznamSpisovychZnakuDataTable()); }

		public SeznamSpisovychZnakuDataTable SeznamSpisovychZnaku { get { return (SeznamSpisovychZnakuDataTable)Tables["SeznamSpisovychZnaku"]; } }

		public class SeznamSpisovychZnakuDataTable : GDataTable<SeznamSpisovychZnakuRow> { }

		public class SeznamSpisovychZnakuRow : GDataRow
		{
			protected internal SeznamSpisovychZnakuRow(DataRowBuilder builder) : base(builder) { }

			public GString skar_znak { get { return Get<GString>(); } set { Set(value); } }
			public GInt16 skar_lhuta { get { return Get<GInt16>(); } set { Set(value); } }
		}
	}

	/// <summary>Obsah spisu: vložené dokumenty a spisy s jejich stavy.</summary>
	public class GObsahSpisuDataSet : DataSet
	{
		public GObsahSpisuDataSet() { Tables.Add(new SeznamDataTable()); }

		public SeznamDataTable Seznam { get { return (SeznamDataTable)Tables["Seznam"]; } }

		public class SeznamDataTable : GDataTable<SeznamRow> { }

		public class SeznamRow : GDataRow
		{
			protected internal SeznamRow(DataRowBuilder builder) : base(builder) { }

			public GString ixp { get { return Get<GString>(); } set { Set(value); } }
			public GInt16 priz_spis { get { return Get<GInt16>(); } set { Set(value); } }
			public GInt16 typ_ag { get { return Get<GInt16>(); } set { Set(value); } }
			public GInt16 stav_pis { get { return Get<GInt16>(); } set { Set(value); } }
			public GInt16 s_vyriz { get { return Get<GInt16>(); } set { Set(value); } }
			public GInt16 s_uzav { get { return Get<GInt16>(); } set { Set(value); } }
			public GInt16 s_ssl { get { return Get<GInt16>(); } set { Set(value); } }
			public GInt16 s_ele { get { return Get<GInt16>(); } set { Set(value); } }
		}
	}

	/// <summary>Spisový profil dokumentu nebo spisu (SSLSPID).</summary>
	public class GSslspidDataSet : DataSet
	{
		public GSslspidDataSet() { Tables.Add(new DetailDataTable()); }

		public DetailDataTable Detail { get { return (DetailDataTable)Tables["Detail"]; } }

		public class DetailDataTable : GDataTable<DetailRow> { }

		public class DetailRow : GDataRow
		{
			protected internal DetailRow(DataRowBuilder builder) : base(builder) { }

			public GString ixp { get { return Get<GString>(); } set { Set(value); } }
			public GString spis_pl { get { return Get<GString>(); } set { Set(value); } }
			public GString spis_znak { get { return Get<GString>(); } set { Set(value); } }
			public GString skar_znak { get { return Get<GString>(); } set { Set(value); } }
			public GInt16 skar_lhuta { get { return Get<GInt16>(); } set { Set(value); } }
			public GString skar_znak2 { get { return Get<GString>(); } set { Set(value); } }
			public GInt16 skar_lhuta2 { get { return Get<GInt16>(); } set { Set(value); } }
			public GInt16 rok_skartace { get { return Get<GInt16>(); } set { Set(value); } }
			public GInt16 rok_spo_uda { get { return Get<GInt16>(); } set { Set(value); } }
		}
	}
}
