// Stand-in for the module Gin, client side: identification of an external subject.
using Telvovio.General;

namespace Telvovio.Gin.Client
{
	/// <summary>Externí subjekt: jeho Ixs, licence a pořadí.</summary>
	public class GEsuIxsStruktura
	{
		public GString IxsEsu { get; set; } = GString.Null;

		public GString Lic { get; set; } = GString.Null;

		public GInt32 Poradi { get; set; } = GInt32.Null;
	}
}
