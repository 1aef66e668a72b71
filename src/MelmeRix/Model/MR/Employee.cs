/*
 * Plain serializable holder for one Employee row, with properties only and no logic. Several of
 * its int IDs share their names with the key properties of Branch, Department, Sex_B, Nation_B,
 * Party_B, Position_B and Technicalevel_B. Filling them with those keys lets a screen look up the
 * matching names from these dictionary rows.
 */
using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 雇员 (row of Employee)
	/// </summary>
	[Serializable]
	public class Employee
	{
		public int EmpID { get; set; }
		public string EmpCode { get; set; }
		public string EmpName { get; set; }
		public int BranchID { get; set; }
		public int DepID { get; set; }
		public int SexID { get; set; }
		public int NationID { get; set; }
		public int PartyID { get; set; }
		public int WedlockID { get; set; }
		public int PositionID { get; set; }
		public int WeaveID { get; set; }
		public int TechnicalLevelID { get; set; }
		public int WorkStatusID { get; set; }
		public string IDCard { get; set; }
		public string DocCode { get; set; }
		public int EmpOrder { get; set; }
		public string Retire { get; set; }
		public string Address { get; set; }
		public string Email { get; set; }
		public string Mobile { get; set; }
		public string OfficeFax { get; set; }
		public string OfficeTel { get; set; }
		public string Tel { get; set; }
		public string WorkConfine { get; set; }
	}
}
