/*
 * Plain serializable holder for one Rewa_Pani_B row, tied to an employee through EmpID; it has
 * properties only.
 */
using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 奖惩记录 (row of Rewa_Pani_B)
	/// </summary>
	[Serializable]
	public class Rewa_Pani
	{
		public int Rewa_PaniID { get; set; }
		public int EmpID { get; set; }
		public string RewaName { get; set; }
		public DateTime RewaDate { get; set; }
		public string RewaRemark { get; set; }
	}
}
