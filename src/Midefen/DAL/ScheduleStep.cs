/*
 * Inserts ScheduleStep rows and reads a schedule's steps back as ScheduleStepModel objects.
 */
using System;
using System.Collections;
using System.Data;
using Midefen.DataModel;

namespace Midefen.DAL
{
	/// <summary>
	/// 调度计划的步骤
	/// </summary>
	public class ScheduleStep
	{
		public int Create(ScheduleStepModel model)
		{
			return DbHelper.Execute("insert into ScheduleStep(ScheduleId,StepNo,ObjectId,SetValue,Delay) values(@p0,@p1,@p2,@p3,@p4)",
				model.ScheduleId, model.StepNo, model.ObjectId, model.SetValue, model.Delay);
		}

		/// <summary>计划的步骤, in step order</summary>
		public ArrayList Select(int ScheduleId)
		{
			ArrayList list = new ArrayList();
			// The list is sorted by StepNo, not StepId, so it follows the step numbers given at
			// Create. A DBNull in any numeric column makes Convert.ToInt32 throw.
			foreach (DataRowView row in DbHelper.List("select * from ScheduleStep where ScheduleId=@p0 order by StepNo", ScheduleId))
			{
				ScheduleStepModel model = new ScheduleStepModel();
				model.StepId = Convert.ToInt32(row["StepId"]);
				model.ScheduleId = Convert.ToInt32(row["ScheduleId"]);
				model.StepNo = Convert.ToInt32(row["StepNo"]);
				model.ObjectId = Convert.ToInt32(row["ObjectId"]);
				model.SetValue = row["SetValue"].ToString();
				model.Delay = Convert.ToInt32(row["Delay"]);
				list.Add(model);
			}
			return list;
		}
	}
}
