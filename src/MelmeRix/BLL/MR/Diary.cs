/*
 * Passes diary record operations straight to the SQL Server data-access Diary class. Add returns
 * the DAL's integer result, and the reader lookup takes both IDs as strings.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Diary
	/// </summary>
	public partial class Diary
	{
		private readonly MelmeRix.SQLServerDAL.MR.Diary dal=new MelmeRix.SQLServerDAL.MR.Diary();
		public Diary()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MelmeRix.Model.MR.Diary model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Diary model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int DiaryID)
		{
			
			dal.Delete(DiaryID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Diary GetModel(int DiaryID)
		{
			
			return dal.GetModel(DiaryID);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// GetAllList is the public name for the DAL's parameterless GetList; no filter is
			// added here.
			return dal.GetList();
		}
		
		/// <summary>
		/// 根据EmpID和DiaryID获得记录
		/// </summary>
		public System.Data.Common.DbDataReader GetReaderByEmpIDAndDiaryID(string empID,string diaryID)
		{
			// The DbDataReader comes back open. The caller reads it and then closes it, as
			// GetSystemPath in the Sys System class does.
			return dal.GetReaderByEmpIDAndDiaryID(empID,diaryID);
		}

		#endregion  BasicMethod
	}
}
