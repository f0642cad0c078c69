// Stand-in for the platform Telvovio.General: G value type for 32-bit integers.
using System;

namespace Telvovio.General
{
	/// <summary>32-bit integers; may be G null.</summary>
	public class GInt32 : GValue<int>
	{
		public GInt32() { }
		public GInt32(int value) : base(value) { }

		public static GInt32 Null { get { return new GInt32(); } }

		public static GInt32 Parse(object value) { return Parse(value, true); }
		public static GInt32 Parse(object value, bool nullable) { return Load(new GInt32(), value, nullable); }

		public static implicit operator GInt32(int value) { return new GInt32(value); }
		public static explicit operator int(GInt32 value) { return value.Value; }

		public static bool operator ==(GInt32 a, GInt32 b) { return Eq(a, b); }
		public static bool operator !=(GInt32 a, GInt32 b) { return !Eq(a, b); }
		public static bool operator <(GInt32 a, GInt32 b) { return Cmp(a, b) < 0; }
		public static bool operator >(GInt32 a, GInt32 b) { return Cmp(a, b) > 0; }
		public static bool operator <=(GInt32 a, GInt32 b) { return Cmp(a, b) <= 0; }
		public static bool operator >=(GInt32 a, GInt32 b) { return Cmp(a, b) >= 0; }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
