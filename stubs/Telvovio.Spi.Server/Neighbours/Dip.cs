// Stand-in for the neighbouring module Wfl, server side: DIP packages (like SIP, with the loan they are made for).
using System.Data;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>DIP balíček entity, případně pro výpůjčku ixsVyl; název bez přípony .zip.</summary>
	public class GDipServer : GServerObject, IGDip
	{
		public GDipServer(GUserProcess userProcess) : base(userProcess) { }

		public byte[] VytvoritDipBalicek(GString ixp, GString ixsVyl, out string nazevSouboru)
		{
			DataRow vyl = ixsVyl == null || ixsVyl.IsNullOrEmpty ? null : GAkceVeSpisovneServer.Vyl(ixsVyl);
			GString[] roots;
			return GSipServer.Zip(ixp, "DIP", true, vyl, out nazevSouboru, out roots);
		}
	}
}
