using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Sex_B
	/// </summary>
	public partial class Sex_B
	{
		/// <summary>
		/// Lookup list for sex; every method forwards to the data-layer object.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.MR.Sex_B dal=new MelmeRix.SQLServerDAL.MR.Sex_B();
		public Sex_B()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.MR.Sex_B model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Sex_B model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int SexID)
		{
			
			// Nothing here checks for references to this ID before it is deleted.
			dal.Delete(SexID);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Sex_B GetModel(int SexID)
		{
			return dal.GetModel(SexID);
		}

		/// <summary>
		/// 根据性别ID获取性别字典数据
		/// </summary>
		public DataSet GetListBySexID(int SexID)
		{
			// Returns the list rows that match this sex ID.
			return dal.GetListBySexID(SexID);
		}


		/// <summary>
		/// 根据性别ID获取性别字典数据
		/// </summary>
		public System.Data.Common.DbDataReader GetReaderBySexID(int SexID)
		{
			// The reader is returned open, so the caller must close it.
			return dal.GetReaderBySexID(SexID);
		}
		#endregion  BasicMethod
	}
}
