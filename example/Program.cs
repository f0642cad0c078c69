using System;
using System.Collections.Generic;
using System.Linq;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;
using Telvovio.Spi.Client;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Example
{
	/// <summary>Krátký příklad: data ostatních modulů, přihlášení, inicializační sekvence a několik úloh spisovny.</summary>
	public static class Program
	{
		public static int Main()
		{
			GExampleData.Seed();
			GUserProcess userProcess = GExampleData.SignIn();

			// Bez ixs_spi: uživatel má přístup do dvou spisoven, sekvence nabídne výběr 1 z N.
			GInitialSequenceResult volba = GInitialSequenceCommon.Start(new GInitialSequenceContext(userProcess));
			Console.WriteLine(volba.OutputData.Title + " - výběr (" + string.Join(", ", volba.OutputData.GridFormat.Columns.Select(c => c.Caption)) + "):");
			foreach (GSpisspiDto spisovna in volba.OutputData.Data)
				Console.WriteLine("  " + spisovna.nazev + " | " + spisovna.zkratka + " | " + spisovna.typ_spi_txt + " | " + spisovna.ixs_spi);

			// S vybranou ixs_spi: aktivní spisovna se nastaví a ukáže v menu.
			GInitialSequenceCommon.Start(new GInitialSequenceContext(userProcess, new Dictionary<string, string> { { "ixs_spi", GExampleData.SpisovnaOdboru } }));
			GUserMenuInfo info = userProcess.UserMenu.Infos[0];
			Console.WriteLine(info.Title + ": " + info.Value + " (" + GSpiInitStep.GetIxsSpiAkt(userProcess) + ", typ " + new GSpiGlobal(userProcess).TypSpisovny + ")");

			GSpiSouhrnInfoDto souhrn = new GInfoSouhrn(userProcess).GetSouhrn();
			Console.WriteLine("Souhrn: funkce " + souhrn.LoginInfoDto.ixs_fun + ", výpůjčky po termínu " + souhrn.PocetPoTerminu + ", dnes " + souhrn.PocetDnes + ", do tří dnů " + souhrn.PocetDoTriDnu);
			Console.WriteLine("IČO: " + GSpiClientCommon.AktualniIco);
			Console.WriteLine(GSpiClientCommon.GetInfoODokSpisBalik(new Telvovio.General.GString(GExampleData.DokumentVBaliku), false));
			return 0;
		}
	}
}
