// Stand-in for the platform Telvovio.General: exceptions with an error code and a text from the registered resources.
using System;

namespace Telvovio.General
{
	/// <summary>Chyba s kódem; text je zdrojový text textId (GResources) formátovaný argumenty.</summary>
	public class GException : Exception
	{
		public GException(int code, int textId, params object[] args) : this(code, textId, null, args) { }
		public GException(int code, int textId, Exception inner, params object[] args) : base(GResources.GetResourceText(textId, args), inner)
		{
			Code = code;
			TextId = textId;
		}
		public GException(int code, int textId, object arg, Exception inner) : this(code, textId, inner, arg) { }
		protected internal GException(int code, string message, Exception inner = null) : base(message, inner) { Code = code; }

		public int Code { get; }
		public int TextId { get; }

		/// <summary>Text for the user.</summary>
		public string ShortMessage { get { return Message; } }

		/// <summary>Text with the error code and the texts of the inner exceptions.</summary>
		public string LongMessage
		{
			get
			{
				string s = Message + " [" + Code + "]";
				for (Exception e = InnerException; e != null; e = e.InnerException)
					s += Environment.NewLine + e.GetType().Name + ": " + e.Message;
				return s;
			}
		}
	}

	/// <summary>Chyba, po které může uživatel pokračovat (hlášení pro uživatele).</summary>
	public class GNonFatalException : GException
	{
		public GNonFatalException(string message) : base(0, message) { }
		public GNonFatalException(int code, int textId, params object[] args) : base(code, textId, args) { }
	}

	/// <summary>Chybný argument.</summary>
	public class GArgumentException : GException
	{
		public GArgumentException(int code, string message = null) : base(code, "Chybná hodnota argumentu" + (message == null ? "." : ": " + message)) { }
	}

	/// <summary>Chybějící (null) argument.</summary>
	public class GArgumentNullException : GException
	{
		public GArgumentNullException(int code, string paramName = null) : base(code, "Chybí hodnota argumentu" + (paramName == null ? "." : " " + paramName + ".")) { }
	}
}
