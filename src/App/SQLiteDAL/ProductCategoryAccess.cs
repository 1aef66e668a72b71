/*
 * Maps table ProductCategory, whose id the database assigns, writing columns name and remark on
 * insert and update.
 */
using EVLALIO.IDAL;

namespace EVLALIO.SQLiteDAL
{
	/// <summary>
	/// 产品大类的数据访问 (table ProductCategory)
	/// </summary>
	public class ProductCategoryAccess : IntKeyAccess<EVLALIO.Model.ProductCategory>, IProductCategoryAccess
	{
		public ProductCategoryAccess() : base("ProductCategory", "name,remark")
		{}
	}
}
