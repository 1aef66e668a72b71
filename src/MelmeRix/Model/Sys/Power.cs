using System;

namespace MelmeRix.Model.Sys
{
	/// <summary>
	/// 角色权限代码 (row of Sys_Power; PowerCode is "公司ID|部门ID,部门ID...")
	/// </summary>
	[Serializable]
	public class Power
	{
		public int PowerID { get; set; }
		public int RoleID { get; set; }
		public string PowerCode { get; set; }
	}
}
