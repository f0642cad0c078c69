// Stand-in for the platform Telvovio.General: G value type for decimal numbers.
using System;

namespace Telvovio.General
{
	/// <summary>decimal numbers; may be G null.</summary>
	public class GDecimal : GValue<decimal>
	{
		public GDecimal() { }
		public GDecimal(decimal value) : base(value) { }

		public static GDecimal Null { get { return new GDecimal(); } }

		public static GDecimal Parse(object value) { return Parse(value, true); }
		public static GDecimal Parse(object value, bool nullable) { return Load(new GDecimal(), value, nullable); }

		public static implicit operator GDecimal(decimal value) { return new GDecimal(value); }
		public static explicit operator decimal(GDecimal value) { return value.Value; }

		public static bool operator ==(GDecimal a, GDecimal b) { return Eq(a, b); }
		public static bool operator !=(GDecimal a, GDecimal b) { return !Eq(a, b); }
		public static bool operator <(GDecimal a, GDecimal b) { return Cmp(a, b) < 0; }
		public static bool operator >(GDecimal a, GDecimal b) { return Cmp(a, b) > 0; }
		public static bool operator <=(GDecimal a, GDecimal b) { return Cmp(a, b) <= 0; }
		public static bool operator >=(GDecimal a, GDecimal b) { return Cmp(a, b) >= 0; }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
