/*
 * Holds one dated task entry with a title and content, owned by a user through UserID.
 */
using System;

namespace MelmeRix.Model.Task
{
	/// <summary>
	/// 任务 (row of Task)
	/// </summary>
	[Serializable]
	public class Task
	{
		public int TaskID { get; set; }
		public int UserID { get; set; }
		public DateTime TaskDate { get; set; }
		public string TaskTitle { get; set; }
		public string TaskContent { get; set; }
	}
}
