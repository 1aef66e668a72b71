/*
 * Contract for product kind data access, keyed by a database-given integer id; paged GetList takes
 * an SQL filter and counts pages from 1.
 */
using System.Data;

namespace EVLALIO.IDAL
{
	/// <summary>
	/// 产品种类的数据访问
	/// </summary>
	public interface IProductKindAccess
	{
		int GetMaxId();
		bool Exists(int id);
		int Add(EVLALIO.Model.ProductKind model);
		void Update(EVLALIO.Model.ProductKind model);
		void Delete(int id);
		EVLALIO.Model.ProductKind GetModel(int id);
		DataSet GetList();
		DataSet GetList(int PageSize, int PageIndex, string strWhere);
	}
}
