/*
 * Work history access over Job_B. DepID is not read from the model: Add and Update take it as a
 * separate argument bound to @p0, and the list shows the department's name.
 */
using System.Data;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类JobLog: 工作经历 (Job_B); the department is given beside the model
	/// </summary>
	public class JobLog : TableBase<MelmeRix.Model.MR.JobLog>
	{
		public JobLog() : base("Job_B", "JobLogID", "EmpID,PositionID,WorkStatusID,BeginDate,EndDate")
		{}

		public int Add(MelmeRix.Model.MR.JobLog model, int DepID)
		{
			// The other @Names come from the model; returns the new JobLogID through
			// last_insert_rowid.
			return DbHelperSQL.Insert("insert into Job_B(EmpID,DepID,PositionID,WorkStatusID,BeginDate,EndDate) values(@EmpID,@p0,@PositionID,@WorkStatusID,@BeginDate,@EndDate)", model, DepID);
		}

		public int Update(MelmeRix.Model.MR.JobLog model, int DepID)
		{
			// Returns the rows changed, 0 when no row has the model's JobLogID.
			return DbHelperSQL.Save("update Job_B set EmpID=@EmpID,DepID=@p0,PositionID=@PositionID,WorkStatusID=@WorkStatusID,BeginDate=@BeginDate,EndDate=@EndDate where JobLogID=@JobLogID", model, DepID);
		}

		/// <summary>
		/// 某雇员在某工作状态下的工作经历, with the department's name
		/// </summary>
		public DataSet GetList(string EmpID, string WorkStatusID)
		{
			// The left join keeps entries whose department is gone; oldest BeginDate first.
			return DbHelperSQL.Query("select j.*,d.DepName from Job_B j left join Department d on d.DepID=j.DepID where j.EmpID=@p0 and j.WorkStatusID=@p1 order by j.BeginDate", EmpID, WorkStatusID);
		}
	}
}
