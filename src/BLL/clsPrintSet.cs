/*
 * Reads and saves print-layout rows in the year's T_PRINTINFO table, keyed by the sheet name PBMC.
 * Each method validates the year, uses its own OleDataAcc and logs any ErroMessage through clsLog.
 */
using System;
using System.Data;
using DataAcc;
using CommonLib;

namespace BLL
{
	/// <summary>
	/// 表格输出格式设置功能的相关数据操作
	/// 
	/// 数据存储于T-PrintInfo中
	/// </summary>
	public class clsPrintSet
	{
		public clsPrintSet()
		{
		}

		/// <summary>
		/// 获取表格输出格式
		/// </summary>
		/// <param name="sTabSheet">表名称</param>
		/// <returns>数据集</returns>
		public DataSet GetPrintSet(string sTabSheet,string year)
		{	
			CheckYear(year);
			string sql="SELECT * FROM T_PRINTINFO_"+year+" WHERE PBMC = '"+sTabSheet.Trim().Replace("'","''")+"'";
			string table = "T_PRINTINFO";
			OleDataAcc oAcc=new OleDataAcc(ConstString.p_sConn);
			DataSet ds=oAcc.GetDataSet(sql,table);
			// The error is only logged, and the DataSet is returned either way.
			if(oAcc.ErroMessage.Trim()!="")
			{
				clsLog.WriteLog(oAcc);
			}
			oAcc.Dispose();
			oAcc=null;

			return ds;
		}

		/// <summary>
		/// 设置表格输出格式
		/// </summary>
		/// <param name="sTabSheets">表名称</param>
		/// <returns>成功与否</returns>
		public bool SavePrintSet(string[] sTabSheets,DataSet ds,string year)
		{	
			CheckYear(year);
			bool bb;
			string sql1="";
			foreach(string aa in sTabSheets)
			{
				sql1+=aa==null ? aa : aa.Replace("'","''");
				sql1+=",";
			}

			// Drops the trailing comma, and the replacement turns the list into quoted items:
			// sheets A and B give "A,B" and then in( 'A','B').
			sql1=sql1.Substring(0,sql1.Length-1);
			if(sql1.IndexOf(",")>0)
			{
				sql1=sql1.Replace(",","','");
			}
		

			string sql="SELECT * FROM T_PRINTINFO_"+year+"  WHERE PBMC in( '"+sql1.Trim()+"')";
			string table = "T_PRINTINFO";
			OleDataAcc oAcc=new OleDataAcc(ConstString.p_sConn);
			DataSet h=oAcc.GetDataSet(sql,table);
			if(oAcc.ErroMessage.Trim()!="")
			{
				clsLog.WriteLog(oAcc);
				oAcc.Dispose();
				oAcc=null;

				return false;
			}
			// The key on PBMC lets Rows.Find match each sheet, and it requires the stored PBMC
			// values to be unique.
			h.Tables[0].PrimaryKey=new DataColumn[] {h.Tables[0].Columns["PBMC"]};
			object[] parentobj=new object[1];

			foreach(string cc in sTabSheets)
			{
				parentobj[0]=cc;

				// The caller's first template row is relabelled for each sheet, so after the loop
				// ds holds the last sheet's name.
				ds.Tables[0].Rows[0]["PBMC"]=cc;

				DataRow drr=h.Tables[0].Rows.Find(parentobj);
				if(drr==null)
				{
					// LoadDataRow with false leaves the new row pending, so the update below
					// inserts it. An existing row is overwritten column by column by position,
					// which requires ds to have the same column order as the table.
					h.Tables[0].LoadDataRow(ds.Tables[0].Rows[0].ItemArray,false);
				}
				else
				{
					for(int i=0;i<ds.Tables[0].Columns.Count;i++)
					{

						drr[i]=ds.Tables[0].Rows[0][i];
					}
				}
			}

			bb = oAcc.UpDateDataSet(h,sql,table);

			if(oAcc.ErroMessage.Trim()!="")
			{
				CommonLib.clsLog.WriteLog(oAcc);
			}
			oAcc.Dispose();
			oAcc=null;

			return bb;
		}



		/// <summary>
		/// 设置表格输出格式
		/// </summary>
		/// <param name="sTabSheet">表名称</param>
		/// <returns>成功与否</returns>
		public bool SavePrintSet(string sTabSheet,DataSet ds,string year)
		{	
			CheckYear(year);
			string sql="SELECT * FROM T_PRINTINFO_"+year;
			string table = "T_PRINTINFO";
			OleDataAcc oAcc=new OleDataAcc(ConstString.p_sConn);
			// Saves every pending change in ds against a select of the whole year's table.
			bool b = oAcc.UpDateDataSet(ds,sql,table);
			if(oAcc.ErroMessage.Trim()!="")
			{
				CommonLib.clsLog.WriteLog(oAcc);
			}
			oAcc.Dispose();
			oAcc=null;

			return b;
		}

		private static void CheckYear(string year)
		{
			if(year==null || year.Length==0)
			{
				throw new ArgumentException("年份格式不正确。","year");
			}
			foreach(char c in year)
			{
				if(c<'0' || c>'9')
				{
					throw new ArgumentException("年份格式不正确。","year");
				}
			}
		}
	}
}
