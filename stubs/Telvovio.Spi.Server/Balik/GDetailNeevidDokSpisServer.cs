// Stand-in for the application server: unregistered documents and files of the archive (IGDetailNeevidDokSpis), wflspid rows with priz_neevid 1.
using System;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Neevidované dokumenty a spisy: řádky wflspid s priz_neevid 1; elektronická příloha = ixb_el_prilohy.</summary>
	public class GDetailNeevidDokSpisServer : GServerObject, IGDetailNeevidDokSpis
	{
		static readonly string[] SchemaNeevid = { "wflspid: ixb_el_prilohy:s" };
		static readonly string[] Sloupce = { "vec", "ixs_su", "ixs_fun", "priz_spis", "priz_vyp", "stav_sul", "spis_pl", "spis_znak", "skar_znak", "skar_lhuta", "ixb_el_prilohy" };

		public GDetailNeevidDokSpisServer(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Řádek neevidovaného dokumentu nebo spisu; jiný nebo neexistující dává GNonFatalException.</summary>
		static DataRow Neevid(GString ixp)
		{
			DataRow r = Find("wflspid", "ixp", ixp);
			return r != null && Compare(r["priz_neevid"], (short)1) == 0 ? r : throw new GNonFatalException(ixp?.BaseValueTrimmed + ": není neevidovaný dokument ani spis.");
		}

		public GNeevidDokSpisDto Detail(GString ixp)
		{
			return ToDtos<GNeevidDokSpisDto>(new[] { Neevid(ixp) })[0];
		}

		/// <summary>Nový neevidovaný dokument nebo spis (ixp doplní, chybí-li); s ixs_zup jej vloží do balíku, spisový a skartační znak nezadané převezme z balíku.</summary>
		public void Novy(GNeevidDokSpisDto neevidDokSpis)
		{
			GNeevidDokSpisDto d = neevidDokSpis ?? throw new GArgumentNullException(23900511, "neevidDokSpis");
			if (d.ixp == null || d.ixp.IsNullOrEmpty)
				d.ixp = GenerateIxpDokSpis();
			DataRow zup = d.ixs_zup == null || d.ixs_zup.IsNullOrEmpty ? null : GDetailBalikuServer.Balik(d.ixs_zup);
			DataRow r = Db.Insert("wflspid", "ixp", d.ixp, "priz_neevid", 1, "priz_spis", 0, "priz_vyp", 0, "stav_sul", 0,
				"ixs_su", UserProcess.SessionInfo.IxsSu, "ixs_fun", UserProcess.SessionInfo.IxsFun, "dat_zmena", DateTime.Now);
			if (zup != null)
				GDetailBalikuServer.Profil(r, zup);
			Zapis(r, d);
			if (zup != null)
				new GDetailBalikuServer(UserProcess).Vlozit(d.ixs_zup, d.ixp, GString.Null, false);
		}

		/// <summary>Zapíše zadané (ne null) údaje.</summary>
		static void Zapis(DataRow r, GNeevidDokSpisDto d)
		{
			foreach (string c in Sloupce)
			{
				GDbType v = (GDbType)typeof(GNeevidDokSpisDto).GetProperty(c).GetValue(d);
				if (v != null && !v.IsNull)
					GSpiDatabase.Set(r, c, v);
			}
		}

		public void Oprava(GNeevidDokSpisDto neevidDokSpis)
		{
			DataRow r = Neevid(neevidDokSpis?.ixp);
			Zapis(r, neevidDokSpis);
			Zmen(r);
		}

		public GString GenerateIxpDokSpis()
		{
			return new GString(Db.NewId("NEV"));
		}

		public void SetIxbElPrilohy(GString ixp, GString ixbElPrilohy)
		{
			Zmen(Neevid(ixp), "ixb_el_prilohy", ixbElPrilohy);
		}

		public GString GetIxbElPrilohy(GString ixp)
		{
			return Get<GString>(Neevid(ixp), "ixb_el_prilohy");
		}
	}
}
