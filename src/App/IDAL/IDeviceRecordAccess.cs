/*
 * Contract for the device records' data access, keyed by the caller-given string jdzch;
 * DeviceRecordFactory returns its SQLite implementation.
 */
using System.Data;

namespace EVLALIO.IDAL
{
	/// <summary>
	/// 设备检定记录的数据访问
	/// </summary>
	public interface IDeviceRecordAccess
	{
		bool Exists(string jdzch);
		void Add(EVLALIO.Model.DeviceRecord model);
		void Update(EVLALIO.Model.DeviceRecord model);
		void Delete(string jdzch);
		EVLALIO.Model.DeviceRecord GetModel(string jdzch);
		DataSet GetList();
		DataSet GetList(int PageSize, int PageIndex, string strWhere);
	}
}
