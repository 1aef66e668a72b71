/*
 * Builds a department summary for a date range, based on the department tree visible to an
 * employee. GetSalesDateDeptStatTotalDS fills DptTree for EmpCode and locates DeptCode in it. A
 * leaf department gets a single row. Otherwise, it gets one row per child department, summed over
 * that child's whole subtree, plus an optional "本部门" row for the department's own figures.
 * GetDeptDate queries ST_REPORTS for each department, walking the subtree recursively. It appends
 * rows through FillDS into the shared TempTable, which the caller empties after each child is
 * summed.
 */
using System;
using System.Data;
using Microsoft.Web.UI.WebControls;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	/// <summary>
	/// SalesDateDeptTotal 的摘要说明。
	/// </summary>

	// CreateTable函数增加了DPTCODE和DPTNAME，用来标示网点代码和名称
	// FillDS函数增加了网点代码和名称的输入


	public class SalesDateDeptTotal
	{
		private DataSet RptDS=new DataSet();
		/// <summary>
		/// Filled only by GetSalesDateDeptStatTotalDS, which must happen before GetDeptDate
		/// searches it for department nodes.
		/// </summary>
		protected Microsoft.Web.UI.WebControls.TreeView DptTree = new Microsoft.Web.UI.WebControls.TreeView();
		/// <summary>
		/// Shared accumulator for the recursive walk: each visited department with data appends
		/// rows here, and it is emptied between children through Clear on the DataSet that contains
		/// it.
		/// </summary>
		private DataTable TempTable=new DataTable("TempTable");
		private DataTable DeptDayTable=new DataTable("DeptDayTable");
		private GetTreeView tr =new GetTreeView();
		private AlviRia.DataModel.ST_REPORTS st = new AlviRia.DataModel.ST_REPORTS();
		/// <summary>
		/// Holds exactly one table, TempTable, and is what GetDeptDate returns at every recursion
		/// level.
		/// </summary>
		private DataSet Tempds = new DataSet();

		private AlviRia.DataModel.BASE_SYSPARA SYSPARA = new AlviRia.DataModel.BASE_SYSPARA();

		public SalesDateDeptTotal()
		{
		}

        /// <summary>
        /// Both tables share one column layout; calling this twice on one instance throws on
        /// duplicate column names, so each instance serves one report.
        /// </summary>
        private void CreateTable()
        {
            TempTable.Columns.Add("DPTCODE", System.Type.GetType("System.String"));
            TempTable.Columns.Add("DPTNAME", System.Type.GetType("System.String"));
            TempTable.Columns.Add("PAYNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("PAYMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("MNGMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("CORRECTNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("CORRECTMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("TrueMN", System.Type.GetType("System.Decimal"));

            DeptDayTable.Columns.Add("DPTCODE", System.Type.GetType("System.String"));
            DeptDayTable.Columns.Add("DPTNAME", System.Type.GetType("System.String"));
            DeptDayTable.Columns.Add("PAYNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("PAYMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("MNGMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("CORRECTNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("CORRECTMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("TrueMN", System.Type.GetType("System.Decimal"));

        }

		/// <summary>
		/// Copies the stat columns of every source row into TempTable and returns the same
		/// TempTable object, so assigning its result back to TempTable changes nothing. DPTCODE on
		/// each copied row is taken from source row 0, and DPTNAME is fixed to "TempName".
		/// </summary>
		private DataTable FillDS(DataSet ds)
		{
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				DataRow dr;
				dr=TempTable.NewRow();
				dr["DPTCODE"]=ds.Tables[0].Rows[0]["DPTCODE"].ToString();
				dr["DPTNAME"]="TempName";


				dr["PAYNO"]=int.Parse(ds.Tables[0].Rows[i]["PAYNO"].ToString());
				dr["PAYMN"]=decimal.Parse(ds.Tables[0].Rows[i]["PAYMN"].ToString());
				dr["MNGMN"]=decimal.Parse(ds.Tables[0].Rows[i]["MNGMN"].ToString());
				dr["CORRECTNO"]=int.Parse(ds.Tables[0].Rows[i]["CORRECTNO"].ToString());
				dr["CORRECTMN"]=decimal.Parse(ds.Tables[0].Rows[i]["CORRECTMN"].ToString());
				dr["TrueMN"]=decimal.Parse(ds.Tables[0].Rows[i]["TrueMN"].ToString());
				TempTable.Rows.Add(dr);
			}
			return TempTable;
		}

		/// <summary>
		/// Queries DeptCode's figures and then recurses into each child node of the tree. After the
		/// whole subtree has been visited, TempTable holds every department in it that returned
		/// rows.
		/// </summary>
		private DataSet GetDeptDate(string DeptCode,string SDate,string EDate,string EmpCode)
		{
			TreeNode node=new TreeNode();
			DataSet DayStatDS=new DataSet();
			node=tr.FindInTreeView(DeptCode,DptTree);
			try
			{
				st.RPT_SalesDate_DeptStatTotal(DeptCode,SDate,EDate,0,ref DayStatDS);
			}
			catch(Exception er)
			{
				throw new Exception(er.Message);
			}
			// For a leaf, FillDS runs even on an empty result; it simply appends nothing.
			if(node.Nodes.Count==0)//没有子网点
			{
				TempTable=FillDS(DayStatDS);
			}
			else
			{
				if(DayStatDS.Tables[0].Rows.Count>0)
				{
					TempTable=FillDS(DayStatDS);
				}
				
				// Children are visited after the parent's own rows are appended, so TempTable
				// lists a parent before its descendants.
				foreach(TreeNode ChNode in node.Nodes)
				{
					
					GetDeptDate(ChNode.ID.ToString(),SDate,EDate,EmpCode);
				}
			}
			// Removing and re-adding TempTable keeps Tempds at one table even though every
			// recursion level adds it again.
			if(Tempds.Tables.Count>0)
			{
				Tempds.Tables.Remove(TempTable);
			}
			Tempds.Tables.Add(TempTable);
			return Tempds;
			
		}
		

		/// <summary>
		/// Entry point: first CreateTable, then the tree fill, then the lookup of DeptCode; the
		/// rows are written into DeptDayTable, which is returned inside RptDS.
		/// </summary>
		public DataSet GetSalesDateDeptStatTotalDS(string DeptCode,string SDate,string EDate,string EmpCode)
        {
			CreateTable();
			TreeNode node=new TreeNode();
			DataSet DayStatDS=new DataSet();
			tr.FillRptTree(EmpCode,DptTree);
			node=tr.FindInTreeView(DeptCode,DptTree);
			// For a leaf department, only row 0 of the query result is used; if there are no rows,
			// a zero row named from the tree node is added instead.
			if(node.Nodes.Count==0)
			{
				try
				{
					DayStatDS=GetDeptDate(DeptCode,SDate,EDate,EmpCode);
				}
				catch(Exception error)
				{
					throw new Exception(error.Message);
				}
				DataRow NewRow=DeptDayTable.NewRow();
				if(DayStatDS.Tables[0].Rows.Count>0)
				{
					NewRow["DPTCODE"]=DayStatDS.Tables[0].Rows[0]["DPTCODE"].ToString();
					NewRow["DPTNAME"]=node.Text;
					// PAYNO is parsed as decimal here and converted by the DataRow into the Int32
					// column.
					NewRow["PAYNO"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["PAYNO"].ToString());				
					NewRow["PAYMN"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["PAYMN"].ToString());
					NewRow["MNGMN"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["MNGMN"].ToString());				
					NewRow["CORRECTNO"]=int.Parse(DayStatDS.Tables[0].Rows[0]["CORRECTNO"].ToString());				
					NewRow["CORRECTMN"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["CORRECTMN"].ToString());				
					NewRow["TrueMN"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["TrueMN"].ToString());				
				}
				else
				{
					NewRow["DPTCODE"]=node.ID.ToString();
					NewRow["DPTNAME"]=node.Text;
					NewRow["PAYNO"]=0;				
					NewRow["PAYMN"]=0;
					NewRow["MNGMN"]=0;				
					NewRow["CORRECTNO"]=0;				
					NewRow["CORRECTMN"]=0;				
					NewRow["TrueMN"]=0;					
				}
				DeptDayTable.Rows.Add(NewRow);
			}
			else
			{
				// Each child row starts at zero and adds up every row GetDeptDate returned for
				// that child's subtree, e.g. subtree rows with PAYMN 100 and 50 give 150.
				foreach(TreeNode node1 in node.Nodes)
				{
					DataRow NewRow=DeptDayTable.NewRow();
					NewRow["DPTCODE"]=node1.ID.ToString();
					NewRow["DPTNAME"]=node1.Text;
					NewRow["PAYNO"]=0;				
					NewRow["PAYMN"]=0;
					NewRow["MNGMN"]=0;				
					NewRow["CORRECTNO"]=0;				
					NewRow["CORRECTMN"]=0;				
					NewRow["TrueMN"]=0;	
					try
					{
						DayStatDS=GetDeptDate(node1.ID.ToString(),SDate,EDate,EmpCode);
					}
					catch(Exception error)
					{
						throw new Exception(error.Message);
					}
					for(int i=0;i<DayStatDS.Tables[0].Rows.Count;i++)
					{
						NewRow["PAYNO"]=int.Parse(NewRow["PAYNO"].ToString())+int.Parse(DayStatDS.Tables[0].Rows[i]["PAYNO"].ToString());
						NewRow["PAYMN"]=decimal.Parse(NewRow["PAYMN"].ToString())+decimal.Parse(DayStatDS.Tables[0].Rows[i]["PAYMN"].ToString());	
						NewRow["MNGMN"]=decimal.Parse(NewRow["MNGMN"].ToString())+decimal.Parse(DayStatDS.Tables[0].Rows[i]["MNGMN"].ToString());	
						NewRow["CORRECTNO"]=int.Parse(NewRow["CORRECTNO"].ToString())+decimal.Parse(DayStatDS.Tables[0].Rows[i]["CORRECTNO"].ToString());	
						NewRow["CORRECTMN"]=decimal.Parse(NewRow["CORRECTMN"].ToString())+decimal.Parse(DayStatDS.Tables[0].Rows[i]["CORRECTMN"].ToString());	
						NewRow["TrueMN"]=decimal.Parse(NewRow["TrueMN"].ToString())+decimal.Parse(DayStatDS.Tables[0].Rows[i]["TrueMN"].ToString());	
					}
					// This empties Tempds, and with it the shared TempTable, so the next child's
					// sum does not include this child's rows.
					DayStatDS.Clear();
					DeptDayTable.Rows.Add(NewRow);

				}
				try
				{
					// This queries the department's own figures separately from its children's;
					// DayStatDS is passed by ref and read afresh below.
					st.RPT_SalesDate_DeptStatTotal(DeptCode,SDate,EDate,0,ref DayStatDS);
				}
				catch(Exception error)
				{
					throw new Exception(error.Message);
				}
				// The "本部门" row for the department itself is added only when its own query returns
				// rows, and only row 0 is used.
				if(DayStatDS.Tables[0].Rows.Count>0)
				{
					DataRow NewRow=DeptDayTable.NewRow();
					NewRow["DPTCODE"]=DeptCode;
					NewRow["DPTNAME"]="本部门";
					NewRow["PAYNO"]=int.Parse(DayStatDS.Tables[0].Rows[0]["PAYNO"].ToString());				
					NewRow["PAYMN"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["PAYMN"].ToString());
					NewRow["MNGMN"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["MNGMN"].ToString());				
					NewRow["CORRECTNO"]=int.Parse(DayStatDS.Tables[0].Rows[0]["CORRECTNO"].ToString());				
					NewRow["CORRECTMN"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["CORRECTMN"].ToString());				
					NewRow["TrueMN"]=decimal.Parse(DayStatDS.Tables[0].Rows[0]["TrueMN"].ToString());				
					DeptDayTable.Rows.Add(NewRow);
				}
			}
			// RptDS receives DeptDayTable once per call, another reason each instance supports a
			// single report.
			RptDS.Tables.Add(DeptDayTable);

			return RptDS;

		}

	}
}
