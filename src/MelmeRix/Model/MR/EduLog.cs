/*
 * Plain serializable holder for one EduLog_B row; its EduCatID matches the key of Educat_B and its
 * EmpID the employee.
 */
using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 学历记录 (row of EduLog_B)
	/// </summary>
	[Serializable]
	public class EduLog
	{
		public int EduLogID { get; set; }
		public int EmpID { get; set; }
		public int EduCatID { get; set; }
		public string School { get; set; }
		public string Major { get; set; }
		public DateTime BeginDate { get; set; }
		public DateTime EndDate { get; set; }
	}
}
