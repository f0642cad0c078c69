// Stand-in for the neighbouring module Wfl, server side: check that the required metadata of an entity are filled in.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Povinná metadata: balík nazev, spisový a skartační znak a lhůta; dokument či spis vec a totéž. Rozsah 2 = i obsah.</summary>
	public class GKontrolaMetadatServer : GServerObject, IGKontrolaMetadat
	{
		static readonly string[] Povinne = { "spis_znak", "skar_znak", "skar_lhuta" };

		public GKontrolaMetadatServer(GUserProcess userProcess) : base(userProcess) { }

		public bool KontrolaMetadat(GString ixs, TypWflObjektu typObjektu, GInt16 rozsah, GInt16 uroven, out string hlaska)
		{
			DataRow obj = GAkceVeSpisovneServer.Najdi(ixs);
			if (obj == null)
			{
				hlaska = GResources.GetResourceText(23190601, ixs);
				return false;
			}
			List<DataRow> rows = new List<DataRow> { obj };
			if (rozsah >= 2)
				rows.AddRange(GAkceVeSpisovneServer.Obsah(obj));
			StringBuilder chybi = new StringBuilder();
			foreach (DataRow r in rows)
			{
				string[] prazdne = new[] { GAkceVeSpisovneServer.JeBalik(r) ? "nazev" : "vec" }.Concat(Povinne).Where(c => r[c].ToString().Trim().Length == 0).ToArray();
				if (prazdne.Length > 0)
					chybi.AppendLine(GResources.GetResourceText(23190625, GAkceVeSpisovneServer.Id(r), string.Join(", ", prazdne)));
			}
			hlaska = chybi.Length == 0 ? string.Empty : GResources.GetResourceText(23120190) + Environment.NewLine + chybi;
			return chybi.Length == 0;
		}
	}
}
