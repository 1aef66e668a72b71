using EVLALIO.IDAL;

namespace EVLALIO.DALFactory
{
	/// <summary>
	/// Creates the program's data access for DeviceRecord (over its SQLite database)
	/// </summary>
	public sealed class DeviceRecordFactory
	{
		public static IDeviceRecordAccess Create()
		{
			return new EVLALIO.SQLiteDAL.DeviceRecordAccess();
		}
	}
}
