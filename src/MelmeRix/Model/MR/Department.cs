/*
 * Plain serializable holder for one Department row, with no logic; it is tied to a Branch through
 * BranchID.
 */
using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 部门 (row of Department)
	/// </summary>
	[Serializable]
	public class Department
	{
		public int DepID { get; set; }
		public int BranchID { get; set; }
		public string DepName { get; set; }
		public string DepTel { get; set; }
		public string DepFax { get; set; }
		public int DepOrder { get; set; }
	}
}
