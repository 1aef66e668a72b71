/*
 * Produces monthly subsidy statistics and per-department subsidy listings as DataTables, and
 * forwards single-customer subsidy lookups and pre-deposits to data-access classes. Each report
 * method first calls CreatTable with its id to add columns to one instance table. It then copies
 * rows from a data-access DataSet into that table, parsing counts and amounts from text. Columns
 * are only ever added, so each report method works once per Subsidy instance; a repeat call adds
 * duplicate column names and throws. An empty monthly result becomes a single zero row, whereas
 * LoadCustomerByDept returns a new empty table.
 */
using System;
using System.Data;

using AlviRia.DataModel;

namespace AlviRia.BLL
{
	/// <summary>
	/// Subsidy 的摘要说明。
	/// </summary>
	public class Subsidy
	{
		/// <summary>
		/// Filled by LoadCustomerByDept using layout 1 of CreatTable.
		/// </summary>
		DataTable TermTable=new DataTable();
		private REC_SUBSIDY_NOT_PUTOUT putout=new REC_SUBSIDY_NOT_PUTOUT();//未发卡补贴信息
		/// <summary>
		/// Supplies the prefix placed before each department name in LoadCustomerByDept.
		/// </summary>
		ReportRpt Rpt=new ReportRpt();
		DataTable SubsidyMontnPlanChange=new DataTable();
		DataTable SubsidyMontnPlan=new DataTable();
		REC_SUBSIDY_MONTH_PLAN plan=new REC_SUBSIDY_MONTH_PLAN();//补助计划信息
		DataTable SubsidyMontnTab=new DataTable();
		/// <summary>
		/// Filled by GetSubsidyMonth using layout 2.
		/// </summary>
		DataTable SubsidyTab=new DataTable();
		REC_SUBSIDY_PUTOUT SubsidyPutOut=new REC_SUBSIDY_PUTOUT();//已发卡补贴信息
		public Subsidy()
		{
		}

		/// <summary>
		/// 月补助交易统计（存到DataTable中）
		/// </summary>
		/// <param name="Month">月份标志</param>
		public DataTable GetSubsidyMonthDS(String Month)
		{
			// Runs before the try, so a duplicate-column failure on a second call is not
			// rewrapped.
			CreatTable(3);
			DataSet ds=new DataSet();
			try
			{
				plan.GETSUBSIDYMONTHDS(Month,ref ds);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);			
			}
			
