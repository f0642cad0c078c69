// Stand-in for the application server: base of its objects, with the plain queries on the in-memory database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;

namespace Telvovio.Spi.Server
{
	/// <summary>Objekt aplikačního serveru: uživatelský proces volajícího a dotazy na databázi.</summary>
	public abstract class GServerObject
	{
		protected GServerObject(GUserProcess userProcess) { UserProcess = userProcess; }

		public GUserProcess UserProcess { get; }

		protected static GSpiDatabase Db { get { return GSpiDatabase.Current; } }

		/// <summary>Aktivní spisovna uživatele (parametr ixs_spi inicializační sekvence).</summary>
		protected GString AktualniSpisovna
		{
			get
			{
				string ixsSpi;
				return UserProcess.Gpc.TryGetValue("ixs_spi", out ixsSpi) ? new GString(ixsSpi) : GString.Null;
			}
		}

		protected static DateTime Now { get { return DateTime.Now; } }

		protected static IEnumerable<DataRow> Rows(string table) { return Db[table].Rows.Cast<DataRow>(); }

		/// <summary>Řádky tabulky, jejichž sloupec má danou hodnotu.</summary>
		protected static IEnumerable<DataRow> Rows(string table, string column, object value)
		{
			object v = GSpiDatabase.ToDb(value, Db[table].Columns[column].DataType);
			return Rows(table).Where(r => Compare(r[column], v) == 0);
		}

		/// <summary>První řádek, jehož sloupec má danou hodnotu, nebo null.</summary>
		protected static DataRow Find(string table, string column, object value) { return Rows(table, column, value).FirstOrDefault(); }

		/// <summary>Hodnota pro porovnání se sloupcem (G hodnota nebo hodnota CLR).</summary>
		protected static object V(object value) { return value is GDbType g ? g.DbValue : value ?? DBNull.Value; }

		/// <summary>Sloupec řádku má hodnotu value.</summary>
		protected static bool Eq(DataRow r, string column, object value) { return Compare(r[column], V(value)) == 0; }

		/// <summary>Hodnota je null, G null nebo samé mezery.</summary>
		protected static bool Prazdne(object value) { object v = V(value); return v is DBNull || v.ToString().Trim().Length == 0; }

		/// <summary>Odstraní řádky z jejich tabulek.</summary>
		protected static void Smaz(IEnumerable<DataRow> rows)
		{
			foreach (DataRow r in rows.ToList())
				r.Table.Rows.Remove(r);
		}

		/// <summary>Nastaví sloupce řádku (null = nic) a datum změny.</summary>
		protected static void Zmen(DataRow r, params object[] columnValues)
		{
			if (r == null)
				return;
			GSpiDatabase.Set(r, columnValues);
			GSpiDatabase.Set(r, "dat_zmena", Now);
		}

		/// <summary>Hodnota sloupce typu short, 0 pro prázdnou (i chybí-li řádek).</summary>
		protected static short Short(DataRow r, string column = "stav_sul") { return Get<GInt16>(r, column).Value; }

		/// <summary>Celočíselný parametr databáze, def když není.</summary>
		protected static int Param(string name, int def)
		{
			int i;
			return int.TryParse(Db.GetParameter(name), out i) ? i : def;
		}

		/// <summary>Zápis do historie balíku (spihist) funkcí přihlášeného uživatele.</summary>
		protected void Historie(object ixsZup, object ixp, SpictyaEnum typ, string text)
		{
			Db.Insert("spihist", "ixs_zup", ixsZup, "ixp", ixp, "typ", (short)typ, "text", text, "ixs_fun", UserProcess.SessionInfo.IxsFun, "dat_zmena", Now);
		}

		/// <summary>G hodnota sloupce.</summary>
		public static T Get<T>(DataRow row, string column) where T : GDbType, new()
		{
			return GDbType.From<T>(row == null || !row.Table.Columns.Contains(column) ? null : row[column]);
		}

