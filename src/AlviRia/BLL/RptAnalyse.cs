/*
 * Produces spending analysis tables for a list of departments. TOTALCUSTOMER runs one procedure
 * per department and adds its six bucket counts into a single summary row. High_Low_Rpt and
 * DeptConsume get a batch number RptFC and run a per-department procedure under it until one
 * reports a flag of 1. They then read the batch's result set and turn each customer into a row,
 * with a department path from GetCustDept. Results land in the shared AnalyTable and the public
 * totals, and each report method adds its columns again, so an instance serves one report.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Web.UI.WebControls;
using AlviRia.DataModel ;
using AlviRia.Utili;
namespace AlviRia.BLL
{
	/// <summary>
	/// RptAnalyse 的摘要说明。
	/// </summary>
	public class RptAnalyse
	{
		
		private REC_CUST_ACC RCA = new REC_CUST_ACC();//初始化
		private BASE_CUSTDEPT CT = new BASE_CUSTDEPT();
		private BASE_CUSTDEPTInfo CTInfo = new BASE_CUSTDEPTInfo();
		public DataTable AnalyTable = new DataTable("AnalyTable");
		private BASE_CUSTOMERS cust = new BASE_CUSTOMERS();//初始化
		private string DeptCode;
		/// <summary>
		/// Out values for one department, overwritten by each procedure call.
		/// </summary>
		private decimal CONSUME1;
		private decimal CONSUME2;
		private decimal CONSUME3;
		private decimal CONSUME4;
		private decimal CONSUME5;
		private decimal CONSUME6;
		/// <summary>
		/// Running totals across all departments, reset at the start of TOTALCUSTOMER.
		/// </summary>
		private decimal T_CONSUME1;
		private decimal T_CONSUME2;
		private decimal T_CONSUME3;
		private decimal T_CONSUME4;
		private decimal T_CONSUME5;
		private decimal T_CONSUME6;
		/// <summary>
		/// Public results the caller reads after a report; High_Low_Rpt resets them, while
		/// DeptConsume only adds to them.
		/// </summary>
		public decimal CountFare;
		public decimal AvgFare;
		public decimal TotalFare;
		public decimal StudNum;
		private string CustName;
		/// <summary>
		/// Depth chosen in GetCustDept from the code length, used to pick which name columns to
		/// join.
		/// </summary>
		private int k;

		public RptAnalyse()
		{
			
		}
		/// <summary>
		/// M1 to M5 pass unchanged to the procedure. The six outputs are summed per bucket, so
		/// CONSUME1 values of 4 and 6 from two departments give 10 in the one summary row.
		/// </summary>
		public void TOTALCUSTOMER(System.Collections.ArrayList DeptList,string SDate,string EDate,decimal M1,decimal M2,decimal M3,
			decimal M4,decimal M5)
		{
			try
			{
				CreatTable();
				T_CONSUME1 = 0;
				T_CONSUME2 = 0;
				T_CONSUME3 = 0;
				T_CONSUME4 = 0;
				T_CONSUME5 = 0;
				T_CONSUME6 = 0;
				DataRow row ;
				
				for (int i=0; i<DeptList.Count; i++)
				{
					DeptCode = DeptList[i].ToString();
					RCA.PROC_TOTALCUSTOMER(DeptCode,SDate,EDate,M1,M2,M3,M4,M5,ref CONSUME1,ref CONSUME2,ref CONSUME3,ref CONSUME4,ref CONSUME5,ref CONSUME6);
					T_CONSUME1 = T_CONSUME1 + CONSUME1;
					T_CONSUME2 = T_CONSUME2 + CONSUME2;
					T_CONSUME3 = T_CONSUME3 + CONSUME3;
					T_CONSUME4 = T_CONSUME4 + CONSUME4;
					T_CONSUME5 = T_CONSUME5 + CONSUME5;
					T_CONSUME6 = T_CONSUME6 + CONSUME6;
				}
				row = AnalyTable.NewRow();
				row["CONSUME1"] =T_CONSUME1;
				row["CONSUME2"] =T_CONSUME2;
				row["CONSUME3"] =T_CONSUME3;
				row["CONSUME4"] =T_CONSUME4;
				row["CONSUME5"] =T_CONSUME5;
				row["CONSUME6"] =T_CONSUME6;
				AnalyTable.Rows.Add(row);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		private void CreatTable()
		{
			AnalyTable.Columns.Add("CONSUME1",System.Type.GetType("System.Int32"));
			AnalyTable.Columns.Add("CONSUME2",System.Type.GetType("System.Int32"));
			AnalyTable.Columns.Add("CONSUME3",System.Type.GetType("System.Int32"));
			AnalyTable.Columns.Add("CONSUME4",System.Type.GetType("System.Int32"));
			AnalyTable.Columns.Add("CONSUME5",System.Type.GetType("System.Int32"));
			AnalyTable.Columns.Add("CONSUME6",System.Type.GetType("System.Int32"));
		}
		public DataTable High_Low_Rpt(System.Collections.ArrayList DeptList,string SDate,string EDate,int RptType,decimal StudNum)
		{
			try
			{
				CreatTable1();
				CountFare = 0;
				AvgFare = 0;
				TotalFare = 0;
				
				DataSet DS = new DataSet();
				
				decimal RptFC = 0;
				decimal MaxFC = 0;
				decimal deptFlag = 0;
			
				// The RptFC returned here is passed to each later procedure call of this report.
				RCA.PROC_GETMAXRPTFC(0, ref RptFC);

				for (int i=0; i<DeptList.Count; i++)
				{
					DeptCode = DeptList[i].ToString();
					RCA.PROC_HIGHCUSTOMER(DeptCode,SDate,EDate,RptType,StudNum,RptFC,ref deptFlag);
					// The first department that sets the flag to 1 ends the loop, so later
					// departments in the list are not processed.
					if (deptFlag == 1)
					{
						RCA.PROC_GETMAXRPTFC(RptFC,ref MaxFC);
						deptFlag = 1;
						break;
					}
				}
				RCA.PROC_GETHIGHCUSTOMERDS(RptFC,StudNum,RptType,ref deptFlag,ref DS);
				decimal RowAvgFare =0;
				DataRow row ;

				// Result columns are read by position: 0 is the customer ID, 2 the count and 3 the
				// total amount.
				for (int i=0;i<DS.Tables[0].Rows.Count;i++)
				{
					BASE_CUSTOMERSInfo custInfo = new BASE_CUSTOMERSInfo();
					custInfo.CUSTOMERID = decimal.Parse(DS.Tables[0].Rows[i][0].ToString());
					cust.Load(custInfo);
					row = AnalyTable.NewRow();
					row["CLASS"]=GetCustDept(custInfo.CUSTDEPT);
					row["NAME"] =custInfo.NAME;
					row["OUTID"]=custInfo.OUTID;
					if (custInfo.SEX == 1)
					{
						row["SEX"] ="男"; 
					}
					else
					{
						row["SEX"] ="女";
					}
					row["COUNTFARE"]=decimal.Parse(DS.Tables[0].Rows[i][2].ToString());
					row["TOTALFARE"]=decimal.Parse(DS.Tables[0].Rows[i][3].ToString());
					// The row average is total over count, rounded to two places by formatting, so
					// 25 over 3 gives 8.33; a zero count throws DivideByZeroException.
					RowAvgFare = decimal.Parse(DS.Tables[0].Rows[i][3].ToString())/decimal.Parse(DS.Tables[0].Rows[i][2].ToString());
					row["AVGFARE"]=decimal.Parse(string.Format("{0:F2}",RowAvgFare));
					AnalyTable.Rows.Add(row);

					TotalFare = TotalFare + decimal.Parse(DS.Tables[0].Rows[i][3].ToString());
					CountFare = CountFare + decimal.Parse(DS.Tables[0].Rows[i][2].ToString());
				}
				// The overall average weighs by count, so totals of 100 over 40 give 2.5, and it
				// stays 0 when nothing was counted.
				if(CountFare>0)
				{
					AvgFare = TotalFare/CountFare;
				}
				else
				{
					AvgFare = 0;
				}
				// From here on, CountFare holds the number of customer rows rather than the summed
				// count.
				CountFare = DS.Tables[0].Rows.Count;

			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return AnalyTable;
		}
		private void CreatTable1()
		{
			AnalyTable.Columns.Add("CLASS",System.Type.GetType("System.String"));
			AnalyTable.Columns.Add("OUTID",System.Type.GetType("System.String"));
			AnalyTable.Columns.Add("NAME",System.Type.GetType("System.String"));
			AnalyTable.Columns.Add("SEX",System.Type.GetType("System.String"));

			AnalyTable.Columns.Add("AVGFARE",System.Type.GetType("System.Decimal"));
			AnalyTable.Columns.Add("COUNTFARE",System.Type.GetType("System.Int32"));
			AnalyTable.Columns.Add("TOTALFARE",System.Type.GetType("System.Decimal"));
		}
		/// <summary>
		/// Follows High_Low_Rpt but computes no average and never resets CountFare, TotalFare or
		/// StudNum, so their values keep adding up across calls on one instance. StudNum gains one
		/// per customer row.
		/// </summary>
		public DataTable DeptConsume(System.Collections.ArrayList DeptList,string SDate,string EDate)
		{
			try
			{
				CreatTable1();
				DataSet DS = new DataSet();
				
				decimal RptFC = 0;
				decimal MaxFC = 0;
				decimal deptFlag = 0;
			
				RCA.PROC_GETMAXRPTFC(0, ref RptFC);

				for (int i=0; i<DeptList.Count; i++)
				{
					DeptCode = DeptList[i].ToString();
					RCA.PROC_DEPTCUSTOMER(DeptCode,SDate,EDate,RptFC,ref deptFlag);
					if (deptFlag == 1)
					{
						RCA.PROC_GETMAXRPTFC(RptFC,ref MaxFC);
						deptFlag = 1;
						break;
					}
			
				}
				RCA.PROC_GETDEPTCUSTOMERDS(RptFC,ref deptFlag,ref DS);
				DataRow row ;
				for (int i=0;i<DS.Tables[0].Rows.Count;i++)
				{
					BASE_CUSTOMERSInfo custInfo = new BASE_CUSTOMERSInfo();
					custInfo.CUSTOMERID = decimal.Parse(DS.Tables[0].Rows[i][0].ToString());
					cust.Load(custInfo);
					row = AnalyTable.NewRow();
					row["CLASS"]=GetCustDept(custInfo.CUSTDEPT);
					row["NAME"] =custInfo.NAME;
					row["OUTID"]=custInfo.OUTID;
					if (custInfo.SEX == 1)
					{
						row["SEX"] ="男"; 
					}
					else
					{
						row["SEX"] ="女";
					}
					row["NAME"] =custInfo.NAME;
					
					row["COUNTFARE"]=decimal.Parse(DS.Tables[0].Rows[i][2].ToString());
					row["TOTALFARE"]=decimal.Parse(DS.Tables[0].Rows[i][3].ToString());

					AnalyTable.Rows.Add(row);
					StudNum++;
					CountFare = CountFare + decimal.Parse(DS.Tables[0].Rows[i][2].ToString());
					TotalFare = TotalFare + decimal.Parse(DS.Tables[0].Rows[i][3].ToString());
				}
				
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return AnalyTable;
		}
		/// <summary>
		/// Code length sets the depth: codes of 2, 4, 7 and 9 characters split as 2, 2+2, 2+2+3 and
		/// 2+2+3+2. A seven-character code 0102003 loads level-three rows for 01 and 02 and matches
		/// DPCODE3 against 003, giving three names joined by slashes. When several rows match, the
		/// last one wins.
		/// </summary>
		private string GetCustDept(string CustID)
		{
			// CustName and k are fields, so they are reset here before each lookup.
			CustName="";
			k=0;

			DataSet DS = new DataSet();
			
			if (CustID!=null)
			{
				// For lengths 3, 8 and other unlisted lengths DS stays an empty DataSet, and
				// no name is looked up.
				switch (CustID.Length)
				{
					case 2:
						k=1;
						DS=CT.Get1DS();
						break;
					case 4:
						k=2;
						DS=CT.Get2DS(CustID.Substring(0,2));
						break;
					case 7:
						k=3;
						DS=CT.Get3DS(CustID.Substring(0,2),CustID.Substring(2,2));
						break;
					case 9:
						k=4;
						DS=CT.Get4DS(CustID.Substring(0,2),CustID.Substring(2,2),CustID.Substring(4,3));
						break;
					case 3:
						break;

					case 8:
						break;

				}
				// Stopping here avoids reading Tables[0] of a set that has none.
				if (DS.Tables.Count==0)
				{
					return CustName;
				}
				for (int i=0;i<DS.Tables[0].Rows.Count;i++)
				{
					if (k==1 && DS.Tables[0].Rows[i]["DPCODE1"].ToString() ==CustID.Substring(0,2))
					{
						CustName=DS.Tables[0].Rows[i]["DPNAME1"].ToString();
					}
					if (k==2 && DS.Tables[0].Rows[i]["DPCODE2"].ToString() ==CustID.Substring(2,2))
					{
						CustName=DS.Tables[0].Rows[i]["DPNAME1"].ToString() +"/"+DS.Tables[0].Rows[i]["DPNAME2"].ToString();
					}
					if (k==3 && DS.Tables[0].Rows[i]["DPCODE3"].ToString() ==CustID.Substring(4,3))
					{
						CustName=DS.Tables[0].Rows[i]["DPNAME1"].ToString() +"/"+DS.Tables[0].Rows[i]["DPNAME2"].ToString() +"/"+DS.Tables[0].Rows[i]["DPNAME3"].ToString();
					}
					if (k==4 && DS.Tables[0].Rows[i]["DPCODE4"].ToString() ==CustID.Substring(7,2))
					{
						CustName=DS.Tables[0].Rows[i]["DPNAME1"].ToString() +"/"+DS.Tables[0].Rows[i]["DPNAME2"].ToString() 
							+"/"+DS.Tables[0].Rows[i]["DPNAME3"].ToString()+"/"+DS.Tables[0].Rows[i]["DPNAME4"].ToString();
					}
				}
			}
			return CustName;
		}
	}
}