			//给SubsidyMontnTab赋值
			if(ds.Tables[0].Rows.Count>0)
			{
				// Columns 1 to 7 hold current figures in count-then-amount order, while 8 to 13
				// hold previous figures with the amount first. That is why the previous counts
				// read odd indexes and the previous amounts read even ones. Column 0 is not read.
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					DataRow dr=SubsidyMontnTab.NewRow();
					dr["cardtype"]=int.Parse(ds.Tables[0].Rows[i][1].ToString());
					dr["planno"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["planmn"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["putno"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());	
					dr["putmn"]=decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
					dr["notputno"]=int.Parse(ds.Tables[0].Rows[i][6].ToString());	
					dr["notputmn"]=decimal.Parse(ds.Tables[0].Rows[i][7].ToString());
					dr["preplanno"]=int.Parse(ds.Tables[0].Rows[i][9].ToString());
					dr["preplanmn"]=decimal.Parse(ds.Tables[0].Rows[i][8].ToString());
					dr["preputno"]=int.Parse(ds.Tables[0].Rows[i][11].ToString());	
					dr["preputmn"]=decimal.Parse(ds.Tables[0].Rows[i][10].ToString());
					dr["prenotputno"]=int.Parse(ds.Tables[0].Rows[i][13].ToString());	
					dr["prenotputmn"]=decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
					SubsidyMontnTab.Rows.Add(dr);
					
				}
				
			}
			else
			{
				// An empty month still yields one all-zero row, so the report always has a row.
				DataRow dr=SubsidyMontnTab.NewRow();
				dr["cardtype"]=0;
				dr["planno"]=0;
				dr["planmn"]=0;
				dr["putno"]=0;
				dr["putmn"]=0;
				dr["notputno"]=0;
				dr["notputmn"]=0;
				dr["preplanno"]=0;
				dr["preplanmn"]=0;
				dr["preputno"]=0;
				dr["preputmn"]=0;
				dr["prenotputno"]=0;
				dr["prenotputmn"]=0;
				SubsidyMontnTab.Rows.Add(dr);
			}

			return  SubsidyMontnTab;
		}

		
		/// <summary>
		/// Scans every row without stopping at a match and returns true if any row's column 0
		/// parses to CardType. An empty table gives false, and non-numeric text throws
		/// FormatException.
		/// </summary>
		public bool IsExit(DataSet ds,int CardType)
		{
			bool temp=false;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				if(int.Parse(ds.Tables[0].Rows[i][0].ToString())==CardType)
				{
					temp=true;
				}
			}
			return temp;
		}
		/// <summary>
		/// 月补助发放统计
		/// </summary>
		/// <param name="Month">月份标志</param>
		public DataTable GetSubsidyMonth(String Month)
		{
			CreatTable(2);
			DataSet dsout=new DataSet();
			DataSet dsnot=new DataSet();
			DataSet dsplan=new DataSet();
			
			try
			{
				// Each result is read per card type as column 0 card type, 1 amount, 2 count.
				SubsidyPutOut.GETSUBSIDYMONTHDS(Month,0,ref dsplan);//总数
				SubsidyPutOut.GETSUBSIDYMONTHDS(Month,1,ref dsout);//已发卡			
				SubsidyPutOut.GETSUBSIDYMONTHDS(Month,2,ref dsnot);//未发卡

				if(dsplan.Tables[0].Rows.Count>0)
				{
					// One output row is built per plan row, and the issued and not-issued figures
					// are matched to it by card type; a type missing from either result gets
					// zeros. Example: plan row (2, 300, 10), issued row (2, 200, 7) and no
					// not-issued row for type 2 give 2, 300, 10, 200, 7, 0, 0.
					for(int i=0;i<dsplan.Tables[0].Rows.Count;i++)
					{
						DataRow dr=SubsidyTab.NewRow();
						dr["cardtype"]=int.Parse(dsplan.Tables[0].Rows[i][0].ToString());
						dr["subsidyfareplan"]=decimal.Parse(dsplan.Tables[0].Rows[i][1].ToString());
						dr["countplan"]=int.Parse(dsplan.Tables[0].Rows[i][2].ToString());
						int CardType=int.Parse(dsplan.Tables[0].Rows[i][0].ToString());
						if(dsout.Tables[0].Rows.Count>0)
						{
							if(IsExit(dsout,CardType))
							{
								// If several rows share the card type, the last one wins, because
								// the loop does not stop at a match.
								for(int j=0;j<dsout.Tables[0].Rows.Count;j++)
								{
									if(int.Parse(dsout.Tables[0].Rows[j][0].ToString())==CardType)
									{
										dr["subsidyfareout"]=decimal.Parse(dsout.Tables[0].Rows[j][1].ToString());
										dr["countout"]=int.Parse(dsout.Tables[0].Rows[j][2].ToString());
									}
								}
							}
							else
							{
								dr["subsidyfareout"]=0;
								dr["countout"]=0;
							}
						}
						else
						{
							dr["subsidyfareout"]=0;
							dr["countout"]=0;
						}

						if(dsnot.Tables[0].Rows.Count>0)
						{
							
							if(IsExit(dsnot,CardType))
							{
								for(int k=0;k<dsnot.Tables[0].Rows.Count;k++)
								{
									if(int.Parse(dsnot.Tables[0].Rows[k][0].ToString())==CardType)
									{
										dr["subsidyfarenot"]=decimal.Parse(dsnot.Tables[0].Rows[k][1].ToString());
										dr["countnot"]=int.Parse(dsnot.Tables[0].Rows[k][2].ToString());
									}
								}
							}
							else
							{
								dr["subsidyfarenot"]=0;
								dr["countnot"]=0;
							}
						}
						else
						{
							dr["subsidyfarenot"]=0;
							dr["countnot"]=0;
						}
						SubsidyTab.Rows.Add(dr);
					
					}
		
				}
				else
				{
					// With no plan rows, a single zero row is returned, with card type 0 included.
					DataRow dr=SubsidyTab.NewRow();
					dr["subsidyfareplan"]=0;
					dr["countplan"]=0;
					dr["subsidyfareout"]=0;
					dr["countout"]=0;
					dr["cardtype"]=0;
					dr["subsidyfarenot"]=0;
					dr["countnot"]=0;
					SubsidyTab.Rows.Add(dr);
				}
				
				return SubsidyTab;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		
        

		/// <summary>
		/// Each id adds columns to a different table: 1 TermTable, 2 SubsidyTab, 3 SubsidyMontnTab,
		/// 4 SubsidyMontnPlan, 5 SubsidyMontnPlanChange. Other ids add nothing.
		/// </summary>
		public void CreatTable(int id)
		{


			if(id==1)
			{
				TermTable.Columns.Add("custdept",System.Type.GetType("System.String"));
				TermTable.Columns.Add("name",System.Type.GetType("System.String"));
				TermTable.Columns.Add("bankcardno",System.Type.GetType("System.String"));
				TermTable.Columns.Add("cardtype",System.Type.GetType("System.Int32"));
				TermTable.Columns.Add("sumfare",System.Type.GetType("System.Decimal"));
				TermTable.Columns.Add("oddfare",System.Type.GetType("System.Decimal"));
				TermTable.Columns.Add("opendt",System.Type.GetType("System.String"));
				TermTable.Columns.Add("status",System.Type.GetType("System.String"));
				TermTable.Columns.Add("outid",System.Type.GetType("System.String"));
				TermTable.Columns.Add("nousedate",System.Type.GetType("System.String"));
				TermTable.Columns.Add("cardsn",System.Type.GetType("System.String"));
			}

			if(id==2)
			{
				SubsidyTab.Columns.Add("cardtype",System.Type.GetType("System.Int32"));
				SubsidyTab.Columns.Add("subsidyfareplan",System.Type.GetType("System.Decimal"));
				SubsidyTab.Columns.Add("countplan",System.Type.GetType("System.Int32"));
				
				SubsidyTab.Columns.Add("subsidyfareout",System.Type.GetType("System.Decimal"));
				SubsidyTab.Columns.Add("countout",System.Type.GetType("System.Int32"));
				SubsidyTab.Columns.Add("subsidyfarenot",System.Type.GetType("System.Decimal"));
				SubsidyTab.Columns.Add("countnot",System.Type.GetType("System.Int32"));
			}
			if(id==3)
			{
				SubsidyMontnTab.Columns.Add("cardtype",System.Type.GetType("System.Int32"));
				SubsidyMontnTab.Columns.Add("planno",System.Type.GetType("System.Int32"));
				SubsidyMontnTab.Columns.Add("planmn",System.Type.GetType("System.Decimal"));
				SubsidyMontnTab.Columns.Add("putno",System.Type.GetType("System.Int32"));
				SubsidyMontnTab.Columns.Add("putmn",System.Type.GetType("System.Decimal"));
				SubsidyMontnTab.Columns.Add("notputno",System.Type.GetType("System.Int32"));
				SubsidyMontnTab.Columns.Add("notputmn",System.Type.GetType("System.Decimal"));
				SubsidyMontnTab.Columns.Add("preplanno",System.Type.GetType("System.Int32"));
				SubsidyMontnTab.Columns.Add("preplanmn",System.Type.GetType("System.Decimal"));
				SubsidyMontnTab.Columns.Add("preputno",System.Type.GetType("System.Int32"));
				SubsidyMontnTab.Columns.Add("preputmn",System.Type.GetType("System.Decimal"));
				SubsidyMontnTab.Columns.Add("prenotputno",System.Type.GetType("System.Int32"));
				SubsidyMontnTab.Columns.Add("prenotputmn",System.Type.GetType("System.Decimal"));
			}

			if(id==4)
			{
				SubsidyMontnPlan.Columns.Add("name",System.Type.GetType("System.String"));
				SubsidyMontnPlan.Columns.Add("outid",System.Type.GetType("System.String"));
				SubsidyMontnPlan.Columns.Add("custdept",System.Type.GetType("System.String"));
				SubsidyMontnPlan.Columns.Add("subsidyfare",System.Type.GetType("System.Decimal"));
				SubsidyMontnPlan.Columns.Add("count",System.Type.GetType("System.Int32"));
			}

			if(id==5)
			{
				SubsidyMontnPlanChange.Columns.Add("name",System.Type.GetType("System.String"));
				SubsidyMontnPlanChange.Columns.Add("outid",System.Type.GetType("System.String"));
				SubsidyMontnPlanChange.Columns.Add("cardtype",System.Type.GetType("System.Int32"));
				SubsidyMontnPlanChange.Columns.Add("subsidyfare",System.Type.GetType("System.Decimal"));
				SubsidyMontnPlanChange.Columns.Add("newcardtype",System.Type.GetType("System.Int32"));
				SubsidyMontnPlanChange.Columns.Add("newsubsidyfare",System.Type.GetType("System.Decimal"));
				SubsidyMontnPlanChange.Columns.Add("addfare",System.Type.GetType("System.Decimal"));
				SubsidyMontnPlanChange.Columns.Add("redfare",System.Type.GetType("System.Decimal"));
				SubsidyMontnPlanChange.Columns.Add("count",System.Type.GetType("System.Int32"));

			}


		}
		public DataTable LoadCustomerByDept(String dept,String dt1,String dt2,String rab)
		{
			CreatTable(1);
			try
			{
				Convert.ToDecimal(dept.Length);
				DataSet ds=new DataSet();

				// rab "1" selects query mode 1. Any other non-null value selects mode 2, which
				// maps different source columns and also fills nousedate and cardsn.
				if(rab.Equals("1"))
				{
					putout.PROC_Subsidy_not_putoutDS(
						dept,1,"111111111111111111",dt1,dt2,ref ds);

					// With no rows, a new table with no columns is returned rather than TermTable,
					// so callers must handle both shapes.
					if(ds.Tables[0].Rows.Count==0)
					{
						DataTable dt=new DataTable();
						return dt;
					}

					// Fetched once per call and prefixed to every department name.
					string sysname=Rpt.SysName();

					for(int i=0;i<ds.Tables[0].Rows.Count;i++)
					{

						DataRow dr=TermTable.NewRow();
						dr["custdept"]=sysname+ds.Tables[0].Rows[i]["custdept"].ToString();
						dr["name"]=ds.Tables[0].Rows[i]["name"].ToString();
						// Text is assigned to the typed cardtype and sumfare columns, which
						// convert it, so text that is not a number makes the assignment fail.
						dr["cardtype"]=ds.Tables[0].Rows[i]["cardtype"].ToString();
						dr["sumfare"]=ds.Tables[0].Rows[i]["subsidyfare"].ToString();
						dr["bankcardno"]=ds.Tables[0].Rows[i]["cardsf"].ToString();
						// Keeps the first nine characters of the month text; shorter text throws
						// ArgumentOutOfRangeException, which escapes through the catch.
						dr["opendt"]=ds.Tables[0].Rows[i]["MONTH"].ToString().Substring(0,9);
						dr["outid"]=ds.Tables[0].Rows[i]["outid"].ToString();
						dr["status"]=ds.Tables[0].Rows[i]["status"].ToString();
						TermTable.Rows.Add(dr);
					}
					return TermTable;
				}
				else
				{

					putout.PROC_Subsidy_not_putoutDS(
						dept,2,"111111111111111111",dt1,dt2,ref ds);

					if(ds.Tables[0].Rows.Count==0)
					{
						DataTable dt=new DataTable();
						return dt;
					}
					string sysname=Rpt.SysName();

					for(int i=0;i<ds.Tables[0].Rows.Count;i++)
					{

						DataRow dr=TermTable.NewRow();
						dr["custdept"]=sysname+ds.Tables[0].Rows[i]["custdept"].ToString();
						dr["name"]=ds.Tables[0].Rows[i]["name"].ToString();
						dr["cardtype"]=ds.Tables[0].Rows[i]["cardtype"].ToString();
						// Mode 2 takes the amount from subsidy and the bankcardno value from
						// statname. It also fills nousedate from putoutdt, cut to nine characters
						// like the month, and cardsn from termid. oddfare is not set in either
						// mode.
						dr["sumfare"]=ds.Tables[0].Rows[i]["subsidy"].ToString();
						dr["bankcardno"]=ds.Tables[0].Rows[i]["statname"].ToString();
						dr["opendt"]=ds.Tables[0].Rows[i]["MONTH"].ToString().Substring(0,9);
						dr["outid"]=ds.Tables[0].Rows[i]["outid"].ToString();
						dr["nousedate"]=ds.Tables[0].Rows[i]["putoutdt"].ToString().Substring(0,9);
						dr["cardsn"]=ds.Tables[0].Rows[i]["termid"].ToString();
						dr["status"]=ds.Tables[0].Rows[i]["status"].ToString();
						
						TermTable.Rows.Add(dr);
					}
					return TermTable;

				}

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// 月补助变更统计
		/// </summary>
		/// <param name="Month">月份标志</param>
		public DataTable GetSubsidyMonthPlanChange(String Month)
		{
			CreatTable(5);
			DataSet ds=new DataSet();
			try
			{
				plan.GETSUBSIDYMONTHPLANCHANGEDS(Month,ref ds);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);			
			}
			
			//给SubsidyMontnPlanChange赋值
			if(ds.Tables[0].Rows.Count>0)
			{
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					DataRow dr=SubsidyMontnPlanChange.NewRow();
					dr["name"]=ds.Tables[0].Rows[i][0].ToString();
					dr["outid"]=ds.Tables[0].Rows[i][1].ToString();
					dr["cardtype"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["subsidyfare"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["newcardtype"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());
					dr["newsubsidyfare"]=decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
					// Splits the change into an increase or a decrease, using column 3 as the old
					// fare and column 5 as the new fare. Example: 120 to 150 gives addfare 30 and
					// redfare 0; 150 to 120 gives addfare 0 and redfare 30; equal fares give 0 for
					// both.
					if(decimal.Parse(ds.Tables[0].Rows[i][3].ToString())>=decimal.Parse(ds.Tables[0].Rows[i][5].ToString()))
					{
						dr["addfare"]=0;
						dr["redfare"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString())-decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
					}
					else
					{
						dr["addfare"]=decimal.Parse(ds.Tables[0].Rows[i][5].ToString())-decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
						dr["redfare"]=0;
					}
					// Each change row counts as 1, so summing count gives the number of change
					// rows.
					dr["count"]=1;
					
					SubsidyMontnPlanChange.Rows.Add(dr);
					
				}
				
			}
			else
			{
				DataRow dr=SubsidyMontnPlanChange.NewRow();
				dr["name"]="";
				dr["outid"]="";
				dr["cardtype"]=0;
				dr["subsidyfare"]=0;
				dr["newcardtype"]=0;
				dr["newsubsidyfare"]=0;
				dr["addfare"]=0;
				dr["redfare"]=0;
				// The placeholder row for an empty result has count 0, so a sum of count
				// reports no changes for an empty month.
				dr["count"]=0;
				SubsidyMontnPlanChange.Rows.Add(dr);
			}

			return  SubsidyMontnPlanChange;
		}
		
		/// <summary>
		/// 按客户查询未发卡补贴信息（存到DataSet中）
		/// </summary>
		/// <param name="CUSTOMERID">客户内码</param>
		/// <param name="BEGINDT">起始日期</param>
		public long GetSubsidyNotPutout(decimal CUSTOMERID,String BEGINDT,ref DataSet ds)
		{
			// A local instance, separate from the putout field.
			REC_SUBSIDY_NOT_PUTOUT putout=new REC_SUBSIDY_NOT_PUTOUT();
			try
			{
				putout.PROC_GETSUBSIDYNOTPUTOUTDS(CUSTOMERID,BEGINDT,ref ds);
				// Returns 0 on success, and any failure is rethrown as a plain Exception carrying
				// only the message, so callers never see a non-zero result.
				return 0;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}


		
		/// <summary>
		/// 按客户未发卡补贴预存
		/// </summary>
		/// <param name="CUSTOMERID">客户内码</param>
		/// <param name="OPDT">操作日期</param>
		/// <param name="SUMFARE">金额</param>
		/// <param name="ODDFAREPRE">原预存余额</param>
		/// <param name="ODDFARE">原余额</param>
		/// <param name="OPFARE">操作费</param>
		/// <param name="MNGFARE">管理费</param>
		/// <param name="ACCCODE">会计代码</param>
		/// <param name="DSCRP">描述符</param>
		/// <param name="CARDSN">卡内序列号</param>
		/// <param name="OPCOUNT">操作累计次数</param>
		/// <param name="TERMID">终端号</param>
		/// <param name="EMPCODE">操作员工号</param>
		/// <param name="EMPCARDNO">操作员卡号</param>
		/// <param name="MEALID">餐次标志</param>
		/// <param name="MENUID">菜谱号</param>
		/// <param name="MENUNUM">菜谱价</param>
		/// <param name="COLLECTDT">结帐日期</param>
		/// <param name="MONTH">归属月份</param>
		/// <param name="RECNO">校对号</param>
		/// <param name="RESTORE">恢复标志</param>
		/// <param name="MSG">返回信息</param>
		/// <param name="RET">返回标志</param>
		public long ProcSubsidyPre(decimal CUSTOMERID,String OPDT,decimal SUMFARE,decimal ODDFAREPRE,decimal ODDFARE,decimal OPFARE,decimal MNGFARE,String ACCCODE,String DSCRP,decimal CARDSN,decimal OPCOUNT,decimal TERMID,String EMPCODE,decimal EMPCARDNO,decimal MEALID,String MENUID,decimal MENUNUM,String COLLECTDT,String MONTH,decimal RECNO,decimal RESTORE,ref String MSG,ref decimal RET)
		{
			REC_CUST_ACC acc=new REC_CUST_ACC();
			try
			{
				// The zero before CUSTOMERID and the three zeros after MENUNUM are fixed by this
				// method. The outcome text and status come back through MSG and RET, not through
				// the return value.
				acc.PROCESSSUBSIDYREC(0,CUSTOMERID,OPDT,SUMFARE,ODDFAREPRE,ODDFARE,OPFARE,MNGFARE,ACCCODE,DSCRP,
						CARDSN,OPCOUNT,TERMID,EMPCODE,EMPCARDNO,MEALID,MENUID,MENUNUM,0,0,0,COLLECTDT,MONTH,RECNO,RESTORE,
					ref MSG,ref RET);
				return 0;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		/// <summary>
		/// 按客户查询已发卡补贴信息（存到DataSet中）
		/// </summary>
		/// <param name="CUSTOMERID">客户内码</param>
		/// <param name="BEGINDT">起始日期</param>
		/// <param name="ENDDT">结束日期</param>
		public long GetSubsidyPutout(decimal CUSTOMERID,String BEGINDT,String ENDDT,ref DataSet ds)
		{
			REC_SUBSIDY_PUTOUT putout=new REC_SUBSIDY_PUTOUT();
			try
			{
				// Fills ds by reference for the customer and date range; when this returns
				// normally the result is always 0.
				putout.GetByCustIDDateDS(CUSTOMERID,BEGINDT,ENDDT,ref ds);
				return 0;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

	}
}
