/*
 * Defines numeric codes for account types and statuses, and imports rows of a sheet-like DataTable
 * as SMS accounts through ImportAccountInfo_sp. Each row is mapped by column position, and a
 * failure is written into column 18 of that row. The same table is returned so the caller can see
 * the result for each row.
 */
using System;
using System.Data;

namespace BLL.CS
{
	public enum AccountType
	{
		WWW=0,EMAIL=1,FTP=2,VPDN=3,PBX=4,VOIP=5,SMS=6
	}
	public enum AccountStatus
	{
		InUse=0,Suspend=1,Cancel=2
	}
	/// <summary>
	/// ImportSMSAccount 的摘要说明。
	/// </summary>
	public class ImportSMSAccount:ImportDataCheck
	{
		public ImportSMSAccount()
		{
		}
		/// <summary>
		/// The loop starts at row 2, so the first two rows are never imported; a five-row table
		/// imports rows 2, 3 and 4.
		/// </summary>
		public DataTable SaveSMSAccount(DataTable dt,string pLasteditBy)
		{    
			for(int n=2;n<dt.Rows.Count;n++)
			{
				try
				{
					Websharp.Base.QueryParameterCollection qPC=new Websharp.Base.QueryParameterCollection(); 
					qPC.Add("@trantype","SMS");
					qPC.Add("@empno",dt.Rows[n][3].ToString());
					qPC.Add("@empname",dt.Rows[n][2].ToString());
					qPC.Add("@area",dt.Rows[n][14].ToString());
					qPC.Add("@factory",dt.Rows[n][15].ToString());
					qPC.Add("@bg",dt.Rows[n][9].ToString());
					// Business unit and mobile phone are always sent as null.
					qPC.Add("@bu",null);
					qPC.Add("@department",dt.Rows[n][10].ToString());
					qPC.Add("@feecode",dt.Rows[n][11].ToString());
					qPC.Add("@bucode",dt.Rows[n][12].ToString());
					qPC.Add("@duty",dt.Rows[n][6].ToString());
					qPC.Add("@longevity",dt.Rows[n][5].ToString());
					qPC.Add("@email",dt.Rows[n][8].ToString());
					qPC.Add("@ext",dt.Rows[n][4].ToString());
					qPC.Add("@mobilephone",null);
					qPC.Add("@remark",dt.Rows[n][17].ToString());
					qPC.Add("@createby",pLasteditBy);
					qPC.Add("@lasteditby",pLasteditBy);
					// Column 8 supplies both @email and @smsid.
					qPC.Add("@smsid",dt.Rows[n][8].ToString());
					qPC.Add("@notesid",dt.Rows[n][7].ToString());
					qPC.Add("@status",dt.Rows[n][16].ToString());
					qPC.Add("@applydate",dt.Rows[n][1].ToString());
					qPC.Add("@approveby",dt.Rows[n][13].ToString());

					DBConn.Open();
					DBConn.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"ImportAccountInfo_sp",qPC);
				}
				catch(Exception ex)
				{
					// The error is recorded in the row and the loop moves on to the next row.
					dt.Rows[n][18]=ex.Message;
				}
				finally
				{
					// The connection is closed after every row, whether the call succeeded or not.
					DBConn.Close();
				}
			}
			return dt;
		}
	}
}
