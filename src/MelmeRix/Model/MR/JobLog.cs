using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 工作经历 (row of Job_B; its DepID is given beside the model)
	/// </summary>
	[Serializable]
	public class JobLog
	{
		public int JobLogID { get; set; }
		public int EmpID { get; set; }
		public int PositionID { get; set; }
		public int WorkStatusID { get; set; }
		public DateTime BeginDate { get; set; }
		public DateTime EndDate { get; set; }
	}
}
