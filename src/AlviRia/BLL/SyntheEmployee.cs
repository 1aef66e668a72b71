/*
 * Fetches operator transaction records between two dates for one employee or for all employees
 * through BASE_EMP procedures, with the type code selecting the kind of record. Each query has an
 * overload that also hands the result to Count, which turns it into a record count, an amount
 * total and a fare total.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Web.UI.WebControls;
using AlviRia.DataModel ;
using AlviRia.Utili;

namespace AlviRia.BLL
{
	/// <summary>
	/// SyntheEmployee 的摘要说明。
	/// </summary>
	public class SyntheEmployee
	{
		public SyntheEmployee()
		{
		}
		/// <summary>
		/// All three outputs start at zero, each record adds one to dealNO, and the type picks the
		/// sums. Type 1 adds NEWMN to the amount and OPFARE to the fare; 2, 3 and 9 add OPFARE to
		/// the amount; 4 adds correctfare; 5 and 6 add OPFARE to the fare; 7 adds RENEWMN and
		/// OPFARE. Type 8 or an unlisted type leaves all three at zero. Type 1 rows with NEWMN 50
		/// and 30 and OPFARE 1 and 2 give 2, 80 and 3.
		/// </summary>
		private void Count(DataSet ds,int type,ref decimal dealNO,ref decimal dealMN,ref decimal dealFARE)
		{
			dealNO = 0;
			dealMN = 0;
			dealFARE = 0;
			// An empty first table keeps the zeros, while a set with no table throws on Tables[0].
			if (ds.Tables[0].Rows.Count>0) 
			{
				if (type == 1) 
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++) 
					{
						dealNO ++;
						dealMN = dealMN + decimal.Parse(ds.Tables[0].Rows[i]["NEWMN"].ToString());
						dealFARE = dealFARE + decimal.Parse(ds.Tables[0].Rows[i]["OPFARE"].ToString());
					}
				}
				if (type == 2) 
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++) 
					{
						dealNO ++;
						dealMN = dealMN + decimal.Parse(ds.Tables[0].Rows[i]["OPFARE"].ToString());
					}
				}
				if (type == 3) 
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++) 
					{
						dealNO ++;
						dealMN = dealMN + decimal.Parse(ds.Tables[0].Rows[i]["OPFARE"].ToString());
					}
				}
				if (type == 4) 
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++) 
					{
						dealNO ++;
						dealMN = dealMN + decimal.Parse(ds.Tables[0].Rows[i]["correctfare"].ToString());
					}
				}
				if (type == 5) 
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++) 
					{
						dealNO ++;
						dealFARE = dealFARE + decimal.Parse(ds.Tables[0].Rows[i]["OPFARE"].ToString());
					}
				}
				if (type == 6) 
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++) 
					{
						dealNO ++;
						dealFARE = dealFARE + decimal.Parse(ds.Tables[0].Rows[i]["OPFARE"].ToString());
					}
				}
				if (type == 7) 
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++) 
					{
						dealNO ++;
						dealMN = dealMN + decimal.Parse(ds.Tables[0].Rows[i]["RENEWMN"].ToString());
						dealFARE = dealFARE + decimal.Parse(ds.Tables[0].Rows[i]["OPFARE"].ToString());
					}
				}
				if (type == 8) 
				{
				}
				if (type == 9) 
				{
					for(int i=0;i<ds.Tables[0].Rows.Count;i++) 
					{
						dealNO ++;
						dealMN = dealMN + decimal.Parse(ds.Tables[0].Rows[i]["OPFARE"].ToString());
					}
				}
			}
		}
		public DataSet SyntheByEmployee(string empCode,string startDate,string endDate, int type)
		{
			DataSet ds = new DataSet();
			string errMsg="" ;
			decimal MAXRC = 0;
			try 
			{
				BASE_EMP Emp= new BASE_EMP();
				Emp.PROC_QUERYBYEMPDS(empCode, startDate,endDate, type, ref errMsg, ref MAXRC, ref ds);
			}
			catch(Exception ex) 
			{
				throw new Exception(ex.Message);
			}
			return ds;
		}
		/// <summary>
		/// Any values the caller passes in are overwritten, since Count zeroes them first.
		/// </summary>
		public DataSet SyntheByEmployee(string empCode,string startDate,string endDate, int type, ref decimal dealNO, ref decimal dealMN, ref decimal dealFARE)
		{
			DataSet ds = new DataSet();
			string errMsg="" ;
			decimal MAXRC = 0;
			try 
			{
				BASE_EMP Emp= new BASE_EMP();
				Emp.PROC_QUERYBYEMPDS(empCode, startDate,endDate, type, ref errMsg, ref MAXRC, ref ds);
				Count(ds,type,ref dealNO,ref dealMN,ref dealFARE);
			}
			catch(Exception ex) 
			{
				throw new Exception(ex.Message);
			}
			return ds;
		}
		/// <summary>
		/// Takes no employee code; otherwise it follows SyntheByEmployee.
		/// </summary>
		public DataSet SyntheAll(string startDate,string endDate, int type)
		{
			DataSet ds = new DataSet();
			string errMsg="" ;
			decimal MAXRC = 0;
			try 
			{
				BASE_EMP Emp= new BASE_EMP();
				Emp.PROC_QUERYALLDS(startDate,endDate, type, ref errMsg, ref MAXRC, ref ds);
			}
			catch(Exception ex) 
			{
				throw new Exception(ex.Message);
			}
			return ds;
		}
		public DataSet SyntheAll(string startDate,string endDate, int type, ref decimal dealNO, ref decimal dealMN, ref decimal dealFARE )
		{
			DataSet ds = new DataSet();
			string errMsg="" ;
			decimal MAXRC = 0;
			try 
			{
				BASE_EMP Emp= new BASE_EMP();
				Emp.PROC_QUERYALLDS(startDate,endDate, type, ref errMsg, ref MAXRC, ref ds);
				Count(ds,type,ref dealNO,ref dealMN,ref dealFARE);
			}
			catch(Exception ex) 
			{
				throw new Exception(ex.Message);
			}
			return ds;
		}
	}
}
