/*
 * Plain serializable holder for one Family_B row: a family member of the employee given by EmpID.
 */
using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 家庭成员 (row of Family_B)
	/// </summary>
	[Serializable]
	public class Fam_Member
	{
		public int MemberID { get; set; }
		public int EmpID { get; set; }
		public string MemberName { get; set; }
		public string Relation { get; set; }
		public string WorkUnit { get; set; }
	}
}
