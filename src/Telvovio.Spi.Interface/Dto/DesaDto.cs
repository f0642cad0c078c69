using System.Collections.Generic;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Uživatelé digitální spisovny DESA s jejich rolemi a spisovnami.</summary>
	public class GDesaUsersDto : IGDto
	{
		public List<GDesaUsersRoleDto> Roles { get; set; } = new List<GDesaUsersRoleDto>();
		public List<GDesaUsersLocationDto> Locations { get; set; } = new List<GDesaUsersLocationDto>();
	}

	/// <summary>Uživatel DESA v seznamu.</summary>
	public class GDesaUsersSeznamDto : IGDto
	{
		public GString login { get; set; } = GString.Null;
	}

	/// <summary>Role uživatele DESA.</summary>
	public class GDesaUsersRoleDto : IGDto
	{
		public GString login { get; set; } = GString.Null;
		public GString role { get; set; } = GString.Null;
	}

	/// <summary>Lokace (spisovna) uživatele DESA.</summary>
	public class GDesaUsersLocationDto : IGDto
	{
		public GString login { get; set; } = GString.Null;
		public GString location { get; set; } = GString.Null;
	}

	/// <summary>Položka číselníku rolí uživatele DESA.</summary>
	public class RoleUserDto
	{
		public string role { get; set; }
		public string roleAcr { get; set; }
		public string roleNazev { get; set; }
	}
}
