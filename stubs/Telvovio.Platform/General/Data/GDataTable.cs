// Stand-in for the platform Telvovio.General: base of the typed data sets (typed tables and rows over System.Data).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Telvovio.General
{
	/// <summary>Typed row: each G property is the column of the same name, kept as its CLR value (DBNull = G null).</summary>
	public abstract class GDataRow : DataRow
	{
		protected GDataRow(DataRowBuilder builder) : base(builder) { }

		protected T Get<T>([CallerMemberName] string column = null) where T : GDbType, new()
		{
			T value = new T();
			value.SetFrom(this[column]);
			return value;
		}

		protected void Set(GDbType value, [CallerMemberName] string column = null)
		{
			this[column] = value == null ? DBNull.Value : value.DbValue;
		}
	}

	/// <summary>Typed table named by its class (SeznamDataTable = "Seznam"), with a column for each G property of TRow.</summary>
	public class GDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : GDataRow
	{
		public GDataTable()
		{
			TableName = GetType().Name.EndsWith("DataTable") ? GetType().Name.Substring(0, GetType().Name.Length - 9) : GetType().Name;
			foreach (PropertyInfo p in typeof(TRow).GetProperties())
			{
				if (!typeof(GDbType).IsAssignableFrom(p.PropertyType))
					continue;
				GDbType g = (GDbType)Activator.CreateInstance(p.PropertyType);
				g.IsNull = false;
				Columns.Add(p.Name, g.DbValue.GetType());
			}
		}

		public new GDataRows<TRow> Rows { get { return new GDataRows<TRow>(base.Rows); } }

		public TRow this[int index] { get { return (TRow)base.Rows[index]; } }

		public IEnumerator<TRow> GetEnumerator() { return Rows.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		protected override Type GetRowType() { return typeof(TRow); }

		protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
		{
			return (DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
		}
	}

	/// <summary>Rows of a typed table, read as TRow.</summary>
	public class GDataRows<TRow> : IEnumerable<TRow> where TRow : DataRow
	{
		readonly DataRowCollection m_oRows;

		public GDataRows(DataRowCollection rows) { m_oRows = rows; }

		public int Count { get { return m_oRows.Count; } }

		public TRow this[int index] { get { return (TRow)m_oRows[index]; } }

		public IEnumerator<TRow> GetEnumerator()
		{
			foreach (DataRow row in m_oRows)
				yield return (TRow)row;
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
