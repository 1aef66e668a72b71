using EVLALIO.IDAL;

namespace EVLALIO.SQLiteDAL
{
	/// <summary>
	/// 设备日志的数据访问 (table ProductDeviceLog, keyed by zjbh)
	/// </summary>
	public class ProductDeviceLogAccess : AccessBase<EVLALIO.Model.ProductDeviceLog, string>, IProductDeviceLogAccess
	{
		public ProductDeviceLogAccess() : base("ProductDeviceLog", "zjbh", "jdzch,rq,nr,czr")
		{}

		public void Add(EVLALIO.Model.ProductDeviceLog model)
		{
			Insert(model);
		}
	}
}
