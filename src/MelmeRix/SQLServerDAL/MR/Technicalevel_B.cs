/*
 * Technical title dictionary access: the base class gets Technicalevel_B, its TechnicalLevelID key
 * and its TechnicalName column, and both lookups filter on TechnicalLevelID.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Technicalevel_B: 专业技术职务字典
	/// </summary>
	public class Technicalevel_B : TableBase<MelmeRix.Model.MR.Technicalevel_B>
	{
		public Technicalevel_B() : base("Technicalevel_B", "TechnicalLevelID", "TechnicalName")
		{}

		public DataSet GetListByTechnicalLevelID(int TechnicalLevelID)
		{
			return ListBy("TechnicalLevelID", TechnicalLevelID);
		}

		public DbDataReader GetReaderByTechnicalLevelID(int TechnicalLevelID)
		{
			return ReaderBy("TechnicalLevelID", TechnicalLevelID);
		}
	}
}
