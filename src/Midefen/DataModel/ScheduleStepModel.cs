namespace Midefen.DataModel
{
	/// <summary>
	/// 调度计划的一步: set an object to a value after a delay (row of ScheduleStep)
	/// </summary>
	public class ScheduleStepModel
	{
		public int StepId { get; set; }
		public int ScheduleId { get; set; }
		public int StepNo { get; set; }
		public int ObjectId { get; set; }
		public string SetValue { get; set; }
		public int Delay { get; set; }
	}
}
