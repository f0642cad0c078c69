// Stand-in for the application server: sign-in (a user known to the database) and the database parameters and version.
using System;
using System.Data;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.General.ApplicationInterface;

namespace Telvovio.Spi.Server
{
	/// <summary>Přihlášení: uživatel z tabulky uzivatel, jeho funkce, útvar a organizace (ISU).</summary>
	public class GSignIn : GServerObject, IGSignIn
	{
		public GSignIn(GUserProcess userProcess) : base(userProcess) { }

		public bool SignIn(string login, GSessionInfo session)
		{
			DataRow user = Find("uzivatel", "login", login);
			if (user == null)
				return false;
			DataRow fun = Find("ginsfun", "ixs_fun", user["ixs_fun"]);
			DataRow su = fun == null ? null : Find("ginsesu", "ixs_su", fun["ixs_su"]);
			session.IxsFun = Get<GString>(user, "ixs_fun");
			session.IxsSu = Get<GString>(fun, "ixs_su");
			session.IxsIsu = Get<GString>(su, "ixs_isu");
			return true;
		}
	}

	/// <summary>Parametry a verze databáze (parametr db_verze, jinak 5.25.0).</summary>
	public class GDatabaseInfo : GServerObject, IGDatabaseInfo
	{
		public GDatabaseInfo(GUserProcess userProcess) : base(userProcess) { }

		public string GetDatabaseParameter(string name) { return Db.GetParameter(name); }

		public Version DbVersion { get { return new Version(Db.GetParameter("db_verze") ?? "5.25.0"); } }
	}
}
