/*
 * Declares create, read and update of a GNeevidDokSpisDto keyed by ixp, key generation, and a
 * get/set pair for the ixbElPrilohy value held against an ixp.
 */
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Neevidované dokumenty a spisy ve spisovně.</summary>
	public interface IGDetailNeevidDokSpis
	{
		GNeevidDokSpisDto Detail(GString ixp);
		void Novy(GNeevidDokSpisDto neevidDokSpis);
		void Oprava(GNeevidDokSpisDto neevidDokSpis);
		GString GenerateIxpDokSpis();
		void SetIxbElPrilohy(GString ixp, GString ixbElPrilohy);
		GString GetIxbElPrilohy(GString ixp);
	}
}
