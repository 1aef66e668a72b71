using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 学历字典 (row of Educat_B)
	/// </summary>
	[Serializable]
	public class Educat_B
	{
		public int EduCatID { get; set; }
		public string EduCatName { get; set; }
	}
}
