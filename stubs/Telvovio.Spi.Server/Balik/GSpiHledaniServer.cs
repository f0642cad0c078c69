// Stand-in for the application server: finding a package by its number in an archive (IGSpiHledani).
using System.Data;
using System.Linq;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Hledání balíku podle pořadového čísla a roku ve spisovně (spizupc).</summary>
	public class GSpiHledaniServer : GServerObject, IGSpiHledani
	{
		public GSpiHledaniServer(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>Balík s číslem porCislo v roce rok ve spisovně ixsSpi (G null = v kterékoli); G null, když není.</summary>
		public GString HledatBalik(GInt32 porCislo, GInt16 rok, GString ixsSpi)
		{
			DataRow c = Rows("spizupc").FirstOrDefault(r => Compare(r["por_cislo"], porCislo.DbValue) == 0 && Compare(r["rok"], rok.DbValue) == 0
				&& (ixsSpi == null || ixsSpi.IsNullOrEmpty || Compare(r["ixs_spi"], ixsSpi.Value) == 0));
			return Get<GString>(c, "ixs_zup");
		}
	}
}
