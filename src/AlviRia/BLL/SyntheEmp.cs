/*
 * Builds operator statistics reports for a date range and a statistics type from 1 to 9.
 * CX_SynthebyEmp covers one operator and CX_SyntheAll covers all operators; each fetches raw rows
 * through a BASE_EMP query method. CreatTable then adds the columns for that type to the shared
 * QueryTable, and FillDS or FillDSAll copies each raw row into it. Along the way, fees come from
 * GetOPFARE and names from GetEmpName or from Load calls on reused info objects. The fill methods
 * also add up the public CustomerCount, OpFare and OddFare fields, which callers read after the
 * report call returns.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	public class SyntheEmp
	{
		/// <summary>
		/// Holds the operator code of the most recently filled row and is overwritten row by row;
		/// only FillDS type 8 and the FillDSAll branches pass it on to GetEmpName.
		/// </summary>
		private string EMPCODE;
		/// <summary>
		/// Number of rows copied by the last FillDS or FillDSAll call, which resets it to zero and
		/// adds one per raw row inside each matched branch.
		/// </summary>
		public int CustomerCount;
        /// <summary>
        /// Fee total of the last fill. Each fill zeroes it, then adds the fee the current type
        /// chooses per row: a raw column for some types, a GetOPFARE result for others.
        /// </summary>
        public decimal OpFare;
        /// <summary>
        /// Added to by type 1 and type 7 rows; the fill methods do not zero it, so on a reused
        /// instance it carries over from earlier calls.
        /// </summary>
        public decimal OddFare;
		/// <summary>
		/// Query object used by both report methods and by GetOPFARE for every raw data read.
		/// </summary>
		private BASE_EMP cust=new BASE_EMP();
		/// <summary>
		/// Single result table for the instance: CreatTable adds its columns, the fill methods add
		/// its rows, and the report methods put this same table into the DataSet they return.
		/// </summary>
		private DataTable QueryTable=new DataTable("QueryTable");
		/// <summary>
		/// Reused for every type 9 row: the code is set on EMPInfo, EMP.Load fills it, and EMPNAME
		/// is read back, so each row gets the name from its own Load.
		/// </summary>
		private BASE_EMPInfo EMPInfo=new BASE_EMPInfo();
		private BASE_EMP EMP=new BASE_EMP();
		private REC_CASH_ACC RCA=new REC_CASH_ACC();
		/// <summary>
		/// Reused for every type 2 row in the same set, load and read pattern, giving NAME and
		/// OUTID for the customer id in raw column 0.
		/// </summary>
		private BASE_CUSTOMERS baseCustomers=new BASE_CUSTOMERS();
		private BASE_CUSTOMERSInfo baseCustomersInfo=new BASE_CUSTOMERSInfo();
		private REC_CUST_ACC RecCustAcc=new REC_CUST_ACC();
		private REC_CUST_ACCInfo RecCustAccInfo=new REC_CUST_ACCInfo();

		public SyntheEmp()
		{

		}
		private void CountDs(DataSet ds,int CXType)
		{
			if (ds.Tables[0].Rows.Count==0)
			{
				CustomerCount=0;
				return;
			}
			if (CXType==1 || CXType==7)
			{
				for (int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					CustomerCount++;
                    OpFare += decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
				}
			}
            if (CXType == 2 || CXType == 3 || CXType == 4)
			{
				for (int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					CustomerCount++;
                    OpFare += decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
                    OddFare += decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
				}
			}
            if (CXType == 5 || CXType == 6)
			{
				for (int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					CustomerCount++;
                    OddFare += decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
				}
			}
		}
		/// <summary>
		/// 统计操作员统计操作业务
		/// </summary>
		/// <param name="EmpCode">操作员内码</param>
		/// <param name="SDate">开始时间</param>
		/// <param name="EDate">结束时间</param>
		/// <param name="CXType">统计类型</param>
		public DataSet CX_SynthebyEmp(string EmpCode,string SDate,string EDate,int CXType,ref string fltMessage)
		{
			// Outer DataSet that receives QueryTable at the end, whatever the type.
			DataSet ds=new DataSet();
			decimal TotalPrice=0;
			// Filled by the query with the raw rows; the fill methods read only its first table.
			System.Data.DataSet ds1=new DataSet();
			try
			{
				// Any failure surfaces as a plain Exception carrying only the message; the inner
				// exception's type and stack trace are not kept. fltMessage is passed through by
				// ref for the query method to set.
				cust.PROC_QUERYBYEMPDS(EmpCode,SDate,EDate,CXType,ref fltMessage,ref TotalPrice,ref ds1);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}			
			// The schema does not always equal the type: type 6 uses schema 5, type 8 uses schema
			// 7, and type 9 uses schema 8, because CreatTable has no branch 6 and its branch 8
			// holds the columns that type 9 writes. CreatTable must run before the fill, since
			// writing a row value for a column the table lacks throws. A type outside 1–9 runs
			// neither, so an empty table with no columns is returned.
			if(CXType==1)
			{
				CreatTable(1);
				FillDS(ds1,1);
			}
			if(CXType==2)
			{
				CreatTable(2);
				FillDS(ds1,2);
			}
			if(CXType==3)
			{
				CreatTable(3);
				FillDS(ds1,3);
			}
			if(CXType==4)
			{
				CreatTable(4);
				FillDS(ds1,4);
			}
			if(CXType==5)
			{
				CreatTable(5);
				FillDS(ds1,5);
			}
			if(CXType==6)
			{
				CreatTable(5);
				FillDS(ds1,6);
			}
			if(CXType==7)
			{
				CreatTable(7);
				FillDS(ds1,7);
			}
			if(CXType==8)
			{
				CreatTable(7);
				FillDS(ds1,8);
			}
			if(CXType==9)
			{
				CreatTable(8);
				FillDS(ds1,9);
			}
			// The instance field itself is added, so the returned DataSet and this object share
			// the same QueryTable.
			ds.Tables.Add(QueryTable);
			return ds;
		}
		/// <summary>
		/// 统计操作所有员操作业务
		/// </summary>
		/// <param name="SDate">开始时间</param>
		/// <param name="EDate">结束时间</param>
		/// <param name="CXType">统计类型</param>
		public DataSet CX_SyntheAll(string SDate,string EDate,int CXType,ref string fltMessage)
		{
			// Same flow as CX_SynthebyEmp without an operator code; rows go through FillDSAll,
			// which resolves most operator names by code.
			DataSet ds=new DataSet();
			decimal TotalPrice=0;
			System.Data.DataSet ds1=new DataSet();
			try
			{
				// Same rethrow behaviour as the single-operator query: only the message survives.
				cust.PROC_QUERYALLDS(SDate,EDate,CXType,ref fltMessage,ref TotalPrice,ref ds1);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			// Same type-to-schema mapping as in CX_SynthebyEmp: 6 uses schema 5, 8 uses 7, 9 uses
			// 8.
			if(CXType==1)
			{
				CreatTable(1);
				FillDSAll(ds1,1);
			}
			if(CXType==2)
			{
				CreatTable(2);
				FillDSAll(ds1,2);
			}
			if(CXType==3)
			{
				CreatTable(3);
				FillDSAll(ds1,3);
			}
			if(CXType==4)
			{
				CreatTable(4);
				FillDSAll(ds1,4);
			}
			if(CXType==5)
			{
				CreatTable(5);
				FillDSAll(ds1,5);
			}
			if(CXType==6)
			{
				CreatTable(5);
				FillDSAll(ds1,6);
			}
			if(CXType==7)
			{
				CreatTable(7);
				FillDSAll(ds1,7);
			}
			if(CXType==8)
			{
				CreatTable(7);
				FillDSAll(ds1,8);
			}
			if(CXType==9)
			{
				CreatTable(8);
				FillDSAll(ds1,9);
			}
			ds.Tables.Add(QueryTable);
			return ds;
		}
		/// <summary>
		/// Looks up one fee for a reference number and a code through PROC_GETOPFAREDS and returns
		/// the first cell of the first row, or 0 when the first table has no rows. For example, a
		/// first row whose first cell is "12.50" gives 12.50.
		/// </summary>
		private decimal GetOPFARE(Decimal Reffc,string Acccode)
		{
			decimal OPFARE=0;
			DataSet ds = new DataSet();
			decimal TotalPrice=0;
			try
			{
				// If the query yields no table at all, Tables[0] throws, and the catch below
				// rethrows it as a plain Exception.
				cust.PROC_GETOPFAREDS(Reffc,Acccode,ref TotalPrice,ref ds);
				if (ds.Tables[0].Rows.Count>0)
				{
					// An empty or DBNull cell turns into "" here, and decimal.Parse throws
					// FormatException on it.
					OPFARE=decimal.Parse(ds.Tables[0].Rows[0][0].ToString());
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return OPFARE;
		}
		/// <summary>
		/// Copies each row of the first table into a new QueryTable row, with fixed column
		/// positions for each TableID, so any change in the query's column order must be matched
		/// here. Any empty or DBNull cell that is parsed without an "" check makes the parse throw,
		/// which ends the fill with the rows added so far left in QueryTable.
		/// </summary>
		private void FillDS(DataSet ds,int TableID)
		{
			// Only CustomerCount and OpFare are zeroed here; OddFare keeps its earlier value.
			CustomerCount=0;
			OpFare=new decimal(0);
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{

				DataRow dr=QueryTable.NewRow();
				decimal Reffc=0;
				decimal OPFARE=0;
				// Two fee lookups on the same reference: code "309" goes to NEWMN and OddFare, and
				// code "301" goes to OPFARE and OpFare. If they return 5 and 20, the row shows
				// NEWMN 5 and OPFARE 20, OddFare grows by 5, OpFare grows by 20, and CustomerCount
				// grows by 1.
				if(TableID==1)//开卡统计
				{
					// This branch finds the reference by column name, while FillDSAll type 1 reads
					// it from column 6.
					Reffc=decimal.Parse(ds.Tables[0].Rows[i]["CARDFC"].ToString());
					OPFARE=GetOPFARE(Reffc,"309");
					OddFare+=OPFARE;
					dr["NEWMN"]=  OPFARE;
					OPFARE=GetOPFARE(Reffc,"301");
					OpFare+=OPFARE;
					dr["OPFARE"]=  OPFARE;

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					// DBNull.ToString() gives "", so a null or empty card serial becomes 0; other
					// text must parse as int, for example "12" gives 12.
					if (ds.Tables[0].Rows[i][4].ToString()=="")
					{
						dr["CARDSN"]= 0;
					}
					else
					{
						dr["CARDSN"]= int.Parse(ds.Tables[0].Rows[i][4].ToString());
					}						
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][3].ToString());
					// The row's EMPCODE column is left unset; the code goes only into the field,
					// and the name is taken directly from raw column 8.
					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]=  ds.Tables[0].Rows[i][8].ToString();

					CustomerCount++;

				}
				// Name and outside id come from loading the customer id in column 0 for each row;
				// OpFare sums column 1, the same value written to OPFARE.
				if(TableID==2) //购电统计
				{
					baseCustomersInfo.CUSTOMERID=decimal.Parse(ds.Tables[0].Rows[i][0].ToString());
					baseCustomers.Load(baseCustomersInfo);
					dr["CUSTNAME"]=  baseCustomersInfo.NAME;
					dr["CUSTOMERID"]=  baseCustomersInfo.OUTID;
					dr["OPFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][1].ToString());

					dr["ODDFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["TERMID"]=  int.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					
					dr["EMPNAME"]=  ds.Tables[0].Rows[i][7].ToString();
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][1].ToString());
				}
				// Columns 2 and 3 go to OPFARE and ODDFARE, and only column 2 is added to OpFare.
				if(TableID==3) //过户以及更正信息统计
				{
					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["OPFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["ODDFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["TERMID"]=  int.Parse(ds.Tables[0].Rows[i][4].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][7].ToString());

					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]=  ds.Tables[0].Rows[i][8].ToString();
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
				// Writes CORRECTFARE from column 2 and adds the same value to OpFare; in this
				// layout the operator code sits in column 3 and the name in column 5.
				if(TableID==4)//更正统计
				{
					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CORRECTFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());

					EMPCODE=ds.Tables[0].Rows[i][3].ToString();
					dr["EMPNAME"]=  ds.Tables[0].Rows[i][5].ToString();
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
				// The fee shown and added is looked up with code "303" from the reference in
				// column 6, not read from the raw row; ODDFARE is copied from column 3.
				if(TableID==5)//补卡统计
				{
					Reffc=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					OPFARE=GetOPFARE(Reffc,"303");

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPFARE"]= OPFARE;
					dr["ODDFARE"]= decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());
                    EMPCODE = ds.Tables[0].Rows[i][5].ToString(); 
					dr["EMPNAME"]=  ds.Tables[0].Rows[i][7].ToString();

					CustomerCount++;
					OpFare+=OPFARE;
				}
				// Same layout as type 5 and written into schema 5 columns, with code "304" for the
				// fee lookup.
				if(TableID==6)//挂失统计
				{

					Reffc=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					OPFARE=GetOPFARE(Reffc,"304");

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPFARE"]= OPFARE;
					dr["ODDFARE"]= decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());
					EMPCODE  = ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]=  ds.Tables[0].Rows[i][7].ToString();

					CustomerCount++;
					OpFare+=OPFARE;
				}
				// Two lookups on the reference in column 8: code "310" goes to RENEWMN and
				// OddFare, and code "302" goes to OPFARE and OpFare. An empty old card number or
				// card serial becomes 0, as in type 1.
				if(TableID==7)//换表统计
				{
					Reffc=decimal.Parse(ds.Tables[0].Rows[i][8].ToString());
					OPFARE=GetOPFARE(Reffc,"310");
					OddFare+=OPFARE;
					dr["RENEWMN"]=  OPFARE;
					OPFARE=GetOPFARE(Reffc,"302");
					dr["OPFARE"]=  OPFARE;
					OpFare+=OPFARE;

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					if (ds.Tables[0].Rows[i][3].ToString()=="")
					{
						dr["CARDNO_OLD"]= 0;
					}
					else
					{
						dr["CARDNO_OLD"]= int.Parse(ds.Tables[0].Rows[i][3].ToString());
					}					
					if (ds.Tables[0].Rows[i][7].ToString()=="")
					{
						dr["CARDSN"]= 0;
					}
					else
					{
						dr["CARDSN"]= int.Parse(ds.Tables[0].Rows[i][7].ToString());
					}	
					dr["ODDFARE_OLD"]=  decimal.Parse(ds.Tables[0].Rows[i][4].ToString());

					EMPCODE= ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]=  ds.Tables[0].Rows[i][10].ToString();
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					CustomerCount++;
				}
				// Same raw layout as type 7 but with no fee lookups: ODDFARE_OLD comes from column
				// 4, OpFare sums that same column, RENEWMN and OPFARE stay null, and the name
				// comes from GetEmpName, one database load per row.
				if(TableID==8)//换表统计
				{
					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					
					if (ds.Tables[0].Rows[i][3].ToString()=="")
					{
						dr["CARDNO_OLD"]= 0;
					}
					else
					{
						dr["CARDNO_OLD"]= int.Parse(ds.Tables[0].Rows[i][3].ToString());
					}					
					if (ds.Tables[0].Rows[i][7].ToString()=="")
					{
						dr["CARDSN"]= 0;
					}
					else
					{
						dr["CARDSN"]= int.Parse(ds.Tables[0].Rows[i][7].ToString());
					}	
					dr["ODDFARE_OLD"]=  decimal.Parse(ds.Tables[0].Rows[i][4].ToString());

					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]=  GetEmpName(EMPCODE);
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
				}
				// Uses schema 8. The operator name comes from loading the code in column 5 into
				// the shared EMPInfo; OpFare sums column 2, and SUMFARE is copied from column 4
				// without being totalled.
				if(TableID==9)//自来水营业统计
				{

					EMPInfo.EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					EMP.Load(EMPInfo);

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["OPFARE"]= decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["SUMFARE"]= decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
					dr["EMPNAME"]=  EMPInfo.EMPNAME;
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
				// The row is added even when TableID matched no branch, in which case all of its
				// values stay null.
				QueryTable.Rows.Add(dr);
			}
		}
		/// <summary>
		/// Mirrors FillDS for the all-operators query, with these differences: type 1 reads its
		/// reference from column 6, type 2 reads the operator code from column 4, and every type
		/// except 9 resolves EMPNAME through GetEmpName, which adds one load per row. As in FillDS,
		/// CustomerCount and OpFare are zeroed and OddFare is not.
		/// </summary>
		private void FillDSAll(DataSet ds,int TableID)
		{
			CustomerCount=0;
			OpFare=new decimal(0);
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{

				DataRow dr=QueryTable.NewRow();
				decimal Reffc=0;
				decimal OPFARE=0;
				if(TableID==1)//开卡统计
				{
					Reffc=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					OPFARE=GetOPFARE(Reffc,"309");
					OddFare+=OPFARE;
					dr["NEWMN"]=  OPFARE;
					OPFARE=GetOPFARE(Reffc,"301");
					OpFare+=OPFARE;
					dr["OPFARE"]=  OPFARE;

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					if (ds.Tables[0].Rows[i][4].ToString()=="")
					{
						dr["CARDSN"]= 0;
					}
					else
					{
						dr["CARDSN"]= int.Parse(ds.Tables[0].Rows[i][4].ToString());
					}						
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][3].ToString());
					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					// The name is looked up from the code in column 5 instead of being read from
					// the row, since this query's layout for type 1 carries the reference in
					// column 6.
					dr["EMPNAME"]= GetEmpName(EMPCODE);

					CustomerCount++;

				}
				if(TableID==2) //购电统计
				{
					baseCustomersInfo.CUSTOMERID=decimal.Parse(ds.Tables[0].Rows[i][0].ToString());
					baseCustomers.Load(baseCustomersInfo);
					dr["CUSTNAME"]=  baseCustomersInfo.NAME;
					dr["CUSTOMERID"]=  baseCustomersInfo.OUTID;
					dr["OPFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][1].ToString());

					dr["ODDFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["TERMID"]=  int.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					
					// In this query the type 2 operator code is in column 4, whereas FillDS reads
					// a ready-made name from column 7.
					EMPCODE=ds.Tables[0].Rows[i][4].ToString();
					dr["EMPNAME"]= GetEmpName(EMPCODE);
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][1].ToString());
				}
				if(TableID==3) //过户以及更正信息统计
				{
					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["OPFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["ODDFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["TERMID"]=  int.Parse(ds.Tables[0].Rows[i][4].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][7].ToString());

					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]= GetEmpName(EMPCODE);
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
				if(TableID==4)//更正统计
				{
					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CORRECTFARE"]=  decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());

					EMPCODE=ds.Tables[0].Rows[i][3].ToString();
					dr["EMPNAME"]= GetEmpName(EMPCODE);
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
				if(TableID==5)//补卡统计
				{
					Reffc=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					OPFARE=GetOPFARE(Reffc,"303");

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPFARE"]= OPFARE;
					dr["ODDFARE"]= decimal.Parse(ds.Tables[0].Rows[i][3].ToString());

					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());

					EMPCODE = ds.Tables[0].Rows[i][5].ToString(); 
					dr["EMPNAME"]= GetEmpName(EMPCODE);

					CustomerCount++;
					OpFare+=OPFARE;
				}
				if(TableID==6)//挂失统计
				{

					Reffc=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					OPFARE=GetOPFARE(Reffc,"304");

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPFARE"]= OPFARE;
					dr["ODDFARE"]= decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][4].ToString());

					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]= GetEmpName(EMPCODE);

					CustomerCount++;
					OpFare+=OPFARE;
				}
				if(TableID==7)//换表统计
				{
					Reffc=decimal.Parse(ds.Tables[0].Rows[i][8].ToString());
					OPFARE=GetOPFARE(Reffc,"310");
					OddFare+=OPFARE;
					dr["RENEWMN"]=  OPFARE;
					OPFARE=GetOPFARE(Reffc,"302");
					dr["OPFARE"]=  OPFARE;
					OpFare+=OPFARE;

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					if (ds.Tables[0].Rows[i][3].ToString()=="")
					{
						dr["CARDNO_OLD"]= 0;
					}
					else
					{
						dr["CARDNO_OLD"]= int.Parse(ds.Tables[0].Rows[i][3].ToString());
					}					
					if (ds.Tables[0].Rows[i][7].ToString()=="")
					{
						dr["CARDSN"]= 0;
					}
					else
					{
						dr["CARDSN"]= int.Parse(ds.Tables[0].Rows[i][7].ToString());
					}	
					dr["ODDFARE_OLD"]=  decimal.Parse(ds.Tables[0].Rows[i][4].ToString());

					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]= GetEmpName(EMPCODE);

					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					CustomerCount++;
				}
				if(TableID==8)//换表统计
				{
					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["CARDNO"]= int.Parse(ds.Tables[0].Rows[i][2].ToString());
					
					if (ds.Tables[0].Rows[i][3].ToString()=="")
					{
						dr["CARDNO_OLD"]= 0;
					}
					else
					{
						dr["CARDNO_OLD"]= int.Parse(ds.Tables[0].Rows[i][3].ToString());
					}					
					if (ds.Tables[0].Rows[i][7].ToString()=="")
					{
						dr["CARDSN"]= 0;
					}
					else
					{
						dr["CARDSN"]= int.Parse(ds.Tables[0].Rows[i][7].ToString());
					}	
					dr["ODDFARE_OLD"]=  decimal.Parse(ds.Tables[0].Rows[i][4].ToString());

					EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					dr["EMPNAME"]= GetEmpName(EMPCODE);
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][6].ToString());
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
				}
				if(TableID==9)//自来水营业统计
				{

					EMPInfo.EMPCODE=ds.Tables[0].Rows[i][5].ToString();
					EMP.Load(EMPInfo);

					dr["CUSTNAME"]=  ds.Tables[0].Rows[i][0].ToString();
					dr["CUSTOMERID"]=  ds.Tables[0].Rows[i][1].ToString();
					dr["OPFARE"]= decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["OPDT"]=  DateTime.Parse(ds.Tables[0].Rows[i][3].ToString());
					dr["SUMFARE"]= decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
					dr["EMPNAME"]=  EMPInfo.EMPNAME;
					CustomerCount++;
					OpFare+=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
				QueryTable.Rows.Add(dr);
			}
		}
		/// <summary>
		/// Adds the column set for one schema to QueryTable. Schemas 1, 2, 3, 4, 5, 7 and 8 exist;
		/// any other value adds nothing, and the fill methods then fail on the first value they
		/// write.
		/// </summary>
		private void CreatTable(int TableID)
		{
			if(TableID==1)//开卡统计
			{
				QueryTable.Columns.Add("CUSTNAME",Type.GetType("System.String"));
				QueryTable.Columns.Add("CUSTOMERID",Type.GetType("System.String"));
				QueryTable.Columns.Add("CARDNO",Type.GetType("System.Int32"));
				QueryTable.Columns.Add("NEWMN",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("OPFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("CARDSN",Type.GetType("System.Int32"));
				QueryTable.Columns.Add("OPDT",Type.GetType("System.DateTime"));
				// Schemas 1 to 5 and 7 have an EMPCODE column, but neither fill method writes to
				// it, so it stays null in every row.
				QueryTable.Columns.Add("EMPCODE",Type.GetType("System.String"));
				QueryTable.Columns.Add("EMPNAME",Type.GetType("System.String"));

			}
			if(TableID==2) //购电统计
			{
				QueryTable.Columns.Add("CUSTNAME",Type.GetType("System.String"));
				QueryTable.Columns.Add("CUSTOMERID",Type.GetType("System.String"));
				QueryTable.Columns.Add("OPFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("ODDFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("TERMID",Type.GetType("System.Int32"));
				QueryTable.Columns.Add("OPDT",Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("EMPCODE",Type.GetType("System.String"));
				QueryTable.Columns.Add("EMPNAME",Type.GetType("System.String"));
			}
			if(TableID==3) //过户以及更正信息统计
			{

				QueryTable.Columns.Add("CUSTNAME",Type.GetType("System.String"));
				QueryTable.Columns.Add("CUSTOMERID",Type.GetType("System.String"));
				QueryTable.Columns.Add("OPFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("ODDFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("TERMID",Type.GetType("System.Int32"));
				QueryTable.Columns.Add("OPDT",Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("EMPCODE",Type.GetType("System.String"));
				QueryTable.Columns.Add("EMPNAME",Type.GetType("System.String"));
			}
			if(TableID==4)//更正统计
			{
				QueryTable.Columns.Add("CUSTNAME",Type.GetType("System.String"));
				QueryTable.Columns.Add("CUSTOMERID",Type.GetType("System.String"));
				QueryTable.Columns.Add("CORRECTFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("OPDT",Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("EMPCODE",Type.GetType("System.String"));
				QueryTable.Columns.Add("EMPNAME",Type.GetType("System.String"));
			}
			// Also serves type 6 rows, which write the same columns as type 5.
			if(TableID==5)//补卡统计
			{
				QueryTable.Columns.Add("CUSTNAME",Type.GetType("System.String"));
				QueryTable.Columns.Add("CUSTOMERID",Type.GetType("System.String"));
				QueryTable.Columns.Add("CARDNO",Type.GetType("System.Int32"));
				QueryTable.Columns.Add("OPFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("ODDFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("OPDT",Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("EMPCODE",Type.GetType("System.String"));
				QueryTable.Columns.Add("EMPNAME",Type.GetType("System.String"));
			}
			// Serves both type 7 and type 8 rows; type 8 leaves RENEWMN and OPFARE null.
			if(TableID==7)//换表统计
			{
				QueryTable.Columns.Add("CUSTNAME",Type.GetType("System.String"));
				QueryTable.Columns.Add("CUSTOMERID",Type.GetType("System.String"));
				QueryTable.Columns.Add("CARDNO",Type.GetType("System.Int32"));
				QueryTable.Columns.Add("CARDNO_OLD",Type.GetType("System.Int32"));
				QueryTable.Columns.Add("RENEWMN",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("OPFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("ODDFARE_OLD",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("EMPCODE",Type.GetType("System.String"));
				QueryTable.Columns.Add("OPDT",Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("CARDSN",Type.GetType("System.Int32"));
				QueryTable.Columns.Add("EMPNAME",Type.GetType("System.String"));
			}
			// Holds exactly the columns that type 9 rows write and has no EMPCODE column.
			if(TableID==8)//自来水营业统计
			{
				QueryTable.Columns.Add("CUSTNAME",Type.GetType("System.String"));
				QueryTable.Columns.Add("CUSTOMERID",Type.GetType("System.String"));
				QueryTable.Columns.Add("OPFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("OPDT",Type.GetType("System.DateTime"));
				QueryTable.Columns.Add("SUMFARE",Type.GetType("System.Decimal"));
				QueryTable.Columns.Add("EMPNAME",Type.GetType("System.String"));
			
			}
		}
		/// <summary>
		/// Creates a fresh info object and loader on each call, so a lookup never touches the
		/// shared EMPInfo used by type 9 rows. The method returns whatever EMPNAME Load leaves on
		/// the info object.
		/// </summary>
		public string GetEmpName(string EmpCode)
		{
			BASE_EMPInfo bEmpInfo=new BASE_EMPInfo();
			BASE_EMP bEmp=new BASE_EMP();
			bEmpInfo.EMPCODE=EmpCode;
			bEmp.Load(bEmpInfo);
			return bEmpInfo.EMPNAME;
		}
	}
}
