/*
 * Sex dictionary access: the base class gets Sex_B, its SexID key and SexName, and both lookups
 * filter on that key.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Sex_B: 性别字典
	/// </summary>
	public class Sex_B : TableBase<MelmeRix.Model.MR.Sex_B>
	{
		public Sex_B() : base("Sex_B", "SexID", "SexName")
		{}

		public DataSet GetListBySexID(int SexID)
		{
			return ListBy("SexID", SexID);
		}

		public DbDataReader GetReaderBySexID(int SexID)
		{
			return ReaderBy("SexID", SexID);
		}
	}
}
