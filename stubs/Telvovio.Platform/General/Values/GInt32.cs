// Stand-in for the platform Telvovio.General: G value type for 32-bit integers.
namespace Telvovio.General
{
	/// <summary>G value of a 32-bit integer; may be G null.</summary>
	public class GInt32 : GValue<int>
	{
		public GInt32() { }
		public GInt32(int value) : base(value) { }

		public static GInt32 Null { get { return new GInt32(); } }

		public static bool operator ==(GInt32 a, GInt32 b) { return Eq(a, b); }
		public static bool operator !=(GInt32 a, GInt32 b) { return !Eq(a, b); }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
