/*
 * Maps table ProductKind by its database-given id, writing categoryId and name on insert and
 * update.
 */
using EVLALIO.IDAL;

namespace EVLALIO.SQLiteDAL
{
	/// <summary>
	/// 产品种类的数据访问 (table ProductKind)
	/// </summary>
	public class ProductKindAccess : IntKeyAccess<EVLALIO.Model.ProductKind>, IProductKindAccess
	{
		public ProductKindAccess() : base("ProductKind", "categoryId,name")
		{}
	}
}
