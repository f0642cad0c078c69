// Stand-in for the platform Telvovio.General: G value type for booleans.
namespace Telvovio.General
{
	/// <summary>G value of a boolean; may be G null.</summary>
	public class GBoolean : GValue<bool>
	{
		public GBoolean() { }
		public GBoolean(bool value) : base(value) { }

		public static GBoolean Null { get { return new GBoolean(); } }

		public static implicit operator GBoolean(bool value) { return new GBoolean(value); }
		/// <summary>G null gives false.</summary>
		public static implicit operator bool(GBoolean value) { return value != null && value.Value; }

		public static bool operator ==(GBoolean a, GBoolean b) { return Eq(a, b); }
		public static bool operator !=(GBoolean a, GBoolean b) { return !Eq(a, b); }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
