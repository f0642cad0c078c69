// Stand-in for the module Ssl (file plan, shredding marks), interface side: the server calls its client classes make.
using System.Xml;
using Telvovio.General;

namespace Telvovio.Ssl.Interface
{
	/// <summary>Spisový profil dokumentu nebo spisu (SSLSPID).</summary>
	public interface IGDetSslspid
	{
		/// <summary>Spisový profil entity ixp (tabulka Detail, jeden řádek; žádný, když profil nemá).</summary>
		GSslspidDataSet ReadDbData(GString ixp);
	}

	/// <summary>Dokumenty a spisy vložené do spisu (SSLSDCJ).</summary>
	public interface IGDetSslsdcj
	{
		GObsahSpisuDataSet ObsahSpisu(GString ixpSpis, bool vcetneVnorenych);
	}

	/// <summary>Spisové znaky (SSLSSPZ).</summary>
	public interface IGSslsspz
	{
		SeznamSpisovychZnakuDataSet SeznamSpisovychZnaku(GFilter<ColSslsspz>[] filtry);
	}

	/// <summary>Typy dokumentů (SSLSTYP).</summary>
	public interface IGSslstyp
	{
		/// <summary>XML seznam typů dokumentů vybraných filtry ve tvaru pro import do DESA.</summary>
		XmlDocument GenerovatSeznamTypuProDesa(GFilter<ColSslstyp>[] filtry);
	}

	/// <summary>Pracovní tabulka SSLTPRD.</summary>
	public interface IGSsltprd
	{
		/// <summary>Smaže všechny záznamy uživatele v pracovní tabulce.</summary>
		void SmazVsechnyZaznamy();
	}
}
