/*
 * Forwards product category operations, keyed by an int id, to an IProductCategoryAccess object
 * from ProductCategoryFactory.Create and returns what it gives back without change. The class
 * keeps no state, and every method obtains a new access object, so calls share nothing but the
 * store behind it. Add hands back the int that the access layer returns.
 */
using System.Data;
using EVLALIO.Model;
using EVLALIO.IDAL;
using EVLALIO.DALFactory;

namespace App.Business
{
	/// <summary>
	/// 业务逻辑类ProductCategoryManager 的摘要说明。
	/// </summary>
	public class ProductCategoryManager
	{
		public ProductCategoryManager()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			IProductCategoryAccess dal=ProductCategoryFactory.Create();
			// GetMaxId and a later Add each use a separate access object, so nothing in this class
			// links a maximum that was read to the next insert.
			return dal.GetMaxId();
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			IProductCategoryAccess dal=ProductCategoryFactory.Create();
			return dal.Exists(id);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(EVLALIO.Model.ProductCategory model)
		{
			IProductCategoryAccess dal=ProductCategoryFactory.Create();
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(EVLALIO.Model.ProductCategory model)
		{
			IProductCategoryAccess dal=ProductCategoryFactory.Create();
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			IProductCategoryAccess dal=ProductCategoryFactory.Create();
			dal.Delete(id);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public EVLALIO.Model.ProductCategory GetModel(int id)
		{
			IProductCategoryAccess dal=ProductCategoryFactory.Create();
			return dal.GetModel(id);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			IProductCategoryAccess dal=ProductCategoryFactory.Create();
			return dal.GetList();
		}
		/// <summary>
		/// 分页获得数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			IProductCategoryAccess dal=ProductCategoryFactory.Create();
			// PageSize, PageIndex and strWhere pass through unchecked, so zero or negative sizes
			// and the filter text are dealt with only by the access layer.
			return dal.GetList(PageSize,PageIndex,strWhere);
		}

		#endregion  BasicMethod
	}
}
