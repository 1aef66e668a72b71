/*
 * Builds a per-department business statistics table for a report and places it in RptDS.
 * AddDPTData fills the department tree for an employee and finds the requested department. For a
 * department with no children it copies its first result row. Otherwise it adds one summed row per
 * child, then a row for the department itself. GetDeptDate calls the report procedure recursively
 * down the tree and appends every row into the shared TempTable, which Tempds holds as its only
 * table. GetEmpName and SysName are separate lookups used alongside the report.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using Microsoft.Web.UI.WebControls;
using AlviRia.Common;
using AlviRia.DataModel;
using AlviRia.BLL;


namespace AlviRia.BLL
{
	/// <summary>
	/// DeptBusinessCountRpt 的摘要说明。
	/// </summary>
	public class DeptBusinessCountRpt
	{
		/// <summary>
		/// Filled by tr.FillRptTree inside AddDPTData. GetDeptDate searches this tree, so it only
		/// finds nodes after AddDPTData has filled it.
		/// </summary>
		protected  Microsoft.Web.UI.WebControls.TreeView DptTree = new Microsoft.Web.UI.WebControls.TreeView();
		/// <summary>
		/// Shared accumulator for the recursion. FillDS appends to it and returns this same object,
		/// so rows from a department and all its descendants collect here until Tempds is cleared.
		/// Tempds keeps it as its single table, and GetDeptDate returns that same Tempds on every
		/// call.
		/// </summary>
		System.Data.DataTable TempTable = new DataTable("TempTable");
		//     存放部门经营统计的临时表，基表字段与报表模板对应
		private System.Data.DataTable DeptDayTable =  new DataTable("DeptDayTable");//存放最终的部门经营统计表
		GetTreeView tr = new GetTreeView();
		AlviRia.DataModel.ST_REPORTS SDD = new ST_REPORTS();
		System.Data.DataSet Tempds =new DataSet();
		AlviRia.DataModel.BASE_SYSPARA SYSPARA = new AlviRia.DataModel.BASE_SYSPARA();
		public System.Data.DataSet RptDS = new DataSet();

		public DeptBusinessCountRpt()
		{
		}
		//1、创建语义表：存放数据库原始数据
		private void CreateTable()
		{
			TempTable.Columns.Add("DPTCODE",System.Type.GetType("System.String") ); //部门编码
			TempTable.Columns.Add("DPTNAME",System.Type.GetType("System.String") );//部门名称	
			TempTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal") ); //消费金额
			TempTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32") ); //消费笔数
			TempTable.Columns.Add("MEAL1",System.Type.GetType("System.Int32") ); //早餐人数
			TempTable.Columns.Add("MEAL2",System.Type.GetType("System.Int32") ); //中餐人数
			TempTable.Columns.Add("MEAL3",System.Type.GetType("System.Int32") ); //晚餐人数
			TempTable.Columns.Add("Eaters",System.Type.GetType("System.Int32")  ); //就餐人数
			TempTable.Columns.Add("AveEat",System.Type.GetType("System.Decimal")  ); //平均就餐人数
			TempTable.Columns.Add("AveCard",System.Type.GetType("System.Int32") ); //平均持卡人数
			TempTable.Columns.Add("AvePeople",System.Type.GetType("System.Int32") ); //领卡趋势
			TempTable.Columns.Add("EatRate",System.Type.GetType("System.Decimal") ); //人均可维持天数
			
			//部门经营统计表
			DeptDayTable.Columns.Add("DPTCODE",System.Type.GetType("System.String") ); //部门编码
			DeptDayTable.Columns.Add("DPTNAME",System.Type.GetType("System.String") );//部门名称	
			DeptDayTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal") ); //消费金额
			DeptDayTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32") ); //消费笔数
			DeptDayTable.Columns.Add("MEAL1",System.Type.GetType("System.Int32") ); //早餐人数
			DeptDayTable.Columns.Add("MEAL2",System.Type.GetType("System.Int32") ); //中餐人数
			DeptDayTable.Columns.Add("MEAL3",System.Type.GetType("System.Int32") ); //晚餐人数
			DeptDayTable.Columns.Add("Eaters",System.Type.GetType("System.Int32")  ); //就餐人数
			DeptDayTable.Columns.Add("AveEat",System.Type.GetType("System.Decimal")  ); //平均就餐人数
			DeptDayTable.Columns.Add("AveCard",System.Type.GetType("System.Int32") ); //平均持卡人数
			DeptDayTable.Columns.Add("AvePeople",System.Type.GetType("System.Int32") ); //领卡趋势
			DeptDayTable.Columns.Add("EatRate",System.Type.GetType("System.Decimal") ); //人均可维持天数
		}
		//2、存放数据
		private System.Data.DataTable FillDS(System.Data.DataSet ds)
		{

				// Appends one TempTable row per result row without clearing first, so repeated
				// calls from the recursion keep adding to the same table. Values go through
				// ToString before parsing, so a DBNull field becomes an empty string and the parse
				// throws FormatException.
				for(int i =0; i < ds.Tables[0].Rows.Count; i++)
				{
					System.Data.DataRow dr = TempTable.NewRow();
					dr["DPTCODE"] = ds.Tables[0].Rows[0]["DPTCODE"].ToString();
					dr["DPTNAME"] =  "TempName";
					dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[i]["PAYMN"].ToString());
					dr["PAYNO"] = int.Parse(ds.Tables[0].Rows[i]["PAYNO"].ToString());
					dr["MEAL1"] = int.Parse(ds.Tables[0].Rows[i]["MEAL1"].ToString());
					dr["MEAL2"] = int.Parse(ds.Tables[0].Rows[i]["MEAL2"].ToString());
					dr["MEAL3"] = int.Parse(ds.Tables[0].Rows[i]["MEAL3"].ToString());
					dr["Eaters"] = int.Parse(ds.Tables[0].Rows[i]["Eaters"].ToString());
					dr["AveEat"] = decimal.Parse(ds.Tables[0].Rows[i]["AveEat"].ToString());
					dr["AveCard"] =int.Parse(ds.Tables[0].Rows[i]["AveCard"].ToString());
					dr["AvePeople"] =int.Parse(ds.Tables[0].Rows[i]["AvePeople"].ToString());
					dr["EatRate"] =decimal.Parse(ds.Tables[0].Rows[i]["EatRate"].ToString());
					
					TempTable.Rows.Add(dr);
				}
			return TempTable;
		}

		/// <summary>
		/// Queries the procedure for DeptCode, appends its rows to TempTable, then repeats for each
		/// child node. EmpCode is only passed along. It returns Tempds, whose single table holds
		/// the rows of the whole subtree collected since the last clear.
		/// </summary>
		private System.Data.DataSet GetDeptDate(string DeptCode, string SDate, string EDate, string EmpCode)
		{
			TreeNode DeptNode = new TreeNode();
			System.Data.DataSet ds = new DataSet();
			string message ="";
			string paraname ="";
			//遍历部门树,取得他所有的子节点节点DPTCODE的value值 
			DeptNode = tr.FindInTreeView(DeptCode,DptTree);
			//调用存储过程，得出数据
			try
			{
				SDD.RPT_BUSINESSSTATDS(SDate,EDate,DeptCode,ref ds,ref message,ref paraname);
			}
			catch(System.Exception e)
			{  
				throw new Exception( e.Message);
			}
			// A node without children always has its rows appended. A node with children adds its
			// own rows only when the procedure returned any, then recurses into each child.
			if(DeptNode.Nodes.Count == 0)
			{
				TempTable = FillDS(ds);
			}
			else
			{
				if(ds.Tables[0].Rows.Count > 0)
				{
					TempTable = FillDS(ds);
				} 
				foreach(TreeNode DP in DeptNode.Nodes)
				{
					GetDeptDate(DP.ID.ToString(),SDate,EDate,EmpCode);
				} 
			}
			// TempTable is the same object every time, so it is removed and re-added to keep
			// Tempds holding it exactly once. On the first call the collection is empty and only
			// the Add runs.
			if(Tempds.Tables.Count >0)
			{
				Tempds.Tables.Remove(TempTable);
			}
			Tempds.Tables.Add(TempTable);
			return Tempds;	
		}

		public void AddDPTData(string DeptCode, string SDate, string EDate, string EmpCode)
		{
			
			// CreateTable adds columns to the field tables, so each instance serves one AddDPTData
			// call. A second call would add column names already present, which
			// DataColumnCollection rejects with DuplicateNameException.
			CreateTable();
			TreeNode DeptNode = new TreeNode();
			System.Data.DataSet ds = new DataSet();
			//先得到部门树
			tr.FillRptTree(EmpCode,DptTree);
			//遍历部门树,取得他所有的子节点节点DPTCODE的value值 
			DeptNode = tr.FindInTreeView(DeptCode,DptTree);
			if(DeptNode.Nodes.Count == 0)//没有子节点,那么从总表里面取这个的值
			{
				//调用存储过程，得出数据
				try
				{
					ds = GetDeptDate(DeptCode, SDate, EDate, EmpCode);
				}
				catch(System.Exception e)
				{  
					throw new Exception( e.Message);
				}
				// The row is taken from the first result row and labelled with the tree node's
				// text. With no data, a zero row keyed by the node ID is added instead.
				System.Data.DataRow dr = DeptDayTable.NewRow();
				if(ds.Tables[0].Rows.Count > 0)
				{
					dr["DPTCODE"] = ds.Tables[0].Rows[0]["DPTCODE"].ToString();
					dr["DPTNAME"] = DeptNode.Text;
					dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[0]["PAYMN"].ToString());
					dr["PAYNO"] = decimal.Parse(ds.Tables[0].Rows[0]["PAYNO"].ToString());
					dr["MEAL1"] = int.Parse(ds.Tables[0].Rows[0]["MEAL1"].ToString());
					dr["MEAL2"] = int.Parse(ds.Tables[0].Rows[0]["MEAL2"].ToString());
					dr["MEAL3"] = int.Parse(ds.Tables[0].Rows[0]["MEAL3"].ToString());
					dr["Eaters"] = int.Parse(ds.Tables[0].Rows[0]["Eaters"].ToString());
					dr["AveEat"] = decimal.Parse(ds.Tables[0].Rows[0]["AveEat"].ToString());
					dr["AveCard"] = int.Parse(ds.Tables[0].Rows[0]["AveCard"].ToString());
					dr["AvePeople"] = int.Parse(ds.Tables[0].Rows[0]["AvePeople"].ToString());
					dr["EatRate"] = decimal.Parse(ds.Tables[0].Rows[0]["EatRate"].ToString());
				}
				else
				{
					dr["DPTCODE"] = DeptNode.ID.ToString(); 
					dr["DPTNAME"] = DeptNode.Text;
					dr["PAYMN"] = 0;
					dr["PAYNO"] = 0;
					dr["MEAL1"] = 0;
					dr["MEAL2"] = 0;
					dr["MEAL3"] = 0;
					dr["Eaters"] = 0;
					dr["AveEat"] = 0;
					dr["AveCard"] = 0;
					dr["AvePeople"] = 0;
					dr["EatRate"] = 0;
		
				}
				DeptDayTable.Rows.Add(dr);
			}
			else
			{
				// For each child, one row starts at zero and accumulates every row of that child's
				// subtree, so a child's figures include all of its descendants.
				foreach(TreeNode DP in DeptNode.Nodes)//循环它的子节点
				{
					System.Data.DataRow dr = DeptDayTable.NewRow();
					dr["DPTCODE"] = DP.ID.ToString();
					dr["DPTNAME"] = DP.Text;
					dr["PAYMN"] = 0;
					dr["PAYNO"] = 0;
					dr["MEAL1"] = 0;
					dr["MEAL2"] = 0;
					dr["MEAL3"] = 0;
					dr["Eaters"] = 0;
					dr["AveEat"] = 0;
					dr["AveCard"] = 0;
					dr["AvePeople"] = 0;
					dr["EatRate"] = 0;
			
					try
					{
						ds = GetDeptDate(DP.ID.ToString(), SDate, EDate, EmpCode);
					}
					catch(System.Exception e)
					{  
						throw new Exception( e.Message);
					}
					
					for(int i=0; i<ds.Tables[0].Rows.Count; i++)
					{
						dr["PAYMN"] = decimal.Parse(dr["PAYMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i]["PAYMN"].ToString());
						dr["PAYNO"] = int.Parse(dr["PAYNO"].ToString()) + int.Parse(ds.Tables[0].Rows[i]["PAYNO"].ToString());
						dr["MEAL1"] = int.Parse(dr["MEAL1"].ToString()) + int.Parse(ds.Tables[0].Rows[i]["MEAL1"].ToString());
						dr["MEAL2"] = int.Parse(dr["MEAL2"].ToString()) + int.Parse(ds.Tables[0].Rows[i]["MEAL2"].ToString());
						dr["MEAL3"] = int.Parse(dr["MEAL3"].ToString()) + int.Parse(ds.Tables[0].Rows[i]["MEAL3"].ToString());
						dr["Eaters"] = int.Parse(dr["Eaters"].ToString()) + int.Parse(ds.Tables[0].Rows[i]["Eaters"].ToString());
						// AveEat, AveCard and EatRate are summed here and divided by the row
						// count after the loop, giving a true mean. AveEat is rounded to 2
						// places, AveCard to 0 and EatRate to 4.
						dr["AveEat"] = decimal.Parse(dr["AveEat"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i]["AveEat"].ToString());
						dr["AveCard"] =int.Parse(dr["AveCard"].ToString()) + int.Parse(ds.Tables[0].Rows[i]["AveCard"].ToString());
						dr["AvePeople"] = int.Parse(dr["AvePeople"].ToString()) + int.Parse(ds.Tables[0].Rows[i]["AvePeople"].ToString());
						dr["EatRate"] =	decimal.Parse(dr["EatRate"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i]["EatRate"].ToString());
					}
					// Example: two rows with AveEat 10.5 and 11 give 21.5 / 2 = 10.75. AveCard 2
					// and 3 give 5 / 2 = 2.5, which decimal.Round takes to 2 because it rounds
					// midpoints to even. AvePeople is not divided and stays a sum.
					if(ds.Tables[0].Rows.Count > 0)
					{
						int n = ds.Tables[0].Rows.Count;
						dr["AveEat"] = decimal.Round(decimal.Parse(dr["AveEat"].ToString())/n,2);
						dr["AveCard"] = decimal.Round(decimal.Parse(dr["AveCard"].ToString())/n,0);
						dr["EatRate"] = decimal.Round(decimal.Parse(dr["EatRate"].ToString())/n,4);
					}
					// DataSet.Clear empties every table in Tempds, which is the shared TempTable,
					// so the next child's totals start from no rows. Without it, each child would
					// also include the rows of the children before it.
					ds.Clear();
					DeptDayTable.Rows.Add(dr);
				}
				// After the children, the procedure is called once more for the parent code
				// itself. If it returns rows, the first is added under the label 本部门, so this row
				// follows the child rows. strCode and strVisit only receive the procedure's ref
				// values.
				string strCode ="";	string strVisit="";
				try
				{
					SDD.RPT_BUSINESSSTATDS(SDate,EDate,DeptCode,ref ds,ref strCode,ref strVisit);
				}
				catch(System.Exception e)
				{  
					throw new Exception( e.Message);
				}
				if(ds.Tables[0].Rows.Count > 0)
				{
					System.Data.DataRow dr = DeptDayTable.NewRow();
					dr["DPTCODE"] = DeptCode;
					dr["DPTNAME"] = "本部门";
					dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[0]["PAYMN"].ToString());
					dr["PAYNO"] = int.Parse(ds.Tables[0].Rows[0]["PAYNO"].ToString());
					dr["MEAL1"] = int.Parse(ds.Tables[0].Rows[0]["MEAL1"].ToString());
					dr["MEAL2"] = int.Parse(ds.Tables[0].Rows[0]["MEAL2"].ToString());
					dr["MEAL3"] = int.Parse(ds.Tables[0].Rows[0]["MEAL3"].ToString());
					dr["Eaters"] = int.Parse(ds.Tables[0].Rows[0]["Eaters"].ToString());
					dr["AveEat"] = decimal.Parse(ds.Tables[0].Rows[0]["AveEat"].ToString());
					dr["AveCard"] = int.Parse(ds.Tables[0].Rows[0]["AveCard"].ToString());
					dr["AvePeople"] = int.Parse(ds.Tables[0].Rows[0]["AvePeople"].ToString());
					dr["EatRate"] = decimal.Parse(ds.Tables[0].Rows[0]["EatRate"].ToString());
					DeptDayTable.Rows.Add(dr);
				}
			}
			RptDS.Tables.Add(DeptDayTable);
		}
		/// <summary>
		/// Sets the code on a BASE_EMPInfo, passes it to Load, and returns EMPNAME read back from
		/// that same object.
		/// </summary>
		public string GetEmpName(string EmpCode)
		{
			BASE_EMPInfo EMPInfo = new BASE_EMPInfo();
			BASE_EMP Emp = new BASE_EMP();
			EMPInfo.EMPCODE = EmpCode;
			Emp.Load(EMPInfo);
			return EMPInfo.EMPNAME;
		}
		/// <summary>
		/// Reads the second column of the first row of the first table from GetAllDS. An empty
		/// table makes Rows[0] throw IndexOutOfRangeException. Failures from GetAllDS reach the
		/// caller as a plain Exception carrying only the message.
		/// </summary>
		public string SysName()
		{
			string sysname;
			System.Data.DataSet ds;
			
			try
			{
				ds =SYSPARA.GetAllDS();
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}
			sysname = ds.Tables[0].Rows[0][1].ToString();
			return sysname;
		}
		
	}
}
