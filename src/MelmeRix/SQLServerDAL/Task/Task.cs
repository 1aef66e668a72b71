/*
 * Reads and writes the Task table through TableBase, and lists one user's tasks: all of them, or
 * those of one day.
 */
using System.Data;

namespace MelmeRix.SQLServerDAL.Task
{
	/// <summary>
	/// 数据访问类Task: 任务
	/// </summary>
	public class Task : TableBase<MelmeRix.Model.Task.Task>
	{
		public Task() : base("Task", "TaskID", "UserID,TaskDate,TaskTitle,TaskContent")
		{}

		public DataSet GetList(int UserID)
		{
			return ListBy("UserID", UserID);
		}

		/// <summary>
		/// 用户某一天的任务
		/// </summary>
		public DataSet GetList(int UserID, string TaskDate)
		{
			// date() on both sides drops the time part, so a task at any time on that day matches.
			return DbHelperSQL.Query("select * from Task where UserID=@p0 and date(TaskDate)=date(@p1) order by TaskDate", UserID, TaskDate);
		}
	}
}
