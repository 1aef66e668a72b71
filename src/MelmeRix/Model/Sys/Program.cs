/*
 * Holds one menu program tied to a system and a program class; ProgramSort orders programs, and
 * two values can be swapped.
 */
using System;

namespace MelmeRix.Model.Sys
{
	/// <summary>
	/// 程序 (row of Sys_Program)
	/// </summary>
	[Serializable]
	public class Program
	{
		public int ProgramID { get; set; }
		public int SystemID { get; set; }
		public int ProgramClassID { get; set; }
		public string ProgramName { get; set; }
		public string ProgramPath { get; set; }
		public int ProgramSort { get; set; }
	}
}
