// Stand-in for the platform Telvovio.General: G value type for strings.
using System;
using System.Globalization;

namespace Telvovio.General
{
	/// <summary>Text value with a declared maximum length; may be G null.</summary>
	public class GString : GDbType
	{
		ushort m_MaxLength;

		public GString() { }
		public GString(string value) { m_oValue = value; }
		/// <summary>G null (isNull) or empty text with the declared maximum length.</summary>
		public GString(int maxLength, bool isNull) { m_MaxLength = checked((ushort)maxLength); m_oValue = isNull ? null : string.Empty; }
		public GString(int maxLength) : this(maxLength, true) { }

		public static GString Null { get { return new GString(); } }

		protected override object DefaultValue { get { return string.Empty; } }
		protected override object ToClr(object value) { return Convert.ToString(value, CultureInfo.CurrentCulture); }

		/// <summary>The string; null for G null.</summary>
		public string Value { get { return (string)m_oValue; } }

		/// <summary>The string without leading and trailing spaces; null for G null.</summary>
		public string BaseValueTrimmed { get { return Value?.Trim(); } }

		public bool IsNullOrEmpty { get { return string.IsNullOrEmpty((string)m_oValue); } }
		public bool IsNullOrWhiteSpace { get { return string.IsNullOrWhiteSpace((string)m_oValue); } }

		/// <summary>Copy without leading and trailing spaces (G null stays G null).</summary>
		public GString Trimmed { get { return Trim(); } }
		public GString Trim() { return new GString(m_MaxLength, IsNull) { m_oValue = Value?.Trim() }; }

		public static GString Parse(object value) { return Parse(value, 0, true); }
		public static GString Parse(object value, ushort maxLength) { return Parse(value, maxLength, true); }
		public static GString Parse(object value, ushort maxLength, bool nullable) { return Load(new GString(maxLength, true), value, nullable); }

		public static implicit operator GString(string value) { return new GString(value); }
		public static implicit operator string(GString value) { return value?.Value; }

		public static bool operator ==(GString a, GString b) { return Eq(a, b); }
		public static bool operator !=(GString a, GString b) { return !Eq(a, b); }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
