/*
 * Turns event-record query results into a report DataSet holding one flat table of strings. Each
 * public query method replaces the shared QueryTable with a new table. It then calls CreatTable to
 * give the table one of two column layouts and copies rows from a MOD_REC query into it. The
 * layout number given to CreatTable must match the one given to FillDSAll, because the fill writes
 * columns by name and a missing column throws.
 */
using System;
using System.Data;
using AlviRia.DataModel ;
using Microsoft.Web.UI.WebControls ;

namespace AlviRia.BLL
{
	/// <summary>
	///		Mor_EventRec_Rpt 的摘要说明。
	/// </summary>
	public class Mor_EventRec_Rpt
	{
		/// <summary>
		/// Rebuilt at the start of each query method, so rows and columns from an earlier call
		/// never carry into a later result.
		/// </summary>
		private System.Data.DataTable QueryTable=new System.Data.DataTable("QueryTable");

		public Mor_EventRec_Rpt()
		{
		}


		/// <summary>
		///将数据库中留取的DataSet转换为DataTable
		/// </summary>
		/// <param name="ds">数据集</param>
		/// <param name="TableID">标示1.含性别；2.含部门名称；3.部门名称为空</param>
		private void FillDSAll(DataSet ds,int TableID)
		{
			// Only Tables[0] of the source is read; each source row yields one output row, and
			// every value is stored as text, so DBNull becomes an empty string.
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				DataRow dr=QueryTable.NewRow();
				if(TableID==1)
				{
					dr["outid"]=ds.Tables[0].Rows[i]["outid"].ToString();
					dr["name"]=ds.Tables[0].Rows[i]["name"].ToString();

					// Sex code "0" maps to 女; any other value, including the empty string from
					// DBNull, maps to 男.
					if(ds.Tables[0].Rows[i]["sex"].ToString()=="0")
					{
						dr["sex"]="女";
					}
					else
					{
						dr["sex"]="男";						
					}

					dr["opdt"]=ds.Tables[0].Rows[i]["opdt"].ToString();
					dr["termname"]=ds.Tables[0].Rows[i]["termname"].ToString();
					dr["eventname"]=ds.Tables[0].Rows[i]["eventname"].ToString();
				}
				// Layout 2 copies the department name from the source, while layout 3 writes an
				// empty name and so needs no alldpname column in the source.
				if(TableID==2)
				{
					dr["outid"]=ds.Tables[0].Rows[i]["outid"].ToString();
					dr["name"]=ds.Tables[0].Rows[i]["name"].ToString();

					dr["alldpname"]=ds.Tables[0].Rows[i]["alldpname"].ToString();
					dr["opdt"]=ds.Tables[0].Rows[i]["opdt"].ToString();
					dr["termname"]=ds.Tables[0].Rows[i]["termname"].ToString();
					dr["eventname"]=ds.Tables[0].Rows[i]["eventname"].ToString();
				}
				if(TableID==3)
				{
					dr["outid"]=ds.Tables[0].Rows[i]["outid"].ToString();
					dr["name"]=ds.Tables[0].Rows[i]["name"].ToString();
					dr["alldpname"]="";
					dr["opdt"]=ds.Tables[0].Rows[i]["opdt"].ToString();
					dr["termname"]=ds.Tables[0].Rows[i]["termname"].ToString();
					dr["eventname"]=ds.Tables[0].Rows[i]["eventname"].ToString();
				}
				// A TableID other than 1, 2 or 3 still adds a row here, with every column left
				// null.
				QueryTable.Rows.Add(dr);
			}
		}

		/// <summary>
		///查询生物温事件记录信息－部门查询
		/// </summary>
		/// <param name="CxID">内码（可能是终端机号、客户号、部门编码）</param>
		/// <param name="SDate">开始日期</param>
		/// <param name="EDate">结束日其</param>
		/// <param name="CXType">查询类型（终端机号、客户号、部门号）</param>
		/// <returns>查询后返回的DataSet</returns>
		public DataSet Cx_GetAllByDept(string deptname,string CxID,String SDate,String EDate,int CXType)
		{
			// A fresh table is needed per call, because CreatTable adds columns and adding the
			// same names twice to one table throws.
			QueryTable=new System.Data.DataTable("QueryTable");
			DataSet ds=new DataSet();
			DataSet dsAll=new DataSet();
			MOD_REC Rec=new MOD_REC();

			// Only type 5 is handled; any other CXType returns a DataSet whose table has no
			// columns.
			if(CXType==5)
			{
				dsAll=Rec.GetAllByDeptID(CxID,SDate,EDate);
				CreatTable(2);
				for(int j=0;j<dsAll.Tables[0].Rows.Count;j++)
				{
					DataRow dr=QueryTable.NewRow();
					dr["outid"]=dsAll.Tables[0].Rows[j]["outid"].ToString();
					dr["name"]=dsAll.Tables[0].Rows[j]["name"].ToString();
					// Every row gets the caller's deptname rather than a name read from the query
					// result.
					dr["alldpname"]=deptname;
					dr["opdt"]=dsAll.Tables[0].Rows[j]["opdt"].ToString();
					dr["termname"]=dsAll.Tables[0].Rows[j]["termname"].ToString();
					dr["eventname"]=dsAll.Tables[0].Rows[j]["eventname"].ToString();
					QueryTable.Rows.Add(dr);
				}		
			}
			ds.Tables.Add(QueryTable);

			return ds;
		}

