// Stand-in for the platform Telvovio.General: DTO contracts, DTO attributes, results and DataTable -> DTO conversion.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Telvovio.General
{
	/// <summary>Objekt pro přenos dat (DTO).</summary>
	public interface IGDto { }

	/// <summary>Objekt platformy.</summary>
	public interface IGObject { }

	/// <summary>Heslo (tajný údaj), pokud je uloženo.</summary>
	public interface IPasswordSecret
	{
		bool Exists { get; }
		string Secret { get; }
	}

	/// <summary>Klíčová položka DTO.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class GKeyAttribute : Attribute { }

	/// <summary>Povinná položka DTO; textId = text hlášení, když chybí (0 = obecný).</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class GRequiredAttribute : Attribute
	{
		public GRequiredAttribute(int textId) { TextId = textId; }
		public int TextId { get; }
	}

	/// <summary>Položka DTO, podle které se filtruje.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class GFilterAttribute : Attribute { }

	/// <summary>Ikona (cesta) a její popisek.</summary>
	public class GIconDefinition
	{
		public string ikona;
		public string tooltip;
	}

	/// <summary>Interval od - do.</summary>
	public class GIntervalDto<T> : IGDto
	{
		public GIntervalDto(T start, T end) { Start = start; End = end; }
		public T Start { get; set; }
		public T End { get; set; }
	}

	/// <summary>Výsledek operace (several names for one value, as the callers spell them).</summary>
	public enum TypVysledkuOperace
	{
		TypVysledkuOperaceNull = 0,
		Success = 1, TypVysledkuOperaceOk = Success,
		Info = 2,
		Warning = 3, TypVysledkuOperaceVarovani = Warning,
		SuccessWithWarnings = 4,
		Error = 5, TypVysledkuOperaceChyba = Error
	}

	/// <summary>Výsledek operace s entitou Ixs.</summary>
	public class GResultInfo : IGDto
	{
		public GString Ixs { get; set; }
		public string Info { get; set; }
		public string ErrorText { get; set; }
		public TypVysledkuOperace Vysledek { get; set; }
	}

	/// <summary>Výsledek operace na serveru.</summary>
	public class GResultDto : IGDto
	{
		public TypVysledkuOperace Vysledek { get; set; }
		public string Info { get; set; }
	}

	/// <summary>Výsledek hromadné operace: položka a její hlášení (prázdné = v pořádku).</summary>
	public interface IGGroupResult
	{
		List<GGroupResultItem> Items { get; }
	}

	public class GGroupResult : IGGroupResult
	{
		public List<GGroupResultItem> Items { get; } = new List<GGroupResultItem>();
		public void Add(GGroupResultItem item) { Items.Add(item); }
		public void Add(GString key, string message) { Items.Add(new GGroupResultItem(key, message)); }
	}

	public class GGroupResultItem
	{
		public GGroupResultItem(GString key, string message) { Key = key; Message = message; }
		public GString Key { get; }
		public string Message { get; }
	}

	/// <summary>Požadavek na seznam: filtry.</summary>
	public class GServiceListRequest<T> : IGDto where T : struct
	{
		public GServiceListRequest(params GFilter<T>[] filters) { Filters = filters ?? new GFilter<T>[0]; }
		public GFilter<T>[] Filters { get; set; }
		public static explicit operator GServiceListRequest<T>(GFilter<T>[] filters) { return new GServiceListRequest<T>(filters); }
	}

	/// <summary>Odpověď se seznamem.</summary>
	public class GServiceListResponse<T> : IGDto
	{
		public List<T> Data { get; set; } = new List<T>();
	}

	public static class GDtoConverter
	{
		/// <summary>One DTO per row; each public field or property takes the value of the column of the same name.</summary>
		public static List<T> ToDtoList<T>(this DataTable table) where T : new()
		{
			List<T> list = new List<T>();
			MemberInfo[] members = typeof(T).GetFields().Cast<MemberInfo>().Concat(typeof(T).GetProperties().Where(p => p.CanWrite))
				.Where(m => table.Columns.Contains(m.Name)).ToArray();
			foreach (DataRow row in table.Rows)
			{
				T dto = new T();
				foreach (MemberInfo m in members)
				{
					FieldInfo f = m as FieldInfo;
					Type type = f != null ? f.FieldType : ((PropertyInfo)m).PropertyType;
					object value = Convert(row[m.Name], type);
					if (f != null)
						f.SetValue(dto, value);
					else
						((PropertyInfo)m).SetValue(dto, value);
				}
				list.Add(dto);
			}
			return list;
		}

		static object Convert(object value, Type type)
		{
			if (typeof(GDbType).IsAssignableFrom(type))
			{
				GDbType g = (GDbType)Activator.CreateInstance(type);
				g.SetFrom(value);
				return g;
			}
			if (value is DBNull)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			Type t = Nullable.GetUnderlyingType(type) ?? type;
			if (t.IsInstanceOfType(value))
				return value;
			return t.IsEnum ? Enum.ToObject(t, value) : System.Convert.ChangeType(value, t);
		}
	}
}
