/*
 * Contract for product category data access, keyed by a database-given integer id, so Add returns
 * the new id; paged GetList counts pages from 1.
 */
using System.Data;

namespace EVLALIO.IDAL
{
	/// <summary>
	/// 产品大类的数据访问
	/// </summary>
	public interface IProductCategoryAccess
	{
		int GetMaxId();
		bool Exists(int id);
		int Add(EVLALIO.Model.ProductCategory model);
		void Update(EVLALIO.Model.ProductCategory model);
		void Delete(int id);
		EVLALIO.Model.ProductCategory GetModel(int id);
		DataSet GetList();
		DataSet GetList(int PageSize, int PageIndex, string strWhere);
	}
}
