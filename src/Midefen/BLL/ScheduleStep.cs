/*
 * Adds and lists the steps of a schedule through Midefen.DAL.ScheduleStep; AddStep is true only
 * when Create returns exactly 1, and GetStep returns the DAL's list for the schedule id.
 */
using System.Data;
using System.Collections ;
namespace Midefen.BLL
{
	public class ScheduleStep
	{
		public ScheduleStep()
		{
		}
		public bool AddStep(Midefen.DataModel.ScheduleStepModel scheStepModel)
		{
			Midefen.DAL.ScheduleStep scheStepDal = new Midefen.DAL.ScheduleStep();
			if (scheStepDal.Create(scheStepModel)==1)
				return true;
			else
				return false;
		}
		public System.Collections.ArrayList GetStep(int ScheduleId)
		{
			Midefen.DAL.ScheduleStep scheStepDal = new Midefen.DAL.ScheduleStep();
			System.Collections.ArrayList scheStepList = new System.Collections.ArrayList();
			scheStepList = scheStepDal.Select(ScheduleId);
			return scheStepList;
		}
	}
}
