/*
 * Diary table access over Diary_B: the base class gets the table, key and columns, and the two
 * queries read all entries or one employee's entry.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Diary: 日志 (Diary_B)
	/// </summary>
	public class Diary : TableBase<MelmeRix.Model.MR.Diary>
	{
		public Diary() : base("Diary_B", "DiaryID", "EmpID,DiaryDate,DiaryTitle,DiaryContent")
		{}

		public DataSet GetList()
		{
			// Newest DiaryDate first.
			return DbHelperSQL.Query("select * from Diary_B order by DiaryDate desc");
		}

		public DbDataReader GetReaderByEmpIDAndDiaryID(string empID, string diaryID)
		{
			// Both IDs are bound as strings; closing the reader closes its connection.
			return DbHelperSQL.ExecuteReader("select * from Diary_B where EmpID=@p0 and DiaryID=@p1", empID, diaryID);
		}
	}
}
