using EVLALIO.IDAL;

namespace EVLALIO.DALFactory
{
	/// <summary>
	/// Creates the program's data access for ProductCategory (over its SQLite database)
	/// </summary>
	public sealed class ProductCategoryFactory
	{
		public static IProductCategoryAccess Create()
		{
			return new EVLALIO.SQLiteDAL.ProductCategoryAccess();
		}
	}
}
