// Stand-in for the platform Telvovio.General: G value type for 64-bit integers.
namespace Telvovio.General
{
	/// <summary>G value of a 64-bit integer; may be G null.</summary>
	public class GInt64 : GValue<long>
	{
		public static bool operator ==(GInt64 a, GInt64 b) { return Eq(a, b); }
		public static bool operator !=(GInt64 a, GInt64 b) { return !Eq(a, b); }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
