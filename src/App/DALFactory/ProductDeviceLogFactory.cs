using EVLALIO.IDAL;

namespace EVLALIO.DALFactory
{
	/// <summary>
	/// Creates the program's data access for ProductDeviceLog (over its SQLite database)
	/// </summary>
	public sealed class ProductDeviceLogFactory
	{
		public static IProductDeviceLogAccess Create()
		{
			return new EVLALIO.SQLiteDAL.ProductDeviceLogAccess();
		}
	}
}
