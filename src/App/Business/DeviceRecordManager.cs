/*
 * Passes device record operations, keyed by a string jdzch, straight to an IDeviceRecordAccess
 * object from DeviceRecordFactory.Create and returns its results unchanged. The class holds no
 * fields, and each method gets its own access object per call, so instances can be shared or
 * recreated freely and no call order is required. Nothing is checked here, so empty or null keys
 * and models reach the access layer as given.
 */
using System.Data;
using EVLALIO.Model;
using EVLALIO.IDAL;
using EVLALIO.DALFactory;

namespace App.Business
{
	/// <summary>
	/// 业务逻辑类DeviceRecordManager 的摘要说明。
	/// </summary>
	public class DeviceRecordManager
	{
		public DeviceRecordManager()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string jdzch)
		{
			IDeviceRecordAccess dal=DeviceRecordFactory.Create();
			return dal.Exists(jdzch);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(EVLALIO.Model.DeviceRecord model)
		{
			IDeviceRecordAccess dal=DeviceRecordFactory.Create();
			// Add does not call Exists first, so any handling of a duplicate jdzch is left to the
			// access object.
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(EVLALIO.Model.DeviceRecord model)
		{
			IDeviceRecordAccess dal=DeviceRecordFactory.Create();
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string jdzch)
		{
			IDeviceRecordAccess dal=DeviceRecordFactory.Create();
			dal.Delete(jdzch);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public EVLALIO.Model.DeviceRecord GetModel(string jdzch)
		{
			IDeviceRecordAccess dal=DeviceRecordFactory.Create();
			return dal.GetModel(jdzch);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			IDeviceRecordAccess dal=DeviceRecordFactory.Create();
			return dal.GetList();
		}
		/// <summary>
		/// 分页获得数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			IDeviceRecordAccess dal=DeviceRecordFactory.Create();
			return dal.GetList(PageSize,PageIndex,strWhere);
		}

		#endregion  BasicMethod
	}
}
