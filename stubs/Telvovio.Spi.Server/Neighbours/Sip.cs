// Stand-in for the neighbouring module Wfl, server side: SIP packages (a zip with an XML of the entity's metadata read from the database).
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>
	/// SIP balíček: zip s metadata.xml (entita, u balíku a spisu i jeho obsah, případně výpůjčka) a se soubory entit (wflsulo)
	/// ve složce soubory/. Vygenerované SIP eviduje tabulka spisip.
	/// </summary>
	public class GSipServer : GServerObject, IGSip
	{
		static readonly string[] SchemaSip = { "spisip: ixp:s nazev:s dat_gen:dt" };

		public GSipServer(GUserProcess userProcess) : base(userProcess) { }

		public byte[] VytvoritSipBalicek(GString ixp, bool vkladatSoubory, out string nazevSouboru, out GString[] roots)
		{
			byte[] data = Zip(ixp, "SIP", vkladatSoubory, null, out nazevSouboru, out roots);
			nazevSouboru += ".zip";
			return data;
		}

		/// <summary>Cesta k souboru řádku (sloupec cesta, relativně ke složce z parametru spi_ulo_dir).</summary>
		internal static string Cesta(DataRow r)
		{
			return Path.Combine(Db.GetParameter("spi_ulo_dir") ?? string.Empty, r["cesta"].ToString().Trim());
		}

		/// <summary>Balíček druhu SIP/DIP entity ixs; nazev bez přípony .zip; roots = obsah balíku či spisu.</summary>
		internal static byte[] Zip(GString ixs, string druh, bool soubory, DataRow vypujcka, out string nazev, out GString[] roots)
		{
			if (ixs == null || ixs.IsNullOrEmpty)
				throw new GArgumentNullException(23190600, "ixp");
			DataRow obj = GAkceVeSpisovneServer.Objekt(ixs);
			DataRow[] obsah = GAkceVeSpisovneServer.Obsah(obj).ToArray();
			roots = obsah.Select(r => Get<GString>(r, "ixp")).ToArray();
			nazev = druh + "_" + ixs.BaseValueTrimmed + (vypujcka == null ? string.Empty : "_" + vypujcka["ixs_vyl"]);
			XElement xml = new XElement(druh.ToLowerInvariant(), new XAttribute("vytvoreno", DateTime.Now.ToString("s", CultureInfo.InvariantCulture)), Prvek(obj),
				obsah.Length == 0 ? null : new XElement("obsah", obsah.Select(Prvek)), vypujcka == null ? null : Prvek(vypujcka));
			using (MemoryStream ms = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
				{
					using (Stream s = zip.CreateEntry("metadata.xml").Open())
						xml.Save(s);
					if (soubory)
						foreach (DataRow u in Rows("wflsulo").Where(u => obsah.Concat(new[] { obj }).Any(r => !JeBalik(r) && Compare(r["ixp"], u["ixp"]) == 0)).Where(u => File.Exists(Cesta(u))))
							zip.CreateEntryFromFile(Cesta(u), "soubory/" + u["ixs_ulo"].ToString().Trim() + "_" + Path.GetFileName(Cesta(u)));
				}
				if (druh == "SIP")
					Db.Insert("spisip", "ixp", ixs, "nazev", nazev + ".zip", "dat_gen", DateTime.Now);
				return ms.ToArray();
			}
		}

		static bool JeBalik(DataRow r) { return GAkceVeSpisovneServer.JeBalik(r); }

		/// <summary>Prvek XML řádku: balik, spis, dokument nebo vypujcka s vyplněnými sloupci.</summary>
		static XElement Prvek(DataRow r)
		{
			string name = JeBalik(r) ? "balik" : r.Table.TableName == "spisvyl" ? "vypujcka" : Get<GInt16>(r, "priz_spis").Value == 1 ? "spis" : "dokument";
			return new XElement(name, r.Table.Columns.Cast<DataColumn>().Where(c => !(r[c] is DBNull)).Select(c =>
				new XElement(c.ColumnName, r[c] is DateTime ? ((DateTime)r[c]).ToString("s", CultureInfo.InvariantCulture) : Convert.ToString(r[c], CultureInfo.InvariantCulture).Trim())));
		}
	}
}
