// Stand-in for the application server: its in-memory database (System.Data tables) that every server object works on.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Telvovio.General;

namespace Telvovio.Spi.Server
{
	/// <summary>
	/// Databáze aplikačního serveru v paměti. Tabulky deklarují statická pole string[] s názvem Schema* tříd serveru,
	/// řádek "tabulka: sloupec:typ sloupec:typ ..."; tabulka deklarovaná vícekrát má sloupce všech deklarací.
	/// Typy: s string, i2 short, i4 int, i8 long, d decimal, dt DateTime, b bool.
	/// </summary>
	public class GSpiDatabase
	{
		static readonly Dictionary<string, Type> s_oTypes = new Dictionary<string, Type>
		{
			{ "s", typeof(string) }, { "i2", typeof(short) }, { "i4", typeof(int) }, { "i8", typeof(long) },
			{ "d", typeof(decimal) }, { "dt", typeof(DateTime) }, { "b", typeof(bool) }
		};

		/// <summary>Jádro: spisovny, útvary a funkce (s IČO), uživatelé, parametry databáze, dokumenty a spisy, balíky a jejich obsah, historie.</summary>
		static readonly string[] SchemaCore =
		{
			"parametry: nazev:s hodnota:s",
			"uzivatel: login:s ixs_fun:s",
			"ginsesu: ixs_su:s nazev:s zkratka:s ico:s ixs_su_nad:s ixs_isu:s",
			"ginsfun: ixs_fun:s ixs_su:s nazev:s jmeno:s aktivita:i2",
			"spisspi: ixs_spi:s nazev:s zkratka:s typ_spi:i2 ixs_isu:s aktivita:i2",
			"spisfun: ixs_spi:s ixs_fun:s",
			"wflspid: ixp:s priz_spis:i2 ixp_spis:s vec:s ixs_su:s ixs_fun:s ixs_spi:s ixs_zup:s ixs_ulm:s stav_sul:i2 priz_vyp:i2 priz_neevid:i2 spis_pl:s spis_znak:s skar_znak:s skar_lhuta:i2 dat_zmena:dt id_ext_arch:s",
			"spizup: ixs_zup:s ixs_zup_nad:s ixs_spi_akt:s ixs_fun_akt:s ixs_ulm:s nazev:s popis:s stav_sul:i2 priz_vyp:i2 priz_skn:i2 kod_tyz:i2 spis_pl:s spis_znak:s skar_znak:s skar_lhuta:i2 rok_skartace:i2 dat_vzniku:dt dat_zmena:dt",
			"spivzup: ixs_zup:s ixp:s poradi:i4 priz_neevid:i2",
			"spihist: ixs_zup:s ixp:s typ:i2 text:s ixs_fun:s dat_zmena:dt",
		};

		/// <summary>Databáze, se kterou pracují objekty serveru.</summary>
		public static GSpiDatabase Current { get; private set; } = new GSpiDatabase();

		/// <summary>Nová prázdná databáze.</summary>
		public static GSpiDatabase Reset() { return Current = new GSpiDatabase(); }

		int m_iLastId;

		public GSpiDatabase()
		{
			IEnumerable<string> schema = typeof(GSpiDatabase).Assembly.GetTypes()
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				.Where(f => f.Name.StartsWith("Schema") && f.FieldType == typeof(string[]))
				.SelectMany(f => (string[])f.GetValue(null));
			foreach (string line in schema)
			{
				string[] parts = line.Split(':', 2);
				DataTable table = Data.Tables[parts[0]] ?? Data.Tables.Add(parts[0]);
				foreach (string column in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] c = column.Split(':');
					if (!table.Columns.Contains(c[0]))
						table.Columns.Add(c[0], s_oTypes[c[1]]);
				}
			}
		}

		public DataSet Data { get; } = new DataSet("spi");

		/// <summary>Tabulka podle názvu.</summary>
		public DataTable this[string table]
		{
			get { return Data.Tables[table] ?? throw new InvalidOperationException("Tabulka " + table + " neexistuje."); }
		}

		/// <summary>Vloží řádek: dvojice název sloupce, hodnota (G typ, hodnota CLR nebo null).</summary>
		public DataRow Insert(string table, params object[] columnValues)
		{
			DataRow row = this[table].NewRow();
			Set(row, columnValues);
			this[table].Rows.Add(row);
			return row;
		}

		/// <summary>Nastaví sloupce řádku: dvojice název sloupce, hodnota.</summary>
		public static void Set(DataRow row, params object[] columnValues)
		{
			for (int i = 0; i < columnValues.Length; i += 2)
			{
				DataColumn column = row.Table.Columns[(string)columnValues[i]] ?? throw new InvalidOperationException("Sloupec " + columnValues[i] + " v tabulce " + row.Table.TableName + " neexistuje.");
				row[column] = ToDb(columnValues[i + 1], column.DataType);
			}
		}

		/// <summary>Hodnota pro sloupec daného typu (G null a null dávají DBNull).</summary>
		public static object ToDb(object value, Type type)
		{
			GDbType g = value as GDbType;
			if (g != null)
				value = g.DbValue;
			if (value == null || value is DBNull)
				return DBNull.Value;
			if (value is string && type == typeof(string))
				return ((string)value).TrimEnd();
			return value.GetType() == type ? value : Convert.ChangeType(value, type);
		}

		/// <summary>Nový identifikátor: předpona doplněná pořadovým číslem na 12 znaků.</summary>
		public string NewId(string prefix)
		{
			return prefix + (++m_iLastId).ToString().PadLeft(12 - prefix.Length, '0');
		}

		/// <summary>Parametr databáze, null když není.</summary>
		public string GetParameter(string name)
		{
			DataRow row = this["parametry"].Rows.Cast<DataRow>().FirstOrDefault(r => (string)r["nazev"] == name);
			return row == null || row["hodnota"] is DBNull ? null : (string)row["hodnota"];
		}

		/// <summary>Nastaví parametr databáze.</summary>
		public void SetParameter(string name, object value)
		{
			DataRow row = this["parametry"].Rows.Cast<DataRow>().FirstOrDefault(r => (string)r["nazev"] == name);
			if (row == null)
				Insert("parametry", "nazev", name, "hodnota", value?.ToString());
			else
				row["hodnota"] = value == null ? (object)DBNull.Value : value.ToString();
		}
	}
}
