// Stand-in for the Wfl module's server: the check of an AIP package against what the digital archive stand-in keeps.
using System;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Kontrola AIP: existence v úložišti, hash, podpis digitální spisovny a shoda se zrcadlem v digitální spisovně; výsledek do spikaip.</summary>
	public class GWflSecurityServer : GServerObject, IGWflSecurity
	{
		static readonly string[] SchemaWflSecurity = { "spikaip: ixs_zup:s ixb_aip:s dat_kontroly:dt vysledek:i2 popis:s ixs_fun:s" };

		public GWflSecurityServer(GUserProcess userProcess) : base(userProcess) { }

		public GVerifAipResult KontrolaAip(GString ixbAip, GString ixsZup, GString ixsTre)
		{
			GVerifAipResult r = new GVerifAipResult();
			DataRow archiv = Rows("spidigi", "ixb_aip", ixbAip).LastOrDefault(a => Compare(a["ixp"], ixsZup.DbValue) == 0);
			if (archiv == null)
			{
				r.KontrolaExistence = -1;
				return r;
			}
			byte[] aip = null;
			try
			{
				GString nazev;
				aip = ((IGWflEle)UserProcess.CreateObject(typeof(IGWflEle))).OtevriEDokument(ixbAip, GInt32.Null, out nazev);
			}
			catch (GException)
			{
			}
			string hash = aip == null ? null : GDigitalniSpisovnaServer.Hash(aip);
			r.KontrolaExistence = Vysledek(aip != null, "Existence AIP v úložišti", out string t);
			r.KontrolaExistenceErrText = t;
			r.KontrolaHash = Vysledek(hash == (string)archiv["hash_aip"], "Hash AIP", out t);
			r.KontrolaHashErrText = t;
			r.KontrolaPodpisu = Vysledek(hash != null && GDigitalniSpisovnaServer.Podpis(hash, ixsTre, Get<GString>(archiv, "id_ext")) == (string)archiv["podpis_aip"], "Podpis AIP", out t);
			r.KontrolaPodpisuErrText = t;
			r.KontrolaZrcadleni = Vysledek(aip != null && aip.SequenceEqual(GDigitalniSpisovnaServer.Obsah(archiv)), "Shoda AIP se zrcadlem v digitální spisovně", out t);
			r.KontrolaZrcadleniErrText = t;
			bool ok = r.KontrolaExistence + r.KontrolaHash + r.KontrolaPodpisu + r.KontrolaZrcadleni == 4;
			Db.Insert("spikaip", "ixs_zup", ixsZup, "ixb_aip", ixbAip, "dat_kontroly", DateTime.Now, "vysledek", ok ? 1 : 0,
				"popis", string.Join(Environment.NewLine, r.KontrolaExistenceErrText, r.KontrolaHashErrText, r.KontrolaPodpisuErrText, r.KontrolaZrcadleniErrText), "ixs_fun", UserProcess.SessionInfo.IxsFun);
			return r;
		}

		static short Vysledek(bool ok, string kontrola, out string text)
		{
			text = kontrola + (ok ? ": v pořádku." : ": CHYBA.");
			return (short)(ok ? 1 : 0);
		}
	}
}
