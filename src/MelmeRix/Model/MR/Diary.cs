/*
 * Plain serializable holder for one Diary_B row, linked to its employee through EmpID; it has
 * properties only.
 */
using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 日志 (row of Diary_B)
	/// </summary>
	[Serializable]
	public class Diary
	{
		public int DiaryID { get; set; }
		public int EmpID { get; set; }
		public DateTime DiaryDate { get; set; }
		public string DiaryTitle { get; set; }
		public string DiaryContent { get; set; }
	}
}