		/// <summary>
		///查询生物温事件记录信息
		/// </summary>
		/// <param name="CxID">内码（可能是终端机号、客户号）</param>
		/// <param name="SDate">开始日期</param>
		/// <param name="EDate">结束日其</param>
		/// <param name="CXType">查询类型（终端机号、客户号）</param>
		/// <returns>查询后返回的DataSet</returns>
		public DataSet CX_GetAll(string CxID,String SDate,String EDate,int CXType)
		{
			QueryTable=new System.Data.DataTable("QueryTable");
			DataSet ds=new DataSet();
			DataSet dsAll=new DataSet();
			MOD_REC Rec=new MOD_REC();

			// Each block tests a single value, so at most one runs, and values outside 1 to 6
			// return a column-less table. Types 1 and 3 pass CxID in different argument positions,
			// with "0" in the other. Types 2, 4 and 6 pass their own number as the query type.
			// Only types 1, 3 and 5 use the layout with sex.
			if(CXType==1)
			{
				dsAll=Rec.GetAllByTermID("0",CxID,1,SDate,EDate);
				CreatTable(1);
				FillDSAll(dsAll,1);
			}
			if(CXType==2)
			{
				dsAll=Rec.GetAllByOutID(CxID,2,SDate,EDate);
				CreatTable(2);
				FillDSAll(dsAll,2);
			}

			if(CXType==3)
			{
				dsAll=Rec.GetAllByTermID(CxID,"0",3,SDate,EDate);
				CreatTable(1);
				FillDSAll(dsAll,1);
			}
			if(CXType==4)
			{
				dsAll=Rec.GetAllByOutID(CxID,4,SDate,EDate);
				CreatTable(2);
				FillDSAll(dsAll,2);
			}
			if(CXType==5)
			{
				dsAll=Rec.GetAllByDeptID(CxID,SDate,EDate);
				CreatTable(1);
				FillDSAll(dsAll,1);
			}
			if(CXType==6)
			{
				dsAll=Rec.GetAllByOutID(CxID,6,SDate,EDate);
				CreatTable(2);
				FillDSAll(dsAll,2);
			}
			ds.Tables.Add(QueryTable);

			return ds;
		}


		/// <summary>
		///建立DataTable表
		/// </summary>
		/// <param name="TableID">1代表含性别的明细表；2代表含部门名称的明细表</param>
		private void CreatTable(int TableID)
		{

			// Column order differs from the fill order, which does no harm because rows are
			// written by name; a TableID other than 1 or 2 adds nothing.
			if(TableID==1)
			{
				QueryTable.Columns.Add("outid",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("name",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("sex",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("opdt",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("eventname",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("termname",System.Type.GetType("System.String"));
			}

			if(TableID==2)
			{
				QueryTable.Columns.Add("outid",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("name",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("opdt",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("eventname",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("alldpname",System.Type.GetType("System.String"));
				QueryTable.Columns.Add("termname",System.Type.GetType("System.String"));
			}
		}

		/// <summary>
		///外用员工表中找对应的用户姓名
		/// </summary>
		/// <param name="EmpCode">ID</param>
		/// <returns>姓名</returns>
		public string GetEmpName(string EmpCode)
		{
			BASE_EMPInfo EmpInfo=new BASE_EMPInfo();
			BASE_EMP Emp =new BASE_EMP();
			// The name is read back from the same object that carries the code into Load, so the
			// result is whatever Load leaves in EMPNAME.
			EmpInfo.EMPCODE=EmpCode;
			Emp.Load(EmpInfo);
			return EmpInfo.EMPNAME;
		}

	}
}
