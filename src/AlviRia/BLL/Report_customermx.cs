/*
 * Builds a customer-activity report for a department and a date range. A stored-procedure query
 * fills a raw DataSet, a column layout is chosen for the activity type, and each raw row is copied
 * by column position into the shared QueryTable. While copying, it counts rows into CustomerCount
 * and sums amounts into OpFare and OddFare. For some types it also looks up per-row fees by
 * account code and operator names. CX_SyntheAll drives the order: query, then CreatTable, then
 * FillDSAll, and it returns QueryTable inside a new DataSet.
 */
using System;
using System.Data;
using AlviRia.DataModel;
using AlviRia.Eums;

namespace AlviRia.BLL
{
	/// <summary>
	/// Report_customermx 的摘要说明。
	/// </summary>
	public class Report_customermx
	{
		/// <summary>
		/// Used only by GetOPFARE to run the fee lookup procedure.
		/// </summary>
		BASE_EMP cust=new BASE_EMP();
		/// <summary>
		/// Shared by CreatTable and FillDSAll. Its columns must exist before FillDSAll writes cells
		/// by name, or those assignments throw.
		/// </summary>
		private DataTable QueryTable=new DataTable("QueryTable");
		public int CustomerCount;//客户数
		public decimal OpFare;//合计金额
		public decimal OddFare;//增值（包月）费
		/// <summary>
		/// EMPInfo and EMP are kept across CAT_CHECK_RECV rows instead of being created for each
		/// row, as GetEmpName does.
		/// </summary>
		private BASE_EMPInfo EMPInfo=new BASE_EMPInfo();
		private BASE_EMP EMP=new BASE_EMP();
		private REC_CASH_ACC RCA=new REC_CASH_ACC();
		/// <summary>
		/// baseCustomers runs the main query. For deposit rows it also loads the customer's name
		/// and outer ID into baseCustomersInfo.
		/// </summary>
		private BASE_CUSTOMERS baseCustomers=new BASE_CUSTOMERS();
		private BASE_CUSTOMERSInfo baseCustomersInfo=new BASE_CUSTOMERSInfo();
        private REC_CUST_ACC RecCustAcc=new REC_CUST_ACC();
		private REC_CUST_ACCInfo RecCustAccInfo=new REC_CUST_ACCInfo();
		
