/*
 * Recomputes the PPYSZM column for every row of T_DQ from PMC and of T_XX from PXXMC, using
 * clsIME.GetSpellAbbr on the name with spaces removed, and writes the rows back through an
 * OleDbCommandBuilder over one open connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CommonLib;
namespace BLL
{
	public class clsSetSpell
	{
		public clsSetSpell()
		{
		}
		/// <summary>
		/// 设置编码表中地区，学校名称的简写
		/// </summary>
		/// <param name="sConn"></param>
		/// <returns></returns>
		public bool SetShortSpell(string sConn)
		{
			bool bSet = false;

			string sConnection = sConn;
			
			DataSet dsDQ = new DataSet("T_DQ");
			OleDbConnection objConn = new OleDbConnection(sConnection);
			OleDbDataAdapter oleDbAdapter = null;
			OleDbCommand cmd = null;
			
			
			// Returns true only when both tables are updated; an exception goes to
			// clsManageException and yields false, and T_DQ changes already saved by then stay
			// saved.
			try
			{
				objConn.Open();
				
				// 重写地区表的简写，与拼音缩写
				cmd = objConn.CreateCommand();
				
				oleDbAdapter = new OleDbDataAdapter();
				
				oleDbAdapter.SelectCommand = cmd;
				
				string sTable = "T_DQ";			
				
				oleDbAdapter.SelectCommand.CommandText = " SELECT * FROM " + sTable + " " ;
				oleDbAdapter.SelectCommand.CommandType = CommandType.Text;
				
				OleDbCommandBuilder dbBuilder = new OleDbCommandBuilder(oleDbAdapter);
				
				oleDbAdapter.Fill(dsDQ,sTable);

				DataRow dr = null;
				for(int i=0;i<dsDQ.Tables[0].Rows.Count;i++)
				{
					dr = dsDQ.Tables[0].Rows[i];
				
					dr["PPYSZM"] = clsIME.GetSpellAbbr(dr["PMC"].ToString().Replace(" ",""));													
				}
				
				oleDbAdapter.Update(dsDQ,sTable);								

				dsDQ.Dispose();
				dsDQ = null;

				// 重写学校表的简写，与拼音代码
				sTable = "T_XX";
				dsDQ = new DataSet(sTable);

				oleDbAdapter.SelectCommand.CommandText = " SELECT * FROM " + sTable + " ";			
				// RefreshSchema makes the builder regenerate its update commands for the new
				// SELECT; without it the T_XX update would reuse the commands built for T_DQ.
				dbBuilder.RefreshSchema();
				
				oleDbAdapter.Fill(dsDQ,sTable);

				for(int i=0;i<dsDQ.Tables[0].Rows.Count;i++)
				{
					dr = dsDQ.Tables[0].Rows[i];
				
					dr["PPYSZM"] = clsIME.GetSpellAbbr(dr["PXXMC"].ToString().Replace(" ",""));													
				}
				oleDbAdapter.Update(dsDQ,sTable);								
				
				bSet = true;
			}
			catch(Exception e)
			{
				clsManageException.ManageException(e);				
			}
			finally
			{
				if(objConn.State == ConnectionState.Open)
				{
					objConn.Close();
				}
				objConn.Dispose();
				objConn = null;
				dsDQ.Dispose();
				dsDQ = null;
			}

			return bSet;
		}
	}
}
