// Stand-in for the platform Telvovio.General: G value type for 16-bit integers.
namespace Telvovio.General
{
	/// <summary>G value of a 16-bit integer; may be G null.</summary>
	public class GInt16 : GValue<short>
	{
		public GInt16() { }
		public GInt16(int value) : base(checked((short)value)) { }

		public static GInt16 Null { get { return new GInt16(); } }

		public static GInt16 Parse(object value) { return Parse(value, true); }
		public static GInt16 Parse(object value, bool nullable) { return Load(new GInt16(), value, nullable); }

		public static implicit operator GInt16(short value) { return new GInt16(value); }
		public static implicit operator short(GInt16 value) { return value?.Value ?? 0; }

		public static bool operator ==(GInt16 a, GInt16 b) { return Eq(a, b); }
		public static bool operator !=(GInt16 a, GInt16 b) { return !Eq(a, b); }
		public static bool operator <(GInt16 a, GInt16 b) { return Cmp(a, b) < 0; }
		public static bool operator >(GInt16 a, GInt16 b) { return Cmp(a, b) > 0; }
		public static bool operator <=(GInt16 a, GInt16 b) { return Cmp(a, b) <= 0; }
		public static bool operator >=(GInt16 a, GInt16 b) { return Cmp(a, b) >= 0; }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