		public Report_customermx()
		{
		}
		/// <summary>
		/// Holds the operator code of the row currently being filled. Its value matters only inside
		/// FillDSAll.
		/// </summary>
		private string EMPCODE;
		private void CountDs(DataSet ds,int CXType)
		{
		//查询的时候赋给总额的值
			if (ds.Tables[0].Rows.Count==0)
			{
				CustomerCount=0;
				return ;
			}
			#region 新开&合同转卡
			if (CXType==(int)CustomerActType.CAT_NEWADD || CXType==(int)CustomerActType.CAT_UPCARD)
			{
				for (int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					CustomerCount++;//客户数
					OpFare=OpFare+decimal.Parse(ds.Tables[0].Rows[i][3].ToString());//合计金额
				}
			}
			#endregion
			#region 押金发票
			if (CXType==(int)CustomerActType.CAT_DEPOSIT || CXType==(int)CustomerActType.CAT_REMONEY || CXType==(int)CustomerActType.CAT_ERREMONEY)
			{
				for (int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					CustomerCount++;//客户数
					OpFare=OpFare+decimal.Parse(ds.Tables[0].Rows[i][2].ToString());//合计金额
					OddFare=OddFare+decimal.Parse(ds.Tables[0].Rows[i][3].ToString());//增值费
				}
			}
			#endregion
			#region 罚款&收费&补收&退预存款
			if (CXType==(int)CustomerActType.CAT_FINE|| CXType==(int)CustomerActType.CAT_CHARGE)
			{
				for (int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					CustomerCount++;//客户数
					OddFare=OddFare+decimal.Parse(ds.Tables[0].Rows[i][3].ToString());//增值费
				}
			}
			#endregion
		}
		/// <summary>
		/// At most one branch matches a given CXType. A type that matches none still returns a
		/// DataSet holding QueryTable, but that table has no columns or rows. Query exceptions are
		/// rethrown as plain Exceptions that carry only the message.
		/// </summary>
		public DataSet CX_SyntheAll(string strDEPTCODE,string SDate,string EDate,int CXType)
		{
			DataSet dsTemp=new DataSet();
			DataSet ds=new DataSet();
			
			try
			{
				baseCustomers.PROC_QUERYALL(strDEPTCODE,SDate,EDate,CXType,ref dsTemp);
			}
			catch(System.Exception ex1)
			{
				
				throw new Exception(ex1.Message);
			}
			if (CXType==(int)CustomerActType.CAT_NEWADD)
			{
				CreatTable((int)CustomerActType.CAT_NEWADD);
				FillDSAll(dsTemp,(int)CustomerActType.CAT_NEWADD);				
			}
			if (CXType==(int)CustomerActType.CAT_DEPOSIT)
			{
				CreatTable((int)CustomerActType.CAT_DEPOSIT);
				FillDSAll(dsTemp,(int)CustomerActType.CAT_DEPOSIT);				
			}
			if (CXType==(int)CustomerActType.CAT_REMONEY)
			{
				CreatTable((int)CustomerActType.CAT_REMONEY);
				FillDSAll(dsTemp,(int)CustomerActType.CAT_REMONEY);				
			}
			if (CXType==(int)CustomerActType.CAT_FINE)
			{
				CreatTable((int)CustomerActType.CAT_FINE);
				FillDSAll(dsTemp,(int)CustomerActType.CAT_FINE);				
			}
			if (CXType==(int)CustomerActType.CAT_CHARGE)
			{
				// Charge rows reuse the fine layout, which has every column the CAT_CHARGE branch
				// of FillDSAll writes.
				CreatTable((int)CustomerActType.CAT_FINE);
				FillDSAll(dsTemp,(int)CustomerActType.CAT_CHARGE);				
			}
			if (CXType==(int)CustomerActType.CAT_UPCARD)
			{
				CreatTable((int)CustomerActType.CAT_UPCARD);
				FillDSAll(dsTemp,(int)CustomerActType.CAT_UPCARD);				
			}
			//CAT_DFILE
			if (CXType==(int)CustomerActType.CAT_DFILE)
			{
				// Contract-change rows reuse the card-upgrade layout. Every column the CAT_DFILE
				// branch writes exists in it.
				CreatTable((int)CustomerActType.CAT_UPCARD);
				FillDSAll(dsTemp,(int)CustomerActType.CAT_DFILE);				
			}
			if (CXType==(int)CustomerActType.CAT_ERREMONEY)
			{
				CreatTable((int)CustomerActType.CAT_ERREMONEY);
				FillDSAll(dsTemp,(int)CustomerActType.CAT_ERREMONEY);				
			}
			if (CXType==(int)CustomerActType.CAT_CHECK_RECV)
			{
				// The literal 8 selects the CreatTable branch that tests TableID==8, which adds
				// the SUMFARE column the CAT_CHECK_RECV branch fills.
				CreatTable(8);//预存款退款申请
				FillDSAll(dsTemp,(int)CustomerActType.CAT_CHECK_RECV);				
			}
			if (CXType==(int)CustomerActType.CAT_CHG_CUST_STATUS)
			{
				CreatTable((int)CustomerActType.CAT_CHG_CUST_STATUS);//变坏帐
				FillDSAll(dsTemp,(int)CustomerActType.CAT_CHG_CUST_STATUS);				
			}
			if (CXType==(int)CustomerActType.CAT_TMP_CHG_CUST_STATUS)
			{
				CreatTable((int)CustomerActType.CAT_TMP_CHG_CUST_STATUS);//坏帐申请
				FillDSAll(dsTemp,(int)CustomerActType.CAT_TMP_CHG_CUST_STATUS);				
			}
			// QueryTable is an instance field, so every call works on the same table object;
			// nothing here clears its columns or rows.
			ds.Tables.Add(QueryTable);
			return ds;//DataSet

		}
		/// <summary>
		/// Runs the fee procedure for one reference number and account code. It returns the first
		/// cell of the first result row, or zero when no rows come back. decimal.Parse throws if
		/// that cell prints as empty or is not numeric.
		/// </summary>
		private decimal GetOPFARE(decimal Reffc,string Acccode)
		{
			decimal Result=new decimal(0);
			DataSet dsTemp=new DataSet();
			decimal Getff=0;
			try
			{
				cust.PROC_GETOPFAREDS(Reffc,Acccode,ref Getff,ref dsTemp);
				if (dsTemp.Tables[0].Rows.Count>0)
				{
					Result=decimal.Parse(dsTemp.Tables[0].Rows[0][0].ToString());
				}
			}
			catch(System.Exception ex1)
			{
				
				throw new Exception(ex1.Message);
			}
			return Result;
		}
		/// <summary>
		/// Every branch reads raw columns by position, so each one depends on the column order
		/// PROC_QUERYALL returns for that type. CustomerCount and OpFare start again from zero
		/// here, while OddFare is only ever added to.
		/// </summary>
		private void FillDSAll(DataSet ds,int TableID)
		{
		//将数据提取到表中
			CustomerCount=0;
			OpFare=new decimal(0);
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				DataRow dr=QueryTable.NewRow();
				decimal REFF=new decimal(0);
				decimal OPFAREDB=new decimal(0);
			//填入新开统计
				if (TableID==(int)CustomerActType.CAT_NEWADD)
				{
					// Column 6 is a reference number passed to GetOPFARE twice. The "309" lookup
					// fills NEWMN and OddFare, and the "301" lookup fills OPFARE and OpFare. For
					// example, results of 20 and 50 add 20 to OddFare and 50 to OpFare.
					REFF=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					OPFAREDB=GetOPFARE(REFF,"309");
					OddFare=OddFare+OPFAREDB;
					dr["NEWMN"]=OPFAREDB;
					OPFAREDB=GetOPFARE(REFF,"301");
					OpFare=OpFare+OPFAREDB;
					dr["OPFARE"]=OPFAREDB;
					dr["CUSTNAME"]=ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					// An empty card serial is stored as 0 instead of going to int.Parse, which
					// would throw on an empty string.
					if (ds.Tables[0].Rows[i][4].ToString()=="")
					{
						dr["CARDSN"]=0;	
					}
					else
					{
						dr["CARDSN"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());	
					}
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][3].ToString());
					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					//取接收员的姓名
					dr["EMPNAME"]=GetEmpName(EMPCODE);
					CustomerCount++;//客户数
				}
				if (TableID==(int)CustomerActType.CAT_DEPOSIT)
				{
					// Deposit rows carry only the internal customer ID in column 0, so the name
					// and outer ID come from a customer load.
					baseCustomersInfo.CUSTOMERID=decimal.Parse(ds.Tables[0].Rows[i][0].ToString());
					baseCustomers.Load(baseCustomersInfo);
					//客户名
					dr["CUSTNAME"]=baseCustomersInfo.NAME;
					//客户外部编号
					dr["CUSTOMERID"]=baseCustomersInfo.OUTID;
					//基本费
					dr["OPFARE"]=decimal.Parse(ds.Tables[0].Rows[i][1].ToString());
					//包月费
					dr["ODDFARE"]=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					//TERMID
					dr["TERMID"]=int.Parse(ds.Tables[0].Rows[i][3].ToString());
					
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					EMPCODE=ds.Tables[0].Rows[i][4].ToString();
					//取接收员的姓名
					dr["EMPNAME"]=GetEmpName(EMPCODE);
					CustomerCount++;//客户数
					// Only the base fee in column 1 is added to OpFare. The monthly fee in column
					// 2 is shown but not summed.
					OpFare=OpFare+decimal.Parse(ds.Tables[0].Rows[i][1].ToString());
				}
				if (TableID==(int)CustomerActType.CAT_REMONEY)
				{
					//客户名
					dr["CUSTNAME"]=ds.Tables[0].Rows[i][0].ToString();
					//客户外部编号
					dr["CUSTOMERID"]=ds.Tables[0].Rows[i][1].ToString();
					//基本费
					dr["OPFARE"]=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					//包月费
					dr["ODDFARE"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					//FQDID
					dr["TERMID"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][7].ToString());
					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					//取接收员的姓名
					dr["EMPNAME"]=GetEmpName(EMPCODE);
					CustomerCount++;//客户数
					// As with deposits, only the base fee, here in column 2, goes into OpFare.
					OpFare=OpFare+decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
				if (TableID==(int)CustomerActType.CAT_ERREMONEY)
				{
					//客户名
					dr["CUSTNAME"]=ds.Tables[0].Rows[i][0].ToString();
					//客户外部编号
					dr["CUSTOMERID"]=ds.Tables[0].Rows[i][1].ToString();
					//校正费
					dr["CORRECTFARE"]=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());
					EMPCODE=ds.Tables[0].Rows[i][3].ToString();
					//取接收员的姓名
					dr["EMPNAME"]=GetEmpName(EMPCODE);
					CustomerCount++;//客户数
					// The correction amount in column 2 is both displayed and added to OpFare.
					OpFare=OpFare+decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
				if (TableID==(int)CustomerActType.CAT_FINE)
				{
					// Fine and charge rows differ only in the account code given to GetOPFARE,
					// "303" or "304". The looked-up fee, not a raw column, becomes OPFARE and is
					// added to OpFare.
					REFF=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					//取罚款的费用
					OPFAREDB=GetOPFARE(REFF,"303");
					//将费填入表项
					dr["CUSTNAME"]=ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPFARE"]=OPFAREDB;
					dr["ODDFARE"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());
					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					//取接收员的姓名
					dr["EMPNAME"]=GetEmpName(EMPCODE);
					CustomerCount++;//客户数
					OpFare=OpFare+OPFAREDB;
				}
				if (TableID==(int)CustomerActType.CAT_CHARGE)
				{
					REFF=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					OPFAREDB=GetOPFARE(REFF,"304");
					dr["CUSTNAME"]=ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPFARE"]=OPFAREDB;
					dr["ODDFARE"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());
					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					//取接收员的姓名
					dr["EMPNAME"]=GetEmpName(EMPCODE);
					CustomerCount++;//客户数
					OpFare=OpFare+OPFAREDB;
				}
				if (TableID==(int)CustomerActType.CAT_UPCARD)
				{
					// Here the reference number is in column 8. The "310" lookup fills RENEWMN and
					// OddFare, and the "302" lookup fills OPFARE and OpFare.
					REFF=decimal.Parse(ds.Tables[0].Rows[i][8].ToString());
					OPFAREDB=GetOPFARE(REFF,"310");
					OddFare=OddFare+OPFAREDB;
					dr["RENEWMN"]=OPFAREDB;
					OPFAREDB=GetOPFARE(REFF,"302");
					dr["OPFARE"]=OPFAREDB;
					OpFare=OpFare+OPFAREDB;
					dr["CUSTNAME"]=ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					// The old card number and the card serial default to 0 when empty. The
					// CAT_DFILE branch below uses the same rule with the same column positions.
					if (ds.Tables[0].Rows[i][3].ToString()=="")
					{
						dr["CARDNO_OLD"]=0;
					}
					else
					{
						dr["CARDNO_OLD"]=int.Parse(ds.Tables[0].Rows[i][3].ToString());
					}
					if (ds.Tables[0].Rows[i][7].ToString()=="")
					{
						dr["CARDSN"]=0;	
					}
					else
					{
						dr["CARDSN"]=int.Parse(ds.Tables[0].Rows[i][7].ToString());	
					}
					dr["ODDFARE_OLD"]=decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					//取接收员的姓名
					dr["EMPNAME"]=GetEmpName(EMPCODE);
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					CustomerCount++;//客户数
				}
			//改合同
				if (TableID==(int)CustomerActType.CAT_DFILE)
				{
					//客户名
					dr["CUSTNAME"]=ds.Tables[0].Rows[i][0].ToString();
					//外部编号
					dr["CUSTOMERID"]=ds.Tables[0].Rows[i][1].ToString();
					//CARDNO
					dr["CARDNO"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					if (ds.Tables[0].Rows[i][3].ToString()=="")
					{
						dr["CARDNO_OLD"]=0;
					}
					else
					{
						dr["CARDNO_OLD"]=int.Parse(ds.Tables[0].Rows[i][3].ToString());
					}
					if (ds.Tables[0].Rows[i][7].ToString()=="")
					{
						dr["CARDSN"]=0;	
					}
					else
					{
						dr["CARDSN"]=int.Parse(ds.Tables[0].Rows[i][7].ToString());	
					}
					dr["ODDFARE_OLD"]=decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
					
					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					//取接收员的姓名
					dr["EMPNAME"]=GetEmpName(EMPCODE);
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					// Contract changes count customers but add nothing to OpFare or OddFare.
					CustomerCount++;//客户数
				}
				if (TableID==(int)CustomerActType.CAT_CHECK_RECV)
				{
					// The operator name comes from the shared EMP and EMPInfo fields rather than
					// from GetEmpName. Column 5 holds the operator code.
					EMPInfo.EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					EMP.Load(EMPInfo);
					
					//取空户姓名
					dr["CUSTNAME"]=ds.Tables[0].Rows[i][0].ToString();
					////取外部编号
					dr["CUSTOMERID"]=ds.Tables[0].Rows[i][1].ToString();
					////发生额
					dr["OPFARE"]=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
			
					////取发生日期
					dr["OPDT"]=DateTime.Parse(ds.Tables[0].Rows[i][3].ToString());
					////余额
					dr["SUMFARE"]=decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
					dr["EMPNAME"]=EMPInfo.EMPNAME;
					CustomerCount++;//客户数
					// OPFARE from column 2 is summed, while the balance in column 4 is only
					// displayed.
					OpFare=OpFare+decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					
				}
				if (TableID==(int)CustomerActType.CAT_CHG_CUST_STATUS)
				{
					// Status rows use lower-case column names. They neither count customers nor
					// add amounts, so CustomerCount stays 0 for these types.
					dr["custname"]=ds.Tables[0].Rows[i][0].ToString();
					dr["custoutid"]=ds.Tables[0].Rows[i][2].ToString();
					dr["custstatus"]=ds.Tables[0].Rows[i][1].ToString();
					// A column 3 value of "0" gives the female label. Any other value, including
					// an empty one, gives the male label.
					if (ds.Tables[0].Rows[i][3].ToString()=="0")
					{
						dr["custsex"]="女";
					}
					else
					{
						dr["custsex"]="男";
					}
				}
				if (TableID==(int)CustomerActType.CAT_TMP_CHG_CUST_STATUS)
				{
					dr["custname"]=ds.Tables[0].Rows[i][0].ToString();
					dr["custoutid"]=ds.Tables[0].Rows[i][2].ToString();
					dr["custstatus"]=ds.Tables[0].Rows[i][1].ToString();
					if (ds.Tables[0].Rows[i][3].ToString()=="0")
					{
						dr["custsex"]="女";
					}
					else
					{
						dr["custsex"]="男";
					}
				}
				QueryTable.Rows.Add(dr);
			}
		}
		/// <summary>
		/// Each branch adds columns to the shared QueryTable. DataTable rejects a duplicate column
		/// name, so calling this again on a table that already has these columns throws.
		/// </summary>
		private void CreatTable(int TableID)
		{
		//创建表头
			if (TableID==(int)CustomerActType.CAT_NEWADD)
			{
				QueryTable.Columns.Add("CUSTNAME");//客户名
				QueryTable.Columns.Add("CUSTOMERID");//外部编号
				QueryTable.Columns.Add("CARDNO",System.Type.GetType("System.Int32"));//IC卡号
				QueryTable.Columns.Add("NEWMN",System.Type.GetType("System.Decimal"));//开户维护费
				QueryTable.Columns.Add("OPFARE",System.Type.GetType("System.Decimal"));//基本费
				QueryTable.Columns.Add("CARDSN",System.Type.GetType("System.Int32"));//卡序列
				QueryTable.Columns.Add("OPDT",System.Type.GetType("System.DateTime"));//开户时间
				QueryTable.Columns.Add("EMPCODE");//操作员
				QueryTable.Columns.Add("EMPNAME");//操作员
			}
			if (TableID==(int)CustomerActType.CAT_DEPOSIT)
			{
				QueryTable.Columns.Add("CUSTNAME");			
				QueryTable.Columns.Add("CUSTOMERID");
				QueryTable.Columns.Add("OPFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("ODDFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("TERMID",System.Type.GetType("System.Int32"));					
				QueryTable.Columns.Add("OPDT",System.Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("EMPCODE");
				QueryTable.Columns.Add("EMPNAME");
			}
			if (TableID==(int)CustomerActType.CAT_REMONEY)
			{
				QueryTable.Columns.Add("CUSTNAME");
				QueryTable.Columns.Add("CUSTOMERID");
				QueryTable.Columns.Add("OPFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("ODDFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("TERMID",System.Type.GetType("System.Int32"));					
				QueryTable.Columns.Add("OPDT",System.Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("EMPCODE");
				QueryTable.Columns.Add("EMPNAME");
			}
			if (TableID==(int)CustomerActType.CAT_ERREMONEY)
			{
				QueryTable.Columns.Add("CUSTNAME");
				QueryTable.Columns.Add("CUSTOMERID");
				QueryTable.Columns.Add("CORRECTFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("OPDT",System.Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("EMPCODE");
				QueryTable.Columns.Add("EMPNAME");
			}
			if (TableID==(int)CustomerActType.CAT_FINE)
			{
				QueryTable.Columns.Add("CUSTNAME");
				QueryTable.Columns.Add("CUSTOMERID");
				QueryTable.Columns.Add("CARDNO",System.Type.GetType("System.Int32"));
				QueryTable.Columns.Add("OPFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("ODDFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("OPDT",System.Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("EMPCODE");
				QueryTable.Columns.Add("EMPNAME");
			}
			if (TableID==(int)CustomerActType.CAT_UPCARD)
			{
				QueryTable.Columns.Add("CUSTNAME");
				QueryTable.Columns.Add("CUSTOMERID");
				QueryTable.Columns.Add("CARDNO",System.Type.GetType("System.Int32"));//IC卡号
				QueryTable.Columns.Add("CARDNO_OLD",System.Type.GetType("System.Int32"));//原IC卡号
				QueryTable.Columns.Add("RENEWMN",System.Type.GetType("System.Decimal"));//包月费
				QueryTable.Columns.Add("OPFARE",System.Type.GetType("System.Decimal"));//基本费
				QueryTable.Columns.Add("ODDFARE_OLD",System.Type.GetType("System.Decimal"));//原包月费
				QueryTable.Columns.Add("EMPCODE");//操作员
				QueryTable.Columns.Add("OPDT",System.Type.GetType("System.DateTime"));//开户时间
				QueryTable.Columns.Add("CARDSN",System.Type.GetType("System.Int32"));//卡序列
				QueryTable.Columns.Add("EMPNAME");//操作员
			}
			// This branch is matched by the literal 8 that CX_SyntheAll passes for CAT_CHECK_RECV.
			if (TableID==8)//预存款退款申请
			{
				QueryTable.Columns.Add("CUSTNAME");
				QueryTable.Columns.Add("CUSTOMERID");
				QueryTable.Columns.Add("OPFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("OPDT",System.Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("SUMFARE",System.Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("EMPNAME");
			}
			if (TableID==(int)CustomerActType.CAT_CHG_CUST_STATUS)
			{
				QueryTable.Columns.Add("custname");
				QueryTable.Columns.Add("custoutid");
				QueryTable.Columns.Add("custstatus");
				QueryTable.Columns.Add("custsex");
			}
			if (TableID==(int)CustomerActType.CAT_TMP_CHG_CUST_STATUS)
			{
				QueryTable.Columns.Add("custname");
				QueryTable.Columns.Add("custoutid");
				QueryTable.Columns.Add("custstatus");
				QueryTable.Columns.Add("custsex");
			}
		}

		//取员工的姓名
		public string GetEmpName(string EmpCode)
		{
			// Loads the employee by code and returns the name read back from the info object. Each
			// call creates fresh loader objects.
			BASE_EMPInfo obj1 = new BASE_EMPInfo();
			BASE_EMP obj = new BASE_EMP();
			obj1.EMPCODE = EmpCode;		
			obj.Load(obj1);
			return obj1.EMPNAME;
		}
	}
}
