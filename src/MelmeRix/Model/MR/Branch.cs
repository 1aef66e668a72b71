using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 公司 (row of Branch)
	/// </summary>
	[Serializable]
	public class Branch
	{
		public int BranchID { get; set; }
		public string BranchName { get; set; }
		public string BranchCode { get; set; }
		public int BranchOrder { get; set; }
	}
}
