/*
 * Sends each row after the first of an imported account table to the ImportAccountInfo_sp stored
 * procedure, one call per row. Any per-row failure message is written back into that row, so the
 * caller gets the same table back, annotated.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Websharp.Base;

namespace BLL.CS
{
	/// <summary>
	/// Summary description for ImportWWWAccount.
	/// </summary>
	public class ImportWWWAccount:BLLBase
	{
		public ImportWWWAccount()
		{
			
		}
		public System.Data.DataTable SaveWWWAccount(DataTable dt,string pLasteditBy)
		{
			int cnt=1;
			while(cnt < dt.Rows.Count)
			{
				try
				{
					QueryParameterCollection qCol=new QueryParameterCollection();
					qCol.Add("@trantype","WWW");
					qCol.Add("@empno",dt.Rows[cnt][3].ToString().Trim());
					qCol.Add("@empname", dt.Rows[cnt][2].ToString().Trim());
					qCol.Add("@area", dt.Rows[cnt][16].ToString().Trim());
					qCol.Add("@factory", dt.Rows[cnt][17].ToString().Trim());
					qCol.Add("@bg", dt.Rows[cnt][11].ToString().Trim());
					// @bu is always sent as null rather than read from a column.
					qCol.Add("@bu", null);
					qCol.Add("@department", dt.Rows[cnt][12].ToString().Trim());
					qCol.Add("@feecode", dt.Rows[cnt][13].ToString().Trim());
					qCol.Add("@bucode", dt.Rows[cnt][14].ToString().Trim());
					qCol.Add("@duty", dt.Rows[cnt][6].ToString().Trim());
					qCol.Add("@longevity", dt.Rows[cnt][5].ToString().Trim());
					qCol.Add("@email", dt.Rows[cnt][7].ToString().Trim());
                    qCol.Add("@ext", dt.Rows[cnt][4].ToString().Trim());
					qCol.Add("@mobilephone", dt.Rows[cnt][0].ToString().Trim());
					qCol.Add("@remark", dt.Rows[cnt][19].ToString().Trim());
                    qCol.Add("@createby", pLasteditBy);
					qCol.Add("@lasteditby", pLasteditBy);
					qCol.Add("@userid", dt.Rows[cnt][8].ToString().Trim());
					qCol.Add("@password", dt.Rows[cnt][9].ToString().Trim());
					qCol.Add("@reqlevel", dt.Rows[cnt][10].ToString().Trim());
					qCol.Add("@status", dt.Rows[cnt][18].ToString().Trim());
					qCol.Add("@applydate", dt.Rows[cnt][1].ToString().Trim());
					qCol.Add("@approveby", dt.Rows[cnt][15].ToString().Trim());
					// The connection is opened and closed per row; it is closed even if the call
					// throws.
					DBConn.Open();
					DBConn.ExecuteNonQuery(CommandType.StoredProcedure, "ImportAccountInfo_sp", qCol);
					
				}
				catch(Exception ex)
				{
					// A failed row does not stop the loop; its message is stored and the next row
					// is tried.
					dt.Rows[cnt][20]=ex.Message;
				}
				finally
				{
					DBConn.Close();
				}
				cnt++;
			}
			return dt;

		}
	}
}
