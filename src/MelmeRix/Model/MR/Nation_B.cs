using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 民族字典 (row of Nation_B)
	/// </summary>
	[Serializable]
	public class Nation_B
	{
		public int NationID { get; set; }
		public string NationName { get; set; }
	}
}
