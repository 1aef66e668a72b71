/*
 * Contract for device log data access, keyed by the caller-given string zjbh, so Add returns
 * nothing; ProductDeviceLogFactory returns its SQLite implementation.
 */
using System.Data;

namespace EVLALIO.IDAL
{
	/// <summary>
	/// 设备日志的数据访问
	/// </summary>
	public interface IProductDeviceLogAccess
	{
		bool Exists(string zjbh);
		void Add(EVLALIO.Model.ProductDeviceLog model);
		void Update(EVLALIO.Model.ProductDeviceLog model);
		void Delete(string zjbh);
		EVLALIO.Model.ProductDeviceLog GetModel(string zjbh);
		DataSet GetList();
		DataSet GetList(int PageSize, int PageIndex, string strWhere);
	}
}
