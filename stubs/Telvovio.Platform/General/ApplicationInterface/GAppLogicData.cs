// Stand-in for the platform Telvovio.General.ApplicationInterface: read requests and data of the data readers, server database info.
using System;
using System.Collections.Generic;

namespace Telvovio.General.ApplicationInterface
{
	/// <summary>Požadavek na čtení dat.</summary>
	public interface IGAppLogicDataRequest { }

	/// <summary>Načtená data.</summary>
	public interface IGAppLogicData { }

	/// <summary>Požadavek s filtry.</summary>
	public class GAppLogicDataRequest<TF> : IGAppLogicDataRequest
	{
		public TF[] Filters { get; set; }
	}

	/// <summary>Data přečtená na požadavek.</summary>
	public class GAppLogicData<T> : IGAppLogicData
	{
		public GAppLogicData(IGAppLogicDataRequest request, IList<T> data) { Request = request; Data = data; }

		public IGAppLogicDataRequest Request { get; }
		public IList<T> Data { get; }
	}

	/// <summary>Databáze aplikačního serveru: parametry (null = nenastaven) a verze.</summary>
	public interface IGDatabaseInfo
	{
		string GetDatabaseParameter(string name);
		Version DbVersion { get; }
	}

	/// <summary>Přihlášení uživatele (aplikační server): true, zná-li databáze uživatele; vyplní jeho funkci a útvary do session.</summary>
	public interface IGSignIn
	{
		bool SignIn(string login, Telvovio.General.ApplicationClient.GSessionInfo session);
	}
}
