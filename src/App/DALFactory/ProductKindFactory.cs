using EVLALIO.IDAL;

namespace EVLALIO.DALFactory
{
	/// <summary>
	/// Creates the program's data access for ProductKind (over its SQLite database)
	/// </summary>
	public sealed class ProductKindFactory
	{
		public static IProductKindAccess Create()
		{
			return new EVLALIO.SQLiteDAL.ProductKindAccess();
		}
	}
}
