// Stand-in for the platform Telvovio.General.ApplicationClient: base of the client classes and of the generated data readers.
using System;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using Telvovio.General.ApplicationInterface;

namespace Telvovio.General.ApplicationClient
{
	/// <summary>Základ klientských tříd: uživatelský proces, ze kterého berou objekty aplikačního serveru.</summary>
	public abstract class GAppLogicClient : IGObject
	{
		protected GAppLogicClient(GUserProcess userProcess)
		{
			if (userProcess == null)
				throw new GArgumentNullException(10000002, nameof(userProcess));
			UserProcess = userProcess;
		}

		public GUserProcess UserProcess { get; }
		public GConfiguration Configuration { get { return UserProcess.Configuration; } }
		public GSessionInfo SessionInfo { get { return UserProcess.SessionInfo; } }

		/// <summary>Copy of the value (null stays null).</summary>
		public static T Clone<T>(T value) where T : GDbType { return value == null ? null : (T)value.Clone(); }

		/// <summary>The filter, or an empty one instead of null.</summary>
		public static TF CheckNullFilter<TF>(TF filter) where TF : class, new() { return filter ?? new TF(); }
	}

	/// <summary>Čtečka dat (generovaná): filtry, načtení z aplikačního serveru a data jednoho platného záznamu.</summary>
	public abstract class GDataReader : GAppLogicClient
	{
		static readonly IGLogger Log = GLogManager.CurrentClassLogger();
		readonly Stopwatch m_oReadTime = new Stopwatch();
		protected bool m_bDataValid;

		protected GDataReader(GUserProcess userProcess) : base(userProcess) { }

		/// <summary>The reader holds the data of one record.</summary>
		public bool DataValid { get { return m_bDataValid; } }

		public abstract object GetDto();
		public abstract IGAppLogicDataRequest CreateRequest();
		public abstract IGAppLogicData ReadData(IGAppLogicDataRequest request);
		public abstract void SetValidDataFromKeys(string[] keys);
		public abstract object Verify(object o);
		protected abstract DataTable ReadDbData();
		protected abstract void InternalClear();
		protected abstract void InternalSetData(DataRow row);

		/// <summary>Takes the fields of the DTO that the data of the reader have.</summary>
		protected virtual void InternalSetData(IGDto dto)
		{
			object data = GetDto();
			foreach (FieldInfo f in data.GetType().GetFields())
			{
				FieldInfo s = dto.GetType().GetField(f.Name);
				if (s != null && f.FieldType.IsAssignableFrom(s.FieldType))
					f.SetValue(data, s.GetValue(dto));
			}
		}

		public void Clear()
		{
			InternalClear();
			m_bDataValid = false;
		}

		/// <summary>Data of the only row of the table; otherwise none.</summary>
		protected bool SetValidData(DataTable table)
		{
			if (table != null && table.Rows.Count == 1)
			{
				InternalSetData(table.Rows[0]);
				m_bDataValid = true;
			}
			else
				Clear();
			return m_bDataValid;
		}

		protected virtual void OnDbReadStart() { m_oReadTime.Restart(); }

		protected virtual void OnDbReadEnd() { Log.Debug("{0}: čtení dat {1} ms", GetType().Name, m_oReadTime.ElapsedMilliseconds); }

		/// <summary>Column of the data (on the class: name, text of the title, width; on a property: the column of that name).</summary>
		[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
		public class FieldAttribute : Attribute
		{
			public FieldAttribute() { }
			public FieldAttribute(string name) { Name = name; }
			public FieldAttribute(string name, int textId, int width) : this(name) { TextId = textId; Width = width; }

			public string Name { get; }
			public int TextId { get; }
			public int Width { get; }
			public bool IsKey { get; set; }
		}

		/// <summary>Filter of the reader (on the class: name, default value; on a property: its column).</summary>
		[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
		public class FilterAttribute : Attribute
		{
			public FilterAttribute() { }
			public FilterAttribute(string name) { Name = name; }

			public string Name { get; }
			public string FilterColumn { get; set; }
			public object DefaultValue { get; set; }
			public Type FilterType { get; set; }
			public bool IsValueFilter { get; set; }
		}

		/// <summary>Source of the data: interface of the server, its table and its filter enum.</summary>
		[AttributeUsage(AttributeTargets.Class)]
		public class DataSourceAttribute : Attribute
		{
			public DataSourceAttribute(Type source, Type table, Type filter) { Source = source; Table = table; Filter = filter; }

			public Type Source { get; }
			public Type Table { get; }
			public Type Filter { get; }
		}
	}
}

namespace Telvovio.General.GeneratedBy
{
	/// <summary>Třída vygenerovaná generátorem GALClientGenerator 4.82.</summary>
	public interface GALClientGenerator482 { }
}
