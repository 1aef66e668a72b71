/*
 * Reads and writes Schedule rows as ScheduleModel objects, passing values to DbHelper in the order
 * of @p0, @p1 and so on. Deleting a schedule also removes its ScheduleStep rows.
 */
using System;
using System.Collections;
using System.Data;
using Midefen.DataModel;

namespace Midefen.DAL
{
	/// <summary>
	/// 调度计划
	/// </summary>
	public class Schedule
	{
		public ArrayList Select(int ScheduleId)
		{
			ArrayList list = new ArrayList();
			foreach (DataRowView row in DbHelper.List("select * from Schedule where ScheduleId=@p0", ScheduleId))
			{
				ScheduleModel model = new ScheduleModel();
				// Convert.ToInt32 and Convert.ToBoolean throw on a DBNull column, so a null
				// ScheduleId, Period or bAvailab makes the whole read fail.
				model.ScheduleId = Convert.ToInt32(row["ScheduleId"]);
				model.ScheduleName = row["ScheduleName"].ToString();
				model.BeginTime = row["BeginTime"].ToString();
				model.Period = Convert.ToInt32(row["Period"]);
				model.bAvailab = Convert.ToBoolean(row["bAvailab"]);
				list.Add(model);
			}
			return list;
		}

		public int Create(ScheduleModel model)
		{
			return DbHelper.Execute("insert into Schedule(ScheduleName,BeginTime,Period,bAvailab) values(@p0,@p1,@p2,@p3)", model.ScheduleName, model.BeginTime, model.Period, model.bAvailab);
		}

		public int Update(ScheduleModel model)
		{
			// ScheduleId is passed first because the SQL uses it as @p0 in the where clause; the
			// other fields follow as @p1 to @p4.
			return DbHelper.Execute("update Schedule set ScheduleName=@p1,BeginTime=@p2,Period=@p3,bAvailab=@p4 where ScheduleId=@p0",
				model.ScheduleId, model.ScheduleName, model.BeginTime, model.Period, model.bAvailab);
		}

		/// <summary>删除计划 with its steps; returns the schedule rows deleted</summary>
		public int Delete(int ScheduleId)
		{
			// The steps are deleted first, as a separate call. If the second delete fails, the
			// schedule row stays but its steps are gone.
			DbHelper.Execute("delete from ScheduleStep where ScheduleId=@p0", ScheduleId);
			return DbHelper.Execute("delete from Schedule where ScheduleId=@p0", ScheduleId);
		}

		/// <summary>启用或停用</summary>
		public int Update(int ScheduleId, bool bAvailab)
		{
			return DbHelper.Execute("update Schedule set bAvailab=@p1 where ScheduleId=@p0", ScheduleId, bAvailab);
		}
	}
}
