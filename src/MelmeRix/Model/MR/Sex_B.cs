using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 性别字典 (row of Sex_B)
	/// </summary>
	[Serializable]
	public class Sex_B
	{
		public int SexID { get; set; }
		public string SexName { get; set; }
	}
}
