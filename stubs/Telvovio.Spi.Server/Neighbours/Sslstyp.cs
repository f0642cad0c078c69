// Stand-in for the Ssl module's server: document types (SSLSTYP) as the XML list for the DESA archive.
using System.Data;
using System.Xml;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Ssl.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Typy dokumentů (sslstyp: typ číselníku, kód, název).</summary>
	public class GSslstypServer : GServerObject, IGSslstyp
	{
		static readonly string[] SchemaSslstyp = { "sslstyp: typcis:i2 kod:s nazev:s" };

		public GSslstypServer(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>&lt;typy&gt;&lt;typ kod nazev typcis/&gt;...&lt;/typy&gt; z typů vybraných filtry.</summary>
		public XmlDocument GenerovatSeznamTypuProDesa(GFilter<ColSslstyp>[] filtry)
		{
			XmlDocument xml = new XmlDocument();
			XmlElement typy = (XmlElement)xml.AppendChild(xml.CreateElement("typy"));
			foreach (DataRow row in Where(Rows("sslstyp"), filtry))
			{
				XmlElement typ = (XmlElement)typy.AppendChild(xml.CreateElement("typ"));
				foreach (string c in new[] { "kod", "nazev", "typcis" })
					typ.SetAttribute(c, row[c].ToString().Trim());
			}
			return xml;
		}
	}
}
