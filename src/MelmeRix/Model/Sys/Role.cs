using System;

namespace MelmeRix.Model.Sys
{
	/// <summary>
	/// 角色 (row of Sys_Role)
	/// </summary>
	[Serializable]
	public class Role
	{
		public int RoleID { get; set; }
		public string RoleName { get; set; }
		public int RoleParentID { get; set; }
		public int SystemID { get; set; }
	}
}
