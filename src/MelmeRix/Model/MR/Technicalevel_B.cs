using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 专业技术职务字典 (row of Technicalevel_B)
	/// </summary>
	[Serializable]
	public class Technicalevel_B
	{
		public int TechnicalLevelID { get; set; }
		public string TechnicalName { get; set; }
	}
}
