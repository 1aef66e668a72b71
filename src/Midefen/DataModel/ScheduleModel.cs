namespace Midefen.DataModel
{
	/// <summary>
	/// 调度计划 (row of Schedule)
	/// </summary>
	public class ScheduleModel
	{
		public int ScheduleId { get; set; }
		public string ScheduleName { get; set; }
		public string BeginTime { get; set; }
		public int Period { get; set; }
		public bool bAvailab { get; set; }
	}
}
