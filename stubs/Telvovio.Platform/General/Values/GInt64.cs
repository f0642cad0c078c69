// Stand-in for the platform Telvovio.General: G value type for 64-bit integers.
using System;

namespace Telvovio.General
{
	/// <summary>64-bit integers; may be G null.</summary>
	public class GInt64 : GValue<long>
	{
		public GInt64() { }
		public GInt64(long value) : base(value) { }

		public static GInt64 Null { get { return new GInt64(); } }

		public static GInt64 Parse(object value) { return Parse(value, true); }
		public static GInt64 Parse(object value, bool nullable) { return Load(new GInt64(), value, nullable); }

		public static implicit operator GInt64(long value) { return new GInt64(value); }
		public static explicit operator long(GInt64 value) { return value.Value; }

		public static bool operator ==(GInt64 a, GInt64 b) { return Eq(a, b); }
		public static bool operator !=(GInt64 a, GInt64 b) { return !Eq(a, b); }
		public static bool operator <(GInt64 a, GInt64 b) { return Cmp(a, b) < 0; }
		public static bool operator >(GInt64 a, GInt64 b) { return Cmp(a, b) > 0; }
		public static bool operator <=(GInt64 a, GInt64 b) { return Cmp(a, b) <= 0; }
		public static bool operator >=(GInt64 a, GInt64 b) { return Cmp(a, b) >= 0; }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
