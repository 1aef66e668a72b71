using System;

namespace MelmeRix.Model.Sys
{
	/// <summary>
	/// 系统日志 (row of Sys_LogInfo)
	/// </summary>
	[Serializable]
	public class LogInfo
	{
		public int LogID { get; set; }
		public int UserID { get; set; }
		public DateTime LogTime { get; set; }
		public string LogContent { get; set; }
	}
}
