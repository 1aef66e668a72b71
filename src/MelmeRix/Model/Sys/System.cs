using System;

namespace MelmeRix.Model.Sys
{
	/// <summary>
	/// 系统 (row of Sys_System)
	/// </summary>
	[Serializable]
	public class System
	{
		public int SystemID { get; set; }
		public string SystemName { get; set; }
		public string SystemPath { get; set; }
	}
}
