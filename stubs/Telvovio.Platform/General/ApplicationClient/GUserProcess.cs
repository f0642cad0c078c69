// Stand-in for the platform Telvovio.General.ApplicationClient: the user process (context, configuration, session, settings, server objects).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Telvovio.General.ApplicationInterface;

namespace Telvovio.General.ApplicationClient
{
	/// <summary>Uživatelský proces: kontext, konfigurace, přihlášení, uživatelská nastavení a objekty aplikačního serveru.</summary>
	public class GUserProcess
	{
		static readonly AsyncLocal<GUserProcess> s_oCurrent = new AsyncLocal<GUserProcess>();

		/// <summary>A new process becomes the current one.</summary>
		public GUserProcess()
		{
			Configuration = new GConfiguration(this);
			Current = this;
		}

		/// <summary>Current user process (of this flow of execution).</summary>
		public static GUserProcess Current { get { return s_oCurrent.Value; } set { s_oCurrent.Value = value; } }

		public GContext Context { get; } = new GContext();
		public GConfiguration Configuration { get; }
		public GSessionInfo SessionInfo { get; } = new GSessionInfo();
		public GUserSettings UserSettings { get; } = new GUserSettings();
		/// <summary>Parameters of the client set by the initial sequence (e.g. ixs_spi).</summary>
		public Dictionary<string, string> Gpc { get; } = new Dictionary<string, string>();
		public GUserMenu UserMenu { get; } = new GUserMenu();
		/// <summary>A user known to the database has signed in.</summary>
		public bool IsAuthorized { get; private set; }

		/// <summary>Sign-in: the process is authorized once the server knows the user; the session gets the user's function and units.</summary>
		public bool SignIn(string login)
		{
			IsAuthorized = CreateObject<IGSignIn>().SignIn(login, SessionInfo);
			return IsAuthorized;
		}
		public bool DebugMode { get; set; }

		/// <summary>Object of the application server: the one non-abstract class of the application that implements type,
		/// made by its constructor (GUserProcess) or without arguments.</summary>
		public object CreateObject(Type type)
		{
			List<Type> found = GTypeLoader.Types(type.Assembly).Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && type.IsAssignableFrom(t)).ToList();
			if (found.Count != 1)
				throw new GException(10000001, (found.Count == 0 ? "Nenalezena implementace " : "Více implementací ") + type.FullName + ".");
			return GTypeLoader.Construct(found[0], this);
		}

		public T CreateObject<T>() { return (T)CreateObject(typeof(T)); }

