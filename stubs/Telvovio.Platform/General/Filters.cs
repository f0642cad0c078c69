// Stand-in for the platform Telvovio.General: filters (field, operator, values) passed to the application server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvovio.General
{
	/// <summary>Operátor filtru; callers spell one operator several ways, so an operator has several names.</summary>
	public enum OperatorEnum
	{
		Equal = 1, equal = Equal, eq = Equal, EQUAL = Equal, Shoduje = Equal, OrEqual = Equal,
		NotEqual = 2, ne = NotEqual, Neshoduje = NotEqual,
		less = 3,
		lessEqual = 4, StarsiNeboRovno = lessEqual,
		StrictlyGreaterThan = 5,
		greaterEqual = 6, NovejsiNeboRovno = greaterEqual,
		/// <summary>Like with the wildcard % given in the value.</summary>
		Obsahuje = 7
	}

	/// <summary>One condition of a filter: operator and value.</summary>
	public class GOperatorValue
	{
		public GOperatorValue(OperatorEnum op, IGDbType value) { Operator = op; Value = value; }

		public OperatorEnum Operator { get; }
		public IGDbType Value { get; }

		public override string ToString() { return Operator + " " + (Value == null || Value.IsNull ? "null" : Value.ToString()); }
	}

	/// <summary>Condition with a typed value.</summary>
	public class GOperatorValue<T> : GOperatorValue where T : IGDbType
	{
		public GOperatorValue(OperatorEnum op, T value) : base(op, value) { }
	}

	/// <summary>Conditions on one (not yet named) column; no condition = no filtering.
	/// Equal and Obsahuje conditions are joined by OR, the other ones by AND.</summary>
	public class GBaseFilter<T> where T : IGDbType
	{
		public GBaseFilter() { }
		/// <summary>Column equal to one of the values.</summary>
		public GBaseFilter(params T[] values) { Values.AddRange(values.Select(v => new GOperatorValue<T>(OperatorEnum.Equal, v))); }
		public GBaseFilter(IEnumerable<GOperatorValue<T>> values) { Values.AddRange(values); }

		public List<GOperatorValue<T>> Values { get; } = new List<GOperatorValue<T>>();

		/// <summary>Column equal to one of the values.</summary>
		public static GBaseFilter<T> In(params T[] values) { return new GBaseFilter<T>(values); }
	}

	/// <summary>Value passed to the server as a parameter of the read (not a column condition).</summary>
	public class GValueFilter<T> : GBaseFilter<T> where T : IGDbType
	{
		public GValueFilter() { }
		public GValueFilter(T value) : base(value) { }
	}

	/// <summary>Filter on the column <see cref="Field"/>: its conditions (see <see cref="GBaseFilter{T}"/>).</summary>
	public class GFilter<T> where T : struct
	{
		public GFilter(T field, OperatorEnum op, IGDbType value) : this(field, new GOperatorValue(op, value)) { }
		/// <summary>Field equal to one of the values.</summary>
		public GFilter(T field, params IGDbType[] values) : this(field, values.Select(v => new GOperatorValue(OperatorEnum.Equal, v)).ToArray()) { }
		public GFilter(T field, params GOperatorValue[] values) { Field = field; Values = values.ToList(); }
		/// <summary>The operator op applied to all the values (e.g. Neshoduje: the field is none of them).</summary>
		public GFilter(T field, OperatorEnum op, params GOperatorValue[] values) : this(field, values.Select(v => new GOperatorValue(op, v.Value)).ToArray()) { }

		public T Field { get; }
		public List<GOperatorValue> Values { get; }

		/// <summary>Both sets of filters (all of them apply).</summary>
		public static GFilter<T>[] JoinFilters(GFilter<T>[] filters, GFilter<T>[] other)
		{
			return (filters ?? new GFilter<T>[0]).Concat(other ?? new GFilter<T>[0]).ToArray();
		}

		public override string ToString() { return Field + ": " + string.Join(" | ", Values); }
	}

	/// <summary>Filter on Field with the conditions of a column filter.</summary>
	public class GFilter<T, TV> : GFilter<T> where T : struct where TV : IGDbType
	{
		public GFilter(T field, GBaseFilter<TV> filter) : base(field, filter == null ? new GOperatorValue[0] : filter.Values.ToArray<GOperatorValue>()) { }
	}

	public static class GFilterExtensions
	{
		/// <summary>Filters without the empty ones (no condition).</summary>
		public static GFilter<T>[] Shrink<T>(this GFilter<T>[] filters) where T : struct
		{
			return (filters ?? new GFilter<T>[0]).Where(f => f != null && f.Values.Count > 0).ToArray();
		}

		public static void Add<T, TV>(this List<GFilter<T>> filters, T field, OperatorEnum op, TV value) where T : struct where TV : IGDbType
		{
			filters.Add(new GFilter<T>(field, op, value));
		}

		public static void Add<T, TV>(this List<GFilter<T>> filters, T field, GBaseFilter<TV> filter) where T : struct where TV : IGDbType
		{
			filters.Add(new GFilter<T, TV>(field, filter));
		}
	}
}
