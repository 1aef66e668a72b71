/*
 * Reads the WorkStatus_B dictionary directly, binding the ID string as @p0 for one exact match.
 */
using System.Data;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类WorkStatus: 工作状态字典 (WorkStatus_B)
	/// </summary>
	public class WorkStatus
	{
		public DataSet GetList(string WorkStatusID)
		{
			return DbHelperSQL.Query("select * from WorkStatus_B where WorkStatusID=@p0", WorkStatusID);
		}
	}
}
