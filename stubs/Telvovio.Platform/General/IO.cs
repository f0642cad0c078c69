// Stand-in for the platform Telvovio.General: temporary folders and stream/file copying.
using System;
using System.IO;

namespace Telvovio.General
{
	/// <summary>Dočasné složky aplikace (ve složce TEMP systému).</summary>
	public static class GTempFiles
	{
		/// <summary>Dočasná složka aplikace, s oddělovačem na konci.</summary>
		public static string GetTempDirectory()
		{
			string dir = Path.Combine(Path.GetTempPath(), "Telvovio");
			Directory.CreateDirectory(dir);
			return dir + Path.DirectorySeparatorChar;
		}

		/// <summary>Nová prázdná dočasná složka pro soubory, s oddělovačem na konci.</summary>
		public static string CreateTempFile()
		{
			string dir = Path.Combine(GetTempDirectory(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir + Path.DirectorySeparatorChar;
		}
	}

	public static class GIOSupport
	{
		/// <summary>Writes the whole stream (from its start when it can seek) into the file.</summary>
		public static void StreamToFile(Stream stream, string path, bool overwrite)
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			if (stream.CanSeek)
				stream.Position = 0;
			using (FileStream file = new FileStream(path, overwrite ? FileMode.Create : FileMode.CreateNew))
				stream.CopyTo(file);
		}

		/// <summary>Folder of a host that this machine stands in for by a folder: the local path of a file: URL, else the text itself.</summary>
		public static string HostFolder(string url)
		{
			return url != null && Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile ? uri.LocalPath : url;
		}

		/// <summary>Path of name in the remote directory dir (a subfolder) of the host folder root.</summary>
		public static string HostPath(string root, string dir, string name)
		{
			return Path.Combine(root, (dir ?? string.Empty).Trim('/', '\\'), name);
		}

		/// <summary>Contents of the file in memory.</summary>
		public static Stream FileToStream(string path)
		{
			return new MemoryStream(File.ReadAllBytes(path));
		}
	}
}
