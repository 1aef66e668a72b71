/*
 * Reads and changes schedules through Midefen.DAL.Schedule, one new DAL object per call. Each
 * write reports true only when the DAL returns exactly 1, so 0 or any larger count gives false.
 */
using System.Collections;
namespace Midefen.BLL
{
	public class Schedule
	{
		public Schedule()
		{			
		}
		public System.Collections.ArrayList GetSchedule(int ScheduleId)
		{
			Midefen.DAL.Schedule scheduleDal = new Midefen.DAL.Schedule();
			System.Collections.ArrayList scheduleList = new System.Collections.ArrayList();
			scheduleList = scheduleDal.Select(ScheduleId);
			return scheduleList;
		}
		public bool AddSchedule(Midefen.DataModel.ScheduleModel scheModel)
		{
			Midefen.DAL.Schedule scheDal = new Midefen.DAL.Schedule();
			if(scheDal.Create(scheModel)==1)
				return true;
			else
				return false;
		}
		public bool UpdateSchedule(Midefen.DataModel.ScheduleModel scheModel)
		{
			Midefen.DAL.Schedule scheDal = new Midefen.DAL.Schedule();
			if(scheDal.Update(scheModel)==1)
				return true;
			else
				return false;
		}
		public bool RemoveSchedule(int ScheduleId)
		{
			Midefen.DAL.Schedule scheDal = new Midefen.DAL.Schedule();
			if(scheDal.Delete(ScheduleId)==1)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Passes the id and availability flag to the two-argument Update overload, separate from
		/// the model-based one that UpdateSchedule uses.
		/// </summary>
		public bool OperateSchedule(int ScheduleId,bool bAvailab)
		{
			Midefen.DAL.Schedule scheDal = new Midefen.DAL.Schedule();
			if(scheDal.Update(ScheduleId,bAvailab)==1)
				return true;
			else
				return false;
		}
		
	}
}
