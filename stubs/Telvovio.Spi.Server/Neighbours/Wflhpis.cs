// Stand-in for the neighbouring module Wfl, server side: history of documents and files (table wflhpis).
using System;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Historie písemností.</summary>
	public class GWflhpisServer : GServerObject, IGWflhpis
	{
		static readonly string[] SchemaWflhpis = { "wflhpis: ixp:s typ_zmeny:i2 typ_akce:i2 popis:s ixs_fun:s dat_zmena:dt" };

		public GWflhpisServer(GUserProcess userProcess) : base(userProcess) { }

		public void PridejZmenuDoHistorie(GString ixp, GInt16 typZmeny, GInt16 typAkce, GString popis)
		{
			if (ixp == null || ixp.IsNullOrEmpty)
				throw new GArgumentNullException(23190600, "ixp");
			Db.Insert("wflhpis", "ixp", ixp, "typ_zmeny", typZmeny, "typ_akce", typAkce, "popis", popis, "ixs_fun", UserProcess.SessionInfo.IxsFun, "dat_zmena", DateTime.Now);
		}
	}
}
