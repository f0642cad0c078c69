// Stand-in for the platform Telvovio.General: G value type for date and time.
using System;

namespace Telvovio.General
{
	/// <summary>G value of a date and time; may be G null.</summary>
	public class GDateTime : GValue<DateTime>
	{
		public GDateTime() { }
		public GDateTime(DateTime value) : base(value) { }

		/// <summary>Year of the value (0 for G null).</summary>
		public short Year { get { return IsNull ? (short)0 : (short)Value.Year; } }

		public static GDateTime Null { get { return new GDateTime(); } }

		public static GDateTime Parse(object value) { return Load(new GDateTime(), value, true); }

		public static implicit operator GDateTime(DateTime value) { return new GDateTime(value); }
		public static explicit operator DateTime(GDateTime value) { return value.Value; }

		public static bool operator ==(GDateTime a, GDateTime b) { return Eq(a, b); }
		public static bool operator !=(GDateTime a, GDateTime b) { return !Eq(a, b); }
		public static bool operator <(GDateTime a, GDateTime b) { return Cmp(a, b) < 0; }
		public static bool operator >(GDateTime a, GDateTime b) { return Cmp(a, b) > 0; }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
