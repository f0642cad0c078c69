// Stand-in for the module Gin (organisation structure), interface side: identifier of a node with its name.
namespace Telvovio.Gin.Interface
{
	/// <summary>Ixs uzlu organizační struktury a jeho název.</summary>
	public class GIxsAndName
	{
		/// <summary>Ixs uzlu.</summary>
		public string Ixs { get; set; }

		/// <summary>Název uzlu.</summary>
		public string Nazev { get; set; }
	}
}