		/// <summary>
		/// Řádky, které splňují filtry. Sloupec filtru dává column (null = filtr zpracuje volající), jinak název položky
		/// (bez předpony Filter/Fil/zadat, IxsSpi -> ixs_spi). V jednom filtru se podmínky Equal a Obsahuje spojují "nebo", ostatní "a".
		/// </summary>
		public static IEnumerable<DataRow> Where<T>(IEnumerable<DataRow> rows, GFilter<T>[] filters, Func<T, string> column = null) where T : struct
		{
			foreach (GFilter<T> filter in (filters ?? new GFilter<T>[0]).Where(f => f != null && f.Values.Count > 0))
			{
				string name = column != null ? column(filter.Field) : ColumnOf((Enum)(object)filter.Field);
				if (name == null)
					continue;
				GOperatorValue[] any = filter.Values.Where(v => v.Operator == OperatorEnum.Equal || v.Operator == OperatorEnum.Obsahuje).ToArray();
				GOperatorValue[] all = filter.Values.Except(any).ToArray();
				rows = rows.Where(r => (any.Length == 0 || any.Any(v => Matches(r[name], v))) && all.All(v => Matches(r[name], v))).ToList();
			}
			return rows;
		}

		/// <summary>Sloupec položky filtru: bez předpony Filter/Fil/zadat, slova velkými písmeny oddělená podtržítkem (IxsSpi -> ixs_spi).</summary>
		public static string ColumnOf(Enum field)
		{
			string name = field.ToString();
			foreach (string prefix in new[] { "Filter", "Fil", "zadat" })
				if (name.Length > prefix.Length && name.StartsWith(prefix) && char.IsUpper(name[prefix.Length]))
				{
					name = name.Substring(prefix.Length);
					break;
				}
			return name.Contains('_') ? name.ToLowerInvariant() : Regex.Replace(name, "(?<=[a-z0-9])([A-Z])", "_$1").ToLowerInvariant();
		}

		/// <summary>Hodnota sloupce splňuje podmínku.</summary>
		public static bool Matches(object value, GOperatorValue condition)
		{
			object v = condition.Value == null ? DBNull.Value : ((GDbType)condition.Value).DbValue;
			if (condition.Operator == OperatorEnum.Obsahuje)
				return !(value is DBNull) && !(v is DBNull)
					&& Regex.IsMatch(value.ToString().Trim(), "^" + Regex.Escape(v.ToString().Trim()).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			int? c = Compare(value, v);
			switch (condition.Operator)
			{
				case OperatorEnum.Equal: return c == 0;
				case OperatorEnum.NotEqual: return c != 0;
				case OperatorEnum.less: return c < 0;
				case OperatorEnum.lessEqual: return c <= 0;
				case OperatorEnum.StrictlyGreaterThan: return c > 0;
				case OperatorEnum.greaterEqual: return c >= 0;
			}
			return false;
		}

		/// <summary>Porovnání hodnot sloupců: 0 pro dvě prázdné, null pro prázdnou a neprázdnou.</summary>
		public static int? Compare(object a, object b)
		{
			bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
			if (na || nb)
				return na && nb ? 0 : (int?)null;
			if (a is string || b is string)
				return string.CompareOrdinal(a.ToString().Trim(), b.ToString().Trim());
			if (a is DateTime || b is DateTime)
				return Convert.ToDateTime(a).CompareTo(Convert.ToDateTime(b));
			return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
		}

		/// <summary>Typovaná tabulka z řádků: sloupce stejného názvu.</summary>
		public static TTable Fill<TTable>(IEnumerable<DataRow> rows) where TTable : DataTable, new()
		{
			TTable table = new TTable();
			foreach (DataRow source in rows)
			{
				DataRow row = table.NewRow();
				foreach (DataColumn c in table.Columns)
					if (source.Table.Columns.Contains(c.ColumnName))
						row[c] = GSpiDatabase.ToDb(source[c.ColumnName], c.DataType);
				table.Rows.Add(row);
			}
			return table;
		}

		/// <summary>DTO z řádků: položky stejného názvu jako sloupce.</summary>
		public static List<T> ToDtos<T>(IEnumerable<DataRow> rows) where T : new()
		{
			List<DataRow> list = rows.ToList();
			return list.Count == 0 ? new List<T>() : list.CopyToDataTable().ToDtoList<T>();
		}
	}
}
