/*
 * Routes product instrument operations, keyed by an int id, to an IProductInstrumentAccess object
 * that ProductInstrumentFactory.Create builds anew inside every method. The class stores nothing,
 * so its instances are interchangeable and any method may be called first. Each result, including
 * the int from Add and the value from GetMaxId, is returned exactly as the access layer produces
 * it.
 */
using System.Data;
using EVLALIO.Model;
using EVLALIO.IDAL;
using EVLALIO.DALFactory;

namespace App.Business
{
	/// <summary>
	/// 业务逻辑类ProductInstrumentManager 的摘要说明。
	/// </summary>
	public class ProductInstrumentManager
	{
		public ProductInstrumentManager()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			IProductInstrumentAccess dal=ProductInstrumentFactory.Create();
			return dal.GetMaxId();
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			IProductInstrumentAccess dal=ProductInstrumentFactory.Create();
			return dal.Exists(id);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(EVLALIO.Model.ProductInstrument model)
		{
			IProductInstrumentAccess dal=ProductInstrumentFactory.Create();
			// The int from the access layer is returned as is; this method neither reads GetMaxId
			// nor sets the model's id itself.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(EVLALIO.Model.ProductInstrument model)
		{
			IProductInstrumentAccess dal=ProductInstrumentFactory.Create();
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			IProductInstrumentAccess dal=ProductInstrumentFactory.Create();
			dal.Delete(id);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public EVLALIO.Model.ProductInstrument GetModel(int id)
		{
			IProductInstrumentAccess dal=ProductInstrumentFactory.Create();
			return dal.GetModel(id);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			IProductInstrumentAccess dal=ProductInstrumentFactory.Create();
			return dal.GetList();
		}
		/// <summary>
		/// 分页获得数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			IProductInstrumentAccess dal=ProductInstrumentFactory.Create();
			// Paging arguments and the strWhere filter are handed on without any range or content
			// check.
			return dal.GetList(PageSize,PageIndex,strWhere);
		}

		#endregion  BasicMethod
	}
}
