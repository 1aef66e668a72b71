using EVLALIO.IDAL;

namespace EVLALIO.DALFactory
{
	/// <summary>
	/// Creates the program's data access for ProductInstrument (over its SQLite database)
	/// </summary>
	public sealed class ProductInstrumentFactory
	{
		public static IProductInstrumentAccess Create()
		{
			return new EVLALIO.SQLiteDAL.ProductInstrumentAccess();
		}
	}
}
