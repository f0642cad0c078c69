using System;
using Telvovio.General.ApplicationClient;

namespace Telvovio.Spi.Example
{
	/// <summary>Krátký příklad: data ostatních modulů, přihlášení, inicializační sekvence a několik úloh spisovny.</summary>
	public static class Program
	{
		public static int Main()
		{
			GExampleData.Seed();
			GUserProcess userProcess = GExampleData.SignIn();
			Console.WriteLine("Přihlášen: " + userProcess.IsAuthorized);
			return 0;
		}
	}
}
