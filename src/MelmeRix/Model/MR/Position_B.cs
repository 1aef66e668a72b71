using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 岗位字典 (row of Position_B)
	/// </summary>
	[Serializable]
	public class Position_B
	{
		public int PositionID { get; set; }
		public string PositionName { get; set; }
	}
}
