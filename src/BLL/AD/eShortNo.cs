/*
 * Generates short numbers for one area and provider and bulk-inserts the ones not yet stored into
 * dbo.ShortNoTotalList. The constructor fixes the area, the provider and the decoded connection
 * string. The prefix list comes from the constructor or the setter and must be set before
 * ImportShortNoSections, which otherwise does nothing. That method builds its table through
 * GenerateDateTable and FillData; FillData expands every prefix into 10,000 numbers and drops
 * those that GetExistShortNo already found. GetExistShortNoPrefixs is a separate lookup of
 * prefixes stored for the same area and provider.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using CommonFuns;
using Websharp.Service;

namespace BLL.AD
{
	/// <summary>
	/// 短号表示
	/// </summary>
	public class eShortNo : BLLBase
	{
		/// <summary>
		/// 待导入的短号前缀组
		/// </summary>
		private StringCollection toInsertshortNoPrefixs;
		private Guid areaId;
		private Guid providerId;
		private string connectStr;

		public Guid AreadId
		{
			get { return areaId; }
		}

		public Guid ProviderId
		{
			get { return providerId; }
		}

		public StringCollection ToInsertshortNoPrefixs
		{
			set { toInsertshortNoPrefixs = value; }
		}



		public eShortNo(Guid areaId, Guid providerId)
		{
			this.areaId = areaId;
			this.providerId = providerId;

			// The DBConnString app setting is read in encoded form, and Decode turns it into the
			// string that the bulk-copy SqlConnection uses. The queries in this class go through
			// DBConn instead.
			connectStr = ConfigurationManager.AppSettings["DBConnString"].ToString();

            connectStr = new Encrypt().Decode(connectStr);

		}

		public eShortNo(StringCollection shortNoPrefixs, Guid areaId, Guid providerId)
		{
			toInsertshortNoPrefixs = shortNoPrefixs;
			this.areaId = areaId;
			this.providerId = providerId;

			connectStr = ConfigurationManager.AppSettings["DBConnString"].ToString();
            
            connectStr = new Encrypt().Decode(connectStr);
		}

		/// <summary>
		/// 获取ShortNoSection中已存在的prefix
		/// 用于获取要insert进去的值，提高效率
		/// </summary>
		public string[] GetExistShortNoPrefixs()
		{
			try
			{
				string sql = string.Format("SELECT Prefix FROM ShortNoSection_View " +
					"WHERE AreaId = '{0}' AND ShortNoProviderId = '{1}'",
					areaId.ToString(), providerId.ToString());
				DataSet ds = DBConn.ExecuteDataset(sql);
				// A missing table and any exception both give an empty array, so a caller can't
				// tell a failed query from an area with no prefixes.
				if (ds != null && ds.Tables.Count > 0)
				{
					string[] result = new string[ds.Tables[0].Rows.Count];
					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						result[i] = ds.Tables[0].Rows[i]["Prefix"].ToString();
					}
					return result;
				}
				else
					return new string[0];
			}
			catch
			{
				return new string[0];
			}
		}

		public void ImportShortNoSections()
		{
			// Locking this instance keeps two imports on the same object from running at once.
			// Separate instances are not serialised against each other.
			lock (this)
			{
				if (toInsertshortNoPrefixs != null && toInsertshortNoPrefixs.Count > 0)
				{
					DataTable dt = FillData();
					using (SqlConnection conn = new SqlConnection(connectStr))
					{
						conn.Open();
						// No column mappings are set, so SqlBulkCopy matches columns by position.
						// The column order in GenerateDateTable must follow the destination table.
						using (SqlBulkCopy copy = new SqlBulkCopy(conn))
						{
							copy.DestinationTableName = "dbo.ShortNoTotalList";
							// Bulk-copy errors are passed on to the caller.
							try
							{
								copy.WriteToServer(dt);
							}
							catch
							{
								throw;
							}
						}
					}
				}
			}
		}

		private DataTable GenerateDateTable()
		{
			DataTable table = new DataTable();

			DataColumn dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.ColumnName = "ReqNo";
			table.Columns.Add(dataColumn);

			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.ColumnName = "ShortNo";
			table.Columns.Add(dataColumn);

			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.ColumnName = "MobilePhone";
			table.Columns.Add(dataColumn);

			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.Guid");
			dataColumn.ColumnName = "AreaId";
			table.Columns.Add(dataColumn);

			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.Guid");
			dataColumn.ColumnName = "ShortNoProviderId";
			table.Columns.Add(dataColumn);

			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.ColumnName = "LastEditBy";
			table.Columns.Add(dataColumn);

			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.DateTime");
			dataColumn.ColumnName = "LastEditDt";
			table.Columns.Add(dataColumn);

			return table;
		}

		private DataTable FillData()
		{
			DataTable table = GenerateDateTable();
			StringCollection existShortNos = GetExistShortNo();

			foreach (string shortNoPrefix in toInsertshortNoPrefixs)
			{
				// Each prefix expands to the suffixes 0000 to 9999. For prefix 61 that gives
				// 610000 through 619999.
				for (int i = 0; i < 10000; i++)
				{
					string shortNo = shortNoPrefix + i.ToString().PadLeft(4, '0');
					// existShortNos is read once before the loop and is not updated inside it, so
					// a prefix listed twice adds its free numbers twice.
					if (!existShortNos.Contains(shortNo))
					{
						DataRow dr = table.NewRow();
						dr["ReqNo"] = string.Empty;
						dr["ShortNo"] = shortNo;
						dr["MobilePhone"] = string.Empty;
						dr["AreaId"] = areaId;
						dr["ShortNoProviderId"] = providerId;
						dr["LastEditBy"] = "SYSTEM";
						dr["LastEditDt"] = DateTime.Now;

						table.Rows.Add(dr);
					}
				}
			}

			return table;
		}

		private StringCollection GetExistShortNo()
		{
			StringCollection col = new StringCollection();
			// If the query fails, the error is passed on to the caller.
			try
			{
				// NOLOCK reads without waiting for shared locks, so rows that another session is
				// writing may be seen or missed.
				string sql = string.Format("SELECT ShortNo FROM ShortNoTotalList (NOLOCK) " +
					"WHERE AreaId = '{0}' AND ShortNoProviderId = '{1}'",
					areaId.ToString(), providerId.ToString());
				DataSet ds = DBConn.ExecuteDataset(sql);
				if (ds != null && ds.Tables.Count > 0)
				{
					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						col.Add(dr["ShortNo"].ToString());
					}
				}
			}
			catch
			{
				throw;
			}

			return col;
		}
	}
}
