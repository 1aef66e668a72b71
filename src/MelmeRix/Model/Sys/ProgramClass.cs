using System;

namespace MelmeRix.Model.Sys
{
	/// <summary>
	/// 程序类型 (row of Sys_ProgramClass, a role's menu column)
	/// </summary>
	[Serializable]
	public class ProgramClass
	{
		public int ProgramClassID { get; set; }
		public string ProgramClassName { get; set; }
		public int RoleID { get; set; }
		public int ClassSort { get; set; }
	}
}