		/// <summary>The database version is at least major.minor.build, or, in the branch major2.minor2, its build is at least build2.</summary>
		public bool TestMinDbVersion(int major, int minor, int build, int major2, int minor2, int build2)
		{
			Version v = CreateObject<IGDatabaseInfo>().DbVersion;
			if (v.Major == major2 && v.Minor == minor2)
				return v.Build >= build2;
			return v >= new Version(major, minor, build);
		}
	}

	/// <summary>Types of the application assemblies (loaded ones and Telvovio*.dll beside the application).</summary>
	internal static class GTypeLoader
	{
		static bool s_bLoaded;
		static readonly ConcurrentDictionary<Assembly, Type[]> s_oTypes = new ConcurrentDictionary<Assembly, Type[]>();

		/// <summary>Types of the assemblies that are, or refer to, the assembly of the contract.</summary>
		public static IEnumerable<Type> Types(Assembly contract)
		{
			LoadApplication();
			string name = contract.GetName().Name;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (!a.IsDynamic && (a == contract || a.GetReferencedAssemblies().Any(r => r.Name == name)))
					foreach (Type t in s_oTypes.GetOrAdd(a, Load))
						yield return t;
		}

		public static object Construct(Type type, GUserProcess userProcess)
		{
			ConstructorInfo c = type.GetConstructor(new[] { typeof(GUserProcess) });
			return c != null ? c.Invoke(new object[] { userProcess }) : Activator.CreateInstance(type);
		}

		static Type[] Load(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
		}

		static void LoadApplication()
		{
			lock (s_oTypes)
			{
				if (s_bLoaded)
					return;
				s_bLoaded = true;
				HashSet<string> loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
				foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "Telvovio*.dll"))
					if (!loaded.Contains(Path.GetFileNameWithoutExtension(file)))
						try { Assembly.LoadFrom(file); } catch (BadImageFormatException) { }
			}
		}
	}

	/// <summary>Objekty aplikačního serveru.</summary>
	public class GServiceClient
	{
		readonly GUserProcess m_oUserProcess;

		public GServiceClient(GUserProcess userProcess) { m_oUserProcess = userProcess; }

		public T CreateObject<T>() { return m_oUserProcess.CreateObject<T>(); }
	}

	/// <summary>Kontext procesu: parametry ve skupinách (skupina "" pro parametry bez skupiny).</summary>
	public class GContext
	{
		readonly Dictionary<string, Dictionary<string, object>> m_oGroups = new Dictionary<string, Dictionary<string, object>>();

		public void AddGroup(string group)
		{
			if (!m_oGroups.ContainsKey(group))
				m_oGroups[group] = new Dictionary<string, object>();
		}

		public void DeleteGroup(string group) { m_oGroups.Remove(group); }

		public void SetAddParam(string group, string name, object value)
		{
			AddGroup(group);
			m_oGroups[group][name] = value;
		}

		public void SetAddParam(string name, object value) { SetAddParam(string.Empty, name, value); }

		public void AddParam(string name, string value) { SetAddParam(string.Empty, name, value); }

		/// <summary>Value of the parameter, or null.</summary>
		public object GetParam(string group, string name)
		{
			Dictionary<string, object> g;
			object value;
			return m_oGroups.TryGetValue(group, out g) && g.TryGetValue(name, out value) ? value : null;
		}

		/// <summary>Text of the parameter without a group, or an empty string.</summary>
		public string GetParamStrValue(string name) { return GetParam(string.Empty, name)?.ToString() ?? string.Empty; }
	}

	/// <summary>Konfigurace: parametry databáze (z aplikačního serveru, <see cref="IGDatabaseInfo"/>).</summary>
	public class GConfiguration
	{
		readonly GUserProcess m_oUserProcess;

		public GConfiguration(GUserProcess userProcess) { m_oUserProcess = userProcess; }

		/// <summary>The parameter converted to T; defaultValue when the database has no such parameter.</summary>
		public T GetDatabaseParameter<T>(string name, T defaultValue)
		{
			string value = m_oUserProcess.CreateObject<IGDatabaseInfo>().GetDatabaseParameter(name);
			if (value == null)
				return defaultValue;
			return typeof(T) == typeof(string) ? (T)(object)value : (T)Convert.ChangeType(value.Trim(), typeof(T), CultureInfo.InvariantCulture);
		}

		/// <summary>Password kept in the database parameter name.</summary>
		public IPasswordSecret GetPasswordParameter(string name)
		{
			return new GPasswordSecret(m_oUserProcess.CreateObject<IGDatabaseInfo>().GetDatabaseParameter(name));
		}

		class GPasswordSecret : IPasswordSecret
		{
			public GPasswordSecret(string secret) { Secret = secret; }
			public bool Exists { get { return Secret != null; } }
			public string Secret { get; }
		}
	}

	/// <summary>Přihlášený uživatel: jeho funkce, útvar (su) a organizace (isu).</summary>
	public class GSessionInfo
	{
		public GString IxsSu { get; set; } = GString.Null;
		public GString IxsFun { get; set; } = GString.Null;
		public GString IxsIsu { get; set; } = GString.Null;
	}

	/// <summary>Uživatelská nastavení (klíč, případně jméno položky): text, prázdný když nastaveno není.</summary>
	public class GUserSettings
	{
		readonly Dictionary<string, string> m_oSettings = new Dictionary<string, string>();

		public string GetUserSetting(string key, string name = null)
		{
			string value;
			return m_oSettings.TryGetValue(key + "/" + name, out value) ? value : string.Empty;
		}

		public void SetUserSetting(string key, string name, string value) { m_oSettings[key + "/" + name] = value; }

		public void SetUserSetting(string key, string value) { SetUserSetting(key, null, value); }
	}
}
