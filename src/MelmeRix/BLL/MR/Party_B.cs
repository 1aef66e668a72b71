/*
 * Passes political-party dictionary add, update, delete and single-row reads to the SQL Server
 * data-access Party_B class. Lookups by PartyID come back either as a disconnected DataSet or as
 * an open DbDataReader.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Party_B
	/// </summary>
	public partial class Party_B
	{
		private readonly MelmeRix.SQLServerDAL.MR.Party_B dal=new MelmeRix.SQLServerDAL.MR.Party_B();
		public Party_B()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.MR.Party_B model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Party_B model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int PartyID)
		{
			
			dal.Delete(PartyID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Party_B GetModel(int PartyID)
		{
			
			return dal.GetModel(PartyID);
		}

		/// <summary>
		/// 根据政见ID获取政见字典数据列表
		/// </summary>
		public DataSet GetListByPartyID(int PartyID)
		{
			return dal.GetListByPartyID(PartyID);
		}

		/// <summary>
		/// 根据政见ID获取政见信息字典数据读取器
		/// </summary>
		public System.Data.Common.DbDataReader GetReaderByPartyID(int PartyID)
		{
			// The reader stays open after return. The caller reads it and then closes it, as
			// GetSystemPath in the Sys System class does.
			return dal.GetReaderByPartyID(PartyID);
		}
		#endregion  BasicMethod
	}
}
