// Stand-in for the platform Telvovio.General: common base of the G value types (null semantics).
using System;
using System.Globalization;

namespace Telvovio.General
{
	/// <summary>Hodnota databázového typu, která může být G null.</summary>
	public interface IGDbType
	{
		bool IsNull { get; }
	}

	/// <summary>Base of the G value types: a CLR value or G null (not a C# null reference).</summary>
	public abstract class GDbType : IGDbType
	{
		protected object m_oValue;

		/// <summary>CLR value used when IsNull is set to false on a null value.</summary>
		protected abstract object DefaultValue { get; }

		/// <summary>Converts a CLR value of another type to the CLR type of this G type.</summary>
		protected abstract object ToClr(object value);

		public bool IsNull
		{
			get { return m_oValue == null; }
			set { m_oValue = value ? null : (m_oValue ?? DefaultValue); }
		}

		/// <summary>CLR value, or DBNull for a G null (for DataRow columns and parameters).</summary>
		public object DbValue { get { return m_oValue ?? DBNull.Value; } }

		/// <summary>Sets the value from a CLR value, a G value, a string, null or DBNull.</summary>
		protected internal void SetFrom(object value)
		{
			if (value is GDbType g)
				value = g.m_oValue;
			if (value == null || value is DBNull || (value is string s && !(this is GString) && s.Trim().Length == 0))
				m_oValue = null;
			else
				m_oValue = ToClr(value);
		}

		/// <summary>G value of a column value, a CLR value or another G value (null and DBNull give a G null).</summary>
		public static TG From<TG>(object value) where TG : GDbType, new()
		{
			TG g = new TG();
			g.SetFrom(value);
			return g;
		}

		/// <summary>Fills target from value (see SetFrom); a G null is refused unless nullable.</summary>
		protected static TG Load<TG>(TG target, object value, bool nullable) where TG : GDbType
		{
			target.SetFrom(value);
			if (!nullable && target.IsNull)
				throw new ArgumentNullException(nameof(value));
			return target;
		}

		/// <summary>Copy of the value (same value or G null).</summary>
		public object Clone() { return MemberwiseClone(); }

		public override bool Equals(object obj)
		{
			GDbType o = obj as GDbType;
			if (o == null)
				return m_oValue != null && m_oValue.Equals(obj);
			return o.GetType() == GetType() && Equals(m_oValue, o.m_oValue);
		}

		public override int GetHashCode() { return m_oValue == null ? 0 : m_oValue.GetHashCode(); }

		/// <summary>Text of the value; empty string for G null.</summary>
		public override string ToString()
		{
			return m_oValue == null ? string.Empty : Convert.ToString(m_oValue, CultureInfo.CurrentCulture);
		}

		protected static bool Eq(GDbType a, GDbType b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
			return a.Equals(b);
		}

		/// <summary>Order of two values; null when either is G null (then &lt;, &gt; give false).</summary>
		protected static int? Cmp(GDbType a, GDbType b)
		{
			if (a?.m_oValue == null || b?.m_oValue == null)
				return null;
			return ((IComparable)a.m_oValue).CompareTo(b.m_oValue);
		}
	}

	/// <summary>Base of the G value types over a CLR value type.</summary>
	public abstract class GValue<T> : GDbType where T : struct
	{
		protected GValue() { }
		protected GValue(T value) { m_oValue = value; }

		protected override object DefaultValue { get { return default(T); } }
		protected override object ToClr(object value)
		{
			return value is T ? value : Convert.ChangeType(value, typeof(T), CultureInfo.CurrentCulture);
		}

		/// <summary>The CLR value; the CLR default for G null.</summary>
		public T Value { get { return m_oValue == null ? default(T) : (T)m_oValue; } }

		public T BaseValue { get { return Value; } }
	}
}
