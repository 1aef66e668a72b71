/*
 * System log access over Sys_LogInfo, with paged reading on top of the base class.
 */
using System.Data;

namespace MelmeRix.SQLServerDAL.Sys
{
	/// <summary>
	/// 数据访问类LogInfo: 系统日志
	/// </summary>
	public class LogInfo : TableBase<MelmeRix.Model.Sys.LogInfo>
	{
		public LogInfo() : base("Sys_LogInfo", "LogID", "UserID,LogTime,LogContent")
		{}

		/// <summary>
		/// 分页获得日志, newest first
		/// </summary>
		public DataSet GetList(int PageSize, int PageIndex, string strWhere)
		{
			// LogID breaks ties between entries with the same time; PageIndex 3 with PageSize 20
			// skips 40 rows.
			return DbHelperSQL.GetPage(Table, "LogTime desc,LogID desc", PageSize, PageIndex, strWhere);
		}
	}
}
