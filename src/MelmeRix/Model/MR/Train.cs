/*
 * Plain serializable holder for one Train_B row: a course, its unit and its dates for the employee
 * given by EmpID.
 */
using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 培训记录 (row of Train_B)
	/// </summary>
	[Serializable]
	public class Train
	{
		public int TrainID { get; set; }
		public int EmpID { get; set; }
		public string TrainName { get; set; }
		public string TrainUnit { get; set; }
		public DateTime BeginDate { get; set; }
		public DateTime EndDate { get; set; }
	}
}
