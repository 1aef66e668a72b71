/*
 * Political status dictionary access: the base class gets Party_B, its PartyID key and PartyName,
 * and both lookups filter on that key.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Party_B: 政治面貌字典
	/// </summary>
	public class Party_B : TableBase<MelmeRix.Model.MR.Party_B>
	{
		public Party_B() : base("Party_B", "PartyID", "PartyName")
		{}

		public DataSet GetListByPartyID(int PartyID)
		{
			return ListBy("PartyID", PartyID);
		}

		public DbDataReader GetReaderByPartyID(int PartyID)
		{
			return ReaderBy("PartyID", PartyID);
		}
	}
}
