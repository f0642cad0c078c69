// Stand-in for the platform Telvovio.General: G value type for dates (without time of day).
using System;

namespace Telvovio.General
{
	/// <summary>G value of a date (without time of day); may be G null.</summary>
	public class GDate : GValue<DateTime>
	{
		public GDate() { }
		public GDate(DateTime value) : base(value.Date) { }

		protected override object ToClr(object value) { return ((DateTime)base.ToClr(value)).Date; }

		public static explicit operator GDate(GDateTime value) { return value == null ? null : value.IsNull ? new GDate() : new GDate(value.Value); }

		public static bool operator ==(GDate a, GDate b) { return Eq(a, b); }
		public static bool operator !=(GDate a, GDate b) { return !Eq(a, b); }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
