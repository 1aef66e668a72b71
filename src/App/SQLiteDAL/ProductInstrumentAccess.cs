/*
 * Maps table ProductInstrument by its integer id; inserts and updates write kindId, name, model
 * and maker, named as the model's properties.
 */
using EVLALIO.IDAL;

namespace EVLALIO.SQLiteDAL
{
	/// <summary>
	/// 仪器的数据访问 (table ProductInstrument)
	/// </summary>
	public class ProductInstrumentAccess : IntKeyAccess<EVLALIO.Model.ProductInstrument>, IProductInstrumentAccess
	{
		public ProductInstrumentAccess() : base("ProductInstrument", "kindId,name,model,maker")
		{}
	}
}
