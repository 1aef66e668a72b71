/*
 * Nation dictionary access: the base class gets Nation_B, its NationID key and its NationName
 * column, and both lookups filter on that key.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Nation_B: 民族字典
	/// </summary>
	public class Nation_B : TableBase<MelmeRix.Model.MR.Nation_B>
	{
		public Nation_B() : base("Nation_B", "NationID", "NationName")
		{}

		public DataSet GetListByNationID(int NationID)
		{
			return ListBy("NationID", NationID);
		}

		public DbDataReader GetReaderByNationID(int NationID)
		{
			return ReaderBy("NationID", NationID);
		}
	}
}
