/*
 * Sends product device log operations, keyed by a string zjbh, to an IProductDeviceLogAccess
 * object from ProductDeviceLogFactory.Create and returns its results as they come. No state is
 * kept between calls, because each method creates its own access object. Keys, models and paging
 * values are not validated here, so empty or null input goes through unchanged.
 */
using System.Data;
using EVLALIO.Model;
using EVLALIO.IDAL;
using EVLALIO.DALFactory;

namespace App.Business
{
	/// <summary>
	/// 业务逻辑类ProductDeviceLogManager 的摘要说明。
	/// </summary>
	public class ProductDeviceLogManager
	{
		public ProductDeviceLogManager()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string zjbh)
		{
			IProductDeviceLogAccess dal=ProductDeviceLogFactory.Create();
			return dal.Exists(zjbh);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(EVLALIO.Model.ProductDeviceLog model)
		{
			IProductDeviceLogAccess dal=ProductDeviceLogFactory.Create();
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(EVLALIO.Model.ProductDeviceLog model)
		{
			IProductDeviceLogAccess dal=ProductDeviceLogFactory.Create();
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string zjbh)
		{
			IProductDeviceLogAccess dal=ProductDeviceLogFactory.Create();
			// Delete returns nothing, so a caller cannot tell from this method whether a row with
			// that zjbh existed; call Exists first if that matters.
			dal.Delete(zjbh);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public EVLALIO.Model.ProductDeviceLog GetModel(string zjbh)
		{
			IProductDeviceLogAccess dal=ProductDeviceLogFactory.Create();
			return dal.GetModel(zjbh);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			IProductDeviceLogAccess dal=ProductDeviceLogFactory.Create();
			return dal.GetList();
		}
		/// <summary>
		/// 分页获得数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			IProductDeviceLogAccess dal=ProductDeviceLogFactory.Create();
			return dal.GetList(PageSize,PageIndex,strWhere);
		}

		#endregion  BasicMethod
	}
}
