// Stand-in for the platform Telvovio.General: texts by number from the resources registered per assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Telvovio.General
{
	/// <summary>Zdrojové texty: klíč v .resx je číslo textu (např. "23120054").</summary>
	public static class GResources
	{
		static readonly Dictionary<Assembly, List<ResourceManager>> s_oManagers = new Dictionary<Assembly, List<ResourceManager>>();

		/// <summary>Registers (once) and returns the manager of the resources baseName of the assembly.</summary>
		public static ResourceManager GetResourceManagerBase(string baseName, Assembly assembly)
		{
			lock (s_oManagers)
			{
				List<ResourceManager> list = Managers(assembly, false);
				ResourceManager rm = list.Find(m => m.BaseName == baseName);
				if (rm == null)
					list.Add(rm = new ResourceManager(baseName, assembly));
				return rm;
			}
		}

		/// <summary>Text id from any registered resources (the embedded resources of the loaded assemblies are registered on demand), formatted with args.</summary>
		public static string GetResourceText(int id, params object[] args)
		{
			string text;
			lock (s_oManagers)
			{
				text = Find(s_oManagers.Values.SelectMany(l => l), id);
				if (text == null)
				{
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !s_oManagers.ContainsKey(a)))
						Managers(a, true);
					text = Find(s_oManagers.Values.SelectMany(l => l), id);
				}
			}
			return Format(id, text, args);
		}

		/// <summary>Text id from the resources of the assembly, formatted with args.</summary>
		public static string GetResourceText(Assembly assembly, int id, params object[] args)
		{
			string text;
			lock (s_oManagers)
				text = Find(Managers(assembly, true), id);
			return Format(id, text, args);
		}

		/// <summary>Text id from the resources of the assembly as it stands (not formatted).</summary>
		public static string GetResourceText(Assembly assembly, int id, bool raw)
		{
			return GetResourceText(assembly, id, raw ? null : new object[0]);
		}

		static List<ResourceManager> Managers(Assembly assembly, bool registerEmbedded)
		{
			List<ResourceManager> list;
			if (!s_oManagers.TryGetValue(assembly, out list))
				s_oManagers[assembly] = list = new List<ResourceManager>();
			if (registerEmbedded && list.Count == 0)
				foreach (string name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".resources")))
					list.Add(new ResourceManager(name.Substring(0, name.Length - 10), assembly));
			return list;
		}

		static string Find(IEnumerable<ResourceManager> managers, int id)
		{
			string key = id.ToString(CultureInfo.InvariantCulture);
			foreach (ResourceManager rm in managers.ToList())
			{
				try
				{
					string s = rm.GetString(key, CultureInfo.CurrentUICulture);
					if (s != null)
						return s;
				}
				catch (MissingManifestResourceException) { }
			}
			return null;
		}

		static string Format(int id, string text, object[] args)
		{
			if (text == null)
				return "[" + id + "]" + (args != null && args.Length > 0 ? " " + string.Join(", ", args) : string.Empty);
			return args != null && args.Length > 0 ? string.Format(CultureInfo.CurrentCulture, text, args) : text;
		}
	}
}
