/*
 * Holds one login account; RoleID picks its role and menu, and EmpID links it to an Employee row.
 */
using System;

namespace MelmeRix.Model.Sys
{
	/// <summary>
	/// 用户 (row of Sys_User)
	/// </summary>
	[Serializable]
	public class User
	{
		public int UserID { get; set; }
		public string LoginName { get; set; }
		public string UserPsd { get; set; }
		public string UserName { get; set; }
		public int RoleID { get; set; }
		public int EmpID { get; set; }
	}
}
