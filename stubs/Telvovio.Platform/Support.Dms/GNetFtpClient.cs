// Stand-in for Telvovio.Support.Dms: the FTP client; the FTP server is a folder on this machine that the server-name setting names.
using System.IO;
using Telvovio.General;

namespace Telvovio.Support.Dms
{
	/// <summary>FTP klient nad složkou: server je cesta ke složce, vzdálené adresáře jsou její podsložky.</summary>
	public class GNetFtpClient
	{
		/// <summary>Zápis průběhu komunikace.</summary>
		public delegate void GFtpClientTraceEventHandler(string TraceLine);

		private readonly string m_sRoot;
		private readonly GFtpClientTraceEventHandler m_oTrace;

		public GNetFtpClient(bool pasivniMod, string server, string login, string heslo, int port, GFtpClientTraceEventHandler trace)
		{
			m_sRoot = GIOSupport.HostFolder(server);
			m_oTrace = trace;
			Trace("USER " + login);
		}

		/// <summary>Uloží soubor localFile do vzdáleného adresáře remoteDir pod jménem remoteName (přepíše existující).</summary>
		public void UploadFile(string localFile, string remoteDir, string remoteName)
		{
			string target = RemotePath(remoteDir, remoteName);
			Trace("STOR " + target);
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(localFile, target, true);
		}

		/// <summary>Smaže soubor remoteName ve vzdáleném adresáři remoteDir.</summary>
		public void DeleteFile(string remoteDir, string remoteName)
		{
			string target = RemotePath(remoteDir, remoteName);
			Trace("DELE " + target);
			if (!File.Exists(target))
				throw new FileNotFoundException(target);
			File.Delete(target);
		}

		private string RemotePath(string remoteDir, string remoteName)
		{
			if (string.IsNullOrWhiteSpace(m_sRoot) || !Directory.Exists(m_sRoot))
				throw new DirectoryNotFoundException(m_sRoot);
			return GIOSupport.HostPath(m_sRoot, remoteDir, remoteName);
		}

		private void Trace(string line)
		{
			if (m_oTrace != null)
				m_oTrace(line);
		}
	}
}
