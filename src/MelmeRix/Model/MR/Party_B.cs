using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 政治面貌字典 (row of Party_B)
	/// </summary>
	[Serializable]
	public class Party_B
	{
		public int PartyID { get; set; }
		public string PartyName { get; set; }
	}
}
