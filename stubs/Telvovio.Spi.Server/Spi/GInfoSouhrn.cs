// Stand-in for the application server: the module summary (loans to return) of the signed-in user's active archive.
using System;
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Informační souhrn modulu: počty výpůjček k vrácení podle termínu.</summary>
	public class GInfoSouhrn : GServerObject, IGInfoSouhrn
	{
		public GInfoSouhrn(GUserProcess userProcess) : base(userProcess) { }

		public void SetPoctySouhrnu(ref GSpiSouhrnInfoDto souhrn)
		{
			int poTerminu, dnes, doTriDnu;
			GetPocetVypujcekKVraceni(out poTerminu, out dnes, out doTriDnu);
			souhrn.PocetPoTerminu = poTerminu;
			souhrn.PocetDnes = dnes;
			souhrn.PocetDoTriDnu = doTriDnu;
		}

		/// <summary>Vypůjčené z aktivní spisovny (bez ní ze všech): po termínu, s termínem dnes a v příštích třech dnech.</summary>
		public void GetPocetVypujcekKVraceni(out int pocetPoTerminu, out int pocetDnes, out int pocetDoTriDnu)
		{
			DateTime dnes = DateTime.Today;
			DateTime[] terminy = Rows("spisvyl").Where(r => Short(r, "stav") >= 1 && Short(r, "stav") <= 3 && !(r["datum_termin"] is DBNull)
				&& (AktualniSpisovna.IsNullOrEmpty || Compare(r["spisovna"], AktualniSpisovna.Value) == 0)).Select(r => ((DateTime)r["datum_termin"]).Date).ToArray();
			pocetPoTerminu = terminy.Count(d => d < dnes);
			pocetDnes = terminy.Count(d => d == dnes);
			pocetDoTriDnu = terminy.Count(d => d > dnes && d <= dnes.AddDays(3));
		}
	}
}
