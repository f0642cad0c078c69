// Stand-in for the platform Telvovio.General: G value type for decimal numbers.
namespace Telvovio.General
{
	/// <summary>G value of a decimal number; may be G null.</summary>
	public class GDecimal : GValue<decimal>
	{
		public GDecimal() { }
		public GDecimal(decimal value) : base(value) { }

		public static bool operator ==(GDecimal a, GDecimal b) { return Eq(a, b); }
		public static bool operator !=(GDecimal a, GDecimal b) { return !Eq(a, b); }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
