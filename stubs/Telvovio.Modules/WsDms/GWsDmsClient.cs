// Stand-in for Telvovio.WsDms.Client: the client of the WsDms document store; the store is a folder on this machine that the service-URL setting names.
using System.IO;
using System.Net;
using Telvovio.General;

namespace Telvovio.WsDms.Client
{
	/// <summary>Klient úložiště WsDms nad složkou: URL je cesta ke složce, adresáře úložiště jsou její podsložky.</summary>
	public class GWsDmsClient
	{
		private readonly string m_sRoot;
		private bool m_bConnected;

		public GWsDmsClient(string url, NetworkCredential credentials, IWebProxy proxy)
		{
			m_sRoot = GIOSupport.HostFolder(url);
		}

		/// <summary>Text poslední chyby.</summary>
		public string ErrorText { get; private set; } = string.Empty;

		/// <summary>Připojí se k úložišti jménem a heslem; chyba = text chyby, jinak prázdný.</summary>
		public void ConnectPlain(string login, string heslo, ref string chyba)
		{
			m_bConnected = !string.IsNullOrWhiteSpace(m_sRoot) && Directory.Exists(m_sRoot);
			chyba = ErrorText = m_bConnected ? string.Empty : "Úložiště " + m_sRoot + " není dostupné.";
		}

		/// <summary>Uloží soubor localFile do adresáře remoteDir pod jménem remoteName a porovná CRC32 uložené kopie s originálem.</summary>
		public bool UploadFileCRC(string localFile, string remoteDir, string remoteName, bool prepsat, bool kontrolaCrc)
		{
			if (!m_bConnected)
			{
				ErrorText = "Klient není připojen k úložišti.";
				return false;
			}
			string target = GIOSupport.HostPath(m_sRoot, remoteDir, remoteName);
			if (File.Exists(target) && !prepsat)
			{
				ErrorText = "Soubor " + target + " už v úložišti je.";
				return false;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(localFile, target, true);
			if (kontrolaCrc && Crc32(localFile) != Crc32(target))
			{
				ErrorText = "CRC souboru " + target + " nesouhlasí s originálem.";
				return false;
			}
			ErrorText = string.Empty;
			return true;
		}

		/// <summary>Odpojí se od úložiště.</summary>
		public void Disconnect()
		{
			m_bConnected = false;
		}

		private static uint Crc32(string path)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in File.ReadAllBytes(path))
			{
				crc ^= b;
				for (int i = 0; i < 8; i++)
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			return ~crc;
		}
	}
}
