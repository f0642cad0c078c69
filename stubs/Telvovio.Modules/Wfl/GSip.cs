// Stand-in for the neighbouring module Wfl (client side): SIP and DIP packages built by the server, saved or registered here.
using System.Collections.Generic;
using System.IO;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Wfl.Interface;

namespace Telvovio.Wfl.Client
{
	/// <summary>Generování SIP balíčku entity (dokument, spis, balík).</summary>
	public class GSip : GAppLogicClient
	{
		readonly IGSip m_oAppLogic;

		public GSip(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGSip)UserProcess.CreateObject(typeof(IGSip));
		}

		/// <summary>Vkládat do balíčku i elektronické soubory.</summary>
		public bool VkladatSoubory { get; set; } = true;

		/// <summary>Vytvoří SIP; evidovat = uložit do úložiště (outFile = jeho ixb), jinak obsah v outStream.</summary>
		public List<GSipGenerationInfo> VytvoritSipBalicek(GString ixp, string slozka, out string newFileName, out string hlaska, out GString outFile, out MemoryStream outStream,
			bool rovnouKopirovat, string heslo, bool ulozitNaDisk, bool evidovat)
		{
			byte[] data;
			GSipGenerationInfo info = Vytvorit(ixp, out data, out newFileName, out hlaska);
			outFile = GString.Null;
			outStream = new MemoryStream();
			if (data != null)
			{
				if (evidovat)
					outFile = Evidovat(ixp, info.Filename, data);
				else
					outStream = new MemoryStream(data);
			}
			return new List<GSipGenerationInfo> { info };
		}

		/// <summary>Vytvoří SIP a uloží ho do složky (ulozitNaDisk) a/nebo do úložiště (evidovat).</summary>
		public List<GSipGenerationInfo> VytvoritSipBalicek(GString ixp, string slozka, out string newFileName, out string hlaska,
			bool rovnouKopirovat, string heslo, bool ulozitNaDisk, bool evidovat)
		{
			byte[] data;
			GSipGenerationInfo info = Vytvorit(ixp, out data, out newFileName, out hlaska);
			if (data != null)
			{
				if (ulozitNaDisk && !string.IsNullOrWhiteSpace(slozka))
					GIOSupport.StreamToFile(new MemoryStream(data), Path.Combine(slozka, info.Filename), true);
				if (evidovat)
					Evidovat(ixp, info.Filename, data);
			}
			return new List<GSipGenerationInfo> { info };
		}

		GSipGenerationInfo Vytvorit(GString ixp, out byte[] data, out string newFileName, out string hlaska)
		{
			if ((object)ixp == null || ixp.IsNullOrEmpty)
				throw new GArgumentNullException(22100040, "ixp");
			GSipGenerationInfo info = new GSipGenerationInfo { Ixp = ixp, Roots = new List<GString>() };
			try
			{
				string nazev;
				GString[] roots;
				data = m_oAppLogic.VytvoritSipBalicek(ixp, VkladatSoubory, out nazev, out roots);
				info.Filename = nazev;
				info.Roots.AddRange(roots ?? new GString[0]);
			}
			catch (GException e)
			{
				data = null;
				info.Error = e.Message;
			}
			newFileName = info.Filename;
			hlaska = info.Error ?? string.Empty;
			return info;
		}

		GString Evidovat(GString ixp, string nazev, byte[] data)
		{
			using (MemoryStream ms = new MemoryStream(data))
				return new GWflEle(UserProcess).VlozEDokument(ixp, "SIP", nazev, ms);
		}
	}

	/// <summary>Generování DIP balíčku entity (pro výpůjčku).</summary>
	public class GDip : GAppLogicClient
	{
		readonly IGDip m_oAppLogic;

		public GDip(GUserProcess userProcess) : base(userProcess)
		{
			m_oAppLogic = (IGDip)UserProcess.CreateObject(typeof(IGDip));
		}

		/// <summary>Vytvoří DIP a uloží ho do složky jako newFileName (.zip).</summary>
		public void VytvoritDipBalicek(GString ixp, string slozka, ref string newFileName, ref string hlaska)
		{
			if (string.IsNullOrWhiteSpace(slozka))
				throw new GArgumentNullException(22100041, "slozka");
			string nazev = null;
			using (MemoryStream dip = VytvoritDipBalicek(ixp, GString.Null, ref nazev, ref hlaska))
			{
				newFileName = nazev + ".zip";
				GIOSupport.StreamToFile(dip, Path.Combine(slozka, newFileName), true);
			}
		}

		/// <summary>Vytvoří DIP (případně pro výpůjčku ixsVyl); nazev je bez přípony .zip.</summary>
		public MemoryStream VytvoritDipBalicek(GString ixp, GString ixsVyl, ref string nazev, ref string hlaska)
		{
			if ((object)ixp == null || ixp.IsNullOrEmpty)
				throw new GArgumentNullException(22100042, "ixp");
			string n;
			byte[] data = m_oAppLogic.VytvoritDipBalicek(ixp, ixsVyl ?? GString.Null, out n);
			nazev = n;
			hlaska = hlaska ?? string.Empty;
			return new MemoryStream(data);
		}
	}

	/// <summary>Podoby volání SIP/DIP, které se liší od metod třídy jen ref/out parametry.</summary>
	public static class GWflIpExtensions
	{
		/// <summary>Vytvoří SIP do složky; neukládá-li se na lokální disk, uloží se do úložiště.</summary>
		public static void VytvoritSipBalicek(this GSip sip, GString ixp, string slozka, ref string newFileName, ref string hlaska,
			bool rovnouKopirovat, string heslo, bool ulozitNaDisk, bool ukladatNaLocal)
		{
			sip.VytvoritSipBalicek(ixp, slozka, out newFileName, out hlaska, rovnouKopirovat, heslo, ulozitNaDisk, !ukladatNaLocal);
		}

		/// <summary>Vytvoří DIP do složky.</summary>
		public static void VytvoritDipBalicek(this GDip dip, GString ixp, GString slozka, out string newFileName, out string hlaska)
		{
			newFileName = null;
			hlaska = string.Empty;
			dip.VytvoritDipBalicek(ixp, (string)slozka, ref newFileName, ref hlaska);
		}
	}
}
