/*
 * Plain serializable holder for one Professe_B row; its TechnicalLevelID matches the key of
 * Technicalevel_B.
 */
using System;

namespace MelmeRix.Model.MR
{
	/// <summary>
	/// 专业技术职务记录 (row of Professe_B)
	/// </summary>
	[Serializable]
	public class Profession
	{
		public int ProfessID { get; set; }
		public int EmpID { get; set; }
		public string ProfessName { get; set; }
		public int TechnicalLevelID { get; set; }
		public DateTime ProfessDate { get; set; }
	}
}
