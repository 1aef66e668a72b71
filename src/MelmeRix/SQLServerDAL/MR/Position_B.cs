/*
 * Position dictionary access: the base class gets Position_B, its PositionID key and its
 * PositionName column, and both lookups filter on that key.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Position_B: 岗位字典
	/// </summary>
	public class Position_B : TableBase<MelmeRix.Model.MR.Position_B>
	{
		public Position_B() : base("Position_B", "PositionID", "PositionName")
		{}

		public DataSet GetListByPositionID(int PositionID)
		{
			return ListBy("PositionID", PositionID);
		}

		public DbDataReader GetReaderByPositionID(int PositionID)
		{
			return ReaderBy("PositionID", PositionID);
		}
	}
}
