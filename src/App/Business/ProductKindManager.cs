/*
 * Delegates product kind operations, keyed by an int id, to an IProductKindAccess object created
 * by ProductKindFactory.Create on each call. No fields carry state, so nothing persists between
 * calls and no order of calls is enforced. Inputs are not checked, and return values from
 * GetMaxId, Add, GetModel and GetList come back unchanged.
 */
using System.Data;
using EVLALIO.Model;
using EVLALIO.IDAL;
using EVLALIO.DALFactory;

namespace App.Business
{
	/// <summary>
	/// 业务逻辑类ProductKindManager 的摘要说明。
	/// </summary>
	public class ProductKindManager
	{
		public ProductKindManager()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			IProductKindAccess dal=ProductKindFactory.Create();
			return dal.GetMaxId();
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			IProductKindAccess dal=ProductKindFactory.Create();
			return dal.Exists(id);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(EVLALIO.Model.ProductKind model)
		{
			IProductKindAccess dal=ProductKindFactory.Create();
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(EVLALIO.Model.ProductKind model)
		{
			IProductKindAccess dal=ProductKindFactory.Create();
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			IProductKindAccess dal=ProductKindFactory.Create();
			dal.Delete(id);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public EVLALIO.Model.ProductKind GetModel(int id)
		{
			IProductKindAccess dal=ProductKindFactory.Create();
			// The entity is returned exactly as the access layer gives it, including whatever it
			// yields for an unknown id; no check is made here.
			return dal.GetModel(id);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			IProductKindAccess dal=ProductKindFactory.Create();
			return dal.GetList();
		}
		/// <summary>
		/// 分页获得数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			IProductKindAccess dal=ProductKindFactory.Create();
			return dal.GetList(PageSize,PageIndex,strWhere);
		}

		#endregion  BasicMethod
	}
}
