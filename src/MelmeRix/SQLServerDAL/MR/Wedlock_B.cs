/*
 * Marital status dictionary access: the base class gets Wedlock_B, its WedlockID key and its
 * WedlockC column, and both lookups filter on that key.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Wedlock_B: 婚姻状况字典
	/// </summary>
	public class Wedlock_B : TableBase<MelmeRix.Model.MR.Wedlock_B>
	{
		public Wedlock_B() : base("Wedlock_B", "WedlockID", "WedlockC")
		{}

		public DataSet GetListByWedlockID(int WedlockID)
		{
			return ListBy("WedlockID", WedlockID);
		}

		public DbDataReader GetReaderByWedlockID(int WedlockID)
		{
			return ReaderBy("WedlockID", WedlockID);
		}
	}
}
