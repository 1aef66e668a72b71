/*
 * Contract for instrument data access, keyed by a database-given integer id; in the SQLite
 * implementation GetMaxId gives 0 on an empty table.
 */
using System.Data;

namespace EVLALIO.IDAL
{
	/// <summary>
	/// 仪器的数据访问
	/// </summary>
	public interface IProductInstrumentAccess
	{
		int GetMaxId();
		bool Exists(int id);
		int Add(EVLALIO.Model.ProductInstrument model);
		void Update(EVLALIO.Model.ProductInstrument model);
		void Delete(int id);
		EVLALIO.Model.ProductInstrument GetModel(int id);
		DataSet GetList();
		DataSet GetList(int PageSize, int PageIndex, string strWhere);
	}
}
