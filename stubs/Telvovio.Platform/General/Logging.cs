// Stand-in for the platform Telvovio.General: logging to System.Diagnostics.Trace.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvovio.General
{
	/// <summary>Logger třídy.</summary>
	public interface IGLogger
	{
		void Debug(string message, params object[] args);
		/// <summary>Message about the DTO data (e.g. a request).</summary>
		void Debug(IGDto data, string message, params object[] args);
		void Error(Exception exception, string message, params object[] args);
	}

	public static class GLogManager
	{
		/// <summary>Logger named by the class that calls it.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IGLogger CurrentClassLogger()
		{
			Type t = new StackFrame(1, false).GetMethod()?.DeclaringType;
			return new GTraceLogger(t == null ? "?" : t.FullName);
		}

		class GTraceLogger : IGLogger
		{
			readonly string m_sName;

			public GTraceLogger(string name) { m_sName = name; }

			public void Debug(string message, params object[] args) { Write("DEBUG", Text(message, args)); }

			public void Debug(IGDto data, string message, params object[] args)
			{
				string values = data == null ? "null" : string.Join(", ", data.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0)
					.Select(p => p.Name + "=" + p.GetValue(data)));
				Write("DEBUG", Text(message, args) + " [" + values + "]");
			}

			public void Error(Exception exception, string message, params object[] args)
			{
				Write("ERROR", Text(message, args) + " " + exception);
			}

			void Write(string level, string text)
			{
				Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + level + " " + m_sName + ": " + text);
			}

			/// <summary>Message formatted with args; args the message has no place for are appended.</summary>
			static string Text(string message, object[] args)
			{
				if (args == null || args.Length == 0)
					return message;
				return message.Contains("{0") ? string.Format(CultureInfo.CurrentCulture, message, args) : message + string.Join(", ", args);
			}
		}
	}

	/// <summary>The logger calls in static form.</summary>
	public static class GLoggerExtensions
	{
		public static void Debug(IGLogger logger, string message, params object[] args) { logger.Debug(message, args); }
		public static void Error(IGLogger logger, Exception exception, string message, params object[] args) { logger.Error(exception, message, args); }
	}
}
