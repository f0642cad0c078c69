// Stand-in for the platform Telvovio.General: G value type for dates (without time of day).
using System;

namespace Telvovio.General
{
	/// <summary>dates (without time of day); may be G null.</summary>
	public class GDate : GValue<DateTime>
	{
		public GDate() { }
		public GDate(DateTime value) : base(value.Date) { }

		protected override object ToClr(object value) { return ((DateTime)base.ToClr(value)).Date; }

		public static GDate Null { get { return new GDate(); } }

		public static GDate Parse(object value) { return Parse(value, true); }
		public static GDate Parse(object value, bool nullable) { return Load(new GDate(), value, nullable); }

		public static implicit operator GDate(DateTime value) { return new GDate(value); }
		public static explicit operator DateTime(GDate value) { return value.Value; }
		public static explicit operator GDate(GDateTime value) { return value == null ? null : Parse(value); }
		public static implicit operator GDateTime(GDate value) { return value == null ? null : GDateTime.Parse(value); }

		public static bool operator ==(GDate a, GDate b) { return Eq(a, b); }
		public static bool operator !=(GDate a, GDate b) { return !Eq(a, b); }
		public static bool operator <(GDate a, GDate b) { return Cmp(a, b) < 0; }
		public static bool operator >(GDate a, GDate b) { return Cmp(a, b) > 0; }
		public static bool operator <=(GDate a, GDate b) { return Cmp(a, b) <= 0; }
		public static bool operator >=(GDate a, GDate b) { return Cmp(a, b) >= 0; }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
