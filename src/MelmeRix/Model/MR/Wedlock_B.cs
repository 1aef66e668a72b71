using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 婚姻状况字典 (row of Wedlock_B)
	/// </summary>
	[Serializable]
	public class Wedlock_B
	{
		public int WedlockID { get; set; }
		public string WedlockC { get; set; }
	}
}
