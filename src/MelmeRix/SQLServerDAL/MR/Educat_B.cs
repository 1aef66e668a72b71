/*
 * Education dictionary access: the base class gets Educat_B, its EduCatID key and its single
 * EduCatName column, and both lookups filter on that key.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Educat_B: 学历字典
	/// </summary>
	public class Educat_B : TableBase<MelmeRix.Model.MR.Educat_B>
	{
		public Educat_B() : base("Educat_B", "EduCatID", "EduCatName")
		{}

		public DataSet GetListByEduCatID(int EduCatID)
		{
			return ListBy("EduCatID", EduCatID);
		}

		public DbDataReader GetReaderByEduCatID(int EduCatID)
		{
			return ReaderBy("EduCatID", EduCatID);
		}
	}
}
