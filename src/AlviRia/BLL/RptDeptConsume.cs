/*
 * Builds a department consumption summary from a department tree and from per-department totals
 * returned by ST_DEPTPAYMENT_DAY. AddGetRptData fills DptTree and finds the requested department.
 * It then writes one ConsumeTable row per child, each summing that child's whole subtree, followed
 * by the department's own rows. GetRptData walks a subtree recursively, and FillDS appends each
 * department's rows to TempTable, which is summed and cleared between children. CreateTable adds
 * columns to both instance tables, so an instance serves one AddGetRptData call; a second call
 * adds duplicate columns and throws.
 */
using System;
using System.Data;
using AlviRia.DataModel;
using Microsoft.Web.UI.WebControls;

namespace AlviRia.BLL
{
	/// <summary>
	///		RptDeptConsume 的摘要说明。
	/// </summary>
	public class RptDeptConsume
	{
		/// <summary>
		/// Scratch accumulator for one subtree at a time, emptied after each use.
		/// </summary>
		private System.Data.DataTable TempTable=new System.Data.DataTable("TempTable");
		private System.Data.DataTable ConsumeTable=new System.Data.DataTable("ConsumeTable");
		private TreeView DptTree=new TreeView();
		private ST_DEPTPAYMENT_DAY SDD=new ST_DEPTPAYMENT_DAY();
		private GetTreeView tr=new GetTreeView();
		//部门消费统计报表内码由 0.转账 1.月卡 2.定值卡轮循处理来的
		//0.转账 1.月卡 2.定值卡

		public RptDeptConsume()
		{
		}

		
		public DataTable AddGetRptData(String DeptCode,String SDate,String EDate,int ComType,String EmpCode)
		{
			try
			{
				CreateTable();
			
				TreeNode objNode=new TreeNode();
				DataSet ds=new DataSet();

				tr.FillRptTree(EmpCode,DptTree);
				objNode=tr.FindInTreeView(DeptCode, DptTree);							
				// A leaf department is reported as its own rows, each labelled with the node text,
				// or as a single zero row if it has none.
				if(objNode.Nodes.Count==0)
				{					
					DataRow dr=ConsumeTable.NewRow();
					GetRptData(DeptCode,SDate,EDate,ComType);
					if(TempTable.Rows.Count==0)
					{
						dr["DPTNAME"]=objNode.Text;
						dr["PAYNO"]=0;
						dr["PAYMN"]=0;
						ConsumeTable.Rows.Add(dr);
					}
					else
					{
						for(int i=0;i<TempTable.Rows.Count;i++)
						{
							dr=ConsumeTable.NewRow();
							dr["DPTNAME"]=objNode.Text;
							dr["PAYNO"]=int.Parse(TempTable.Rows[i][1].ToString());
							dr["PAYMN"]=decimal.Parse(TempTable.Rows[i][2].ToString());
							ConsumeTable.Rows.Add(dr);
						}
					}
					TempTable.Clear();
				}
				else
				{					
					// Each child's row sums column 1 as the count and column 2 as the amount over
					// the child and all its descendants. Example: child rows (3, 10.50) and a
					// grandchild row (2, 4.00) give PAYNO 5 and PAYMN 14.50.
					foreach(TreeNode tnRoot in objNode.Nodes)
					{
						DataRow dr=ConsumeTable.NewRow();
						dr["DPTNAME"]=tnRoot.Text;
						dr["PAYNO"]=0;
						dr["PAYMN"]=0;
						GetRptData(tnRoot.ID.ToString(),SDate,EDate,ComType);
						for(int i=0;i<TempTable.Rows.Count;i++)
						{
							dr["PAYNO"]=int.Parse(dr["PAYNO"].ToString())+int.Parse(TempTable.Rows[i][1].ToString());
							dr["PAYMN"]=decimal.Parse(dr["PAYMN"].ToString())+decimal.Parse(TempTable.Rows[i][2].ToString());
						}
						ConsumeTable.Rows.Add(dr);
						TempTable.Clear();
					}
					decimal decCount=0;
					// The selected department's own rows are listed under 本部门, one per returned
					// row and not summed.
					SDD.RPT_DEPT_CONSUMEDSDS(DeptCode,SDate,EDate,ComType,ref decCount,ref ds);
					for(int j=0;j<ds.Tables[0].Rows.Count;j++)
					{
						DataRow dr=ConsumeTable.NewRow();
						dr["DPTNAME"]="本部门";
						dr["PAYNO"]=int.Parse(ds.Tables[0].Rows[j][1].ToString());
						dr["PAYMN"]=decimal.Parse(ds.Tables[0].Rows[j][2].ToString());
						ConsumeTable.Rows.Add(dr);
					}					
				}
			}
			catch(Exception ex)
			{
				// Callers receive a plain Exception that holds only the original message.
				throw new Exception(ex.Message);
			}
			return ConsumeTable;
		}
		
		/// <summary>
		///GetRptData根据部门编码获得统计信息
		/// </summary>
		/// <param name="DeptCode">部门编码</param>
		/// <param name="SDate"> 开始时间</param>
		/// <param name="EDate"> 结束时间</param>
		/// <param name="ComType">内码</param>
		private void GetRptData(String DeptCode,String SDate,String EDate,int ComType)
		{
			try
			{
				TreeNode objNode=new TreeNode();
				DataSet ds=new DataSet();

				decimal decCount=0;
				objNode=tr.FindInTreeView(DeptCode, DptTree);		
				SDD.RPT_DEPT_CONSUMEDSDS(DeptCode,SDate,EDate,ComType,ref decCount,ref ds);
				// Both branches append this department's own rows first, and only inner nodes then
				// recurse. TempTable therefore fills parent before children, and recursion depth
				// follows tree depth.
				if(objNode.Nodes.Count==0)
				{					
					FillDS(ds);
				}
				else
				{					
					FillDS(ds);
					foreach(TreeNode tnRoot in objNode.Nodes)
					{
						GetRptData(tnRoot.ID.ToString(),SDate,EDate,ComType);
					}
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		///FillDS将数据集中的统计信息填入TempTable
		/// </summary>
		/// <param name="ds">数据集</param>
		private void FillDS(DataSet ds)
		{
			
			// Columns are read by position: 0 name, 1 count, 2 amount. The values are parsed from
			// text, so an empty or non-numeric value throws FormatException.
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				DataRow dr=TempTable.NewRow();
				dr["DPTNAME"]=ds.Tables[0].Rows[i][0].ToString();
				dr["PAYNO"]=int.Parse(ds.Tables[0].Rows[i][1].ToString());
				dr["PAYMN"]=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				TempTable.Rows.Add(dr);
			}
		}

		/// <summary>
		/// CreateTable函数 创建表TempTable、ConsumeTable 
		/// </summary>
		private void CreateTable()
		{			
			TempTable.Columns.Add("DPTNAME",System.Type.GetType("System.String"));
			TempTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal"));

			ConsumeTable.Columns.Add("DPTNAME",System.Type.GetType("System.String"));
			ConsumeTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32"));
			ConsumeTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal"));

		}
	}
}
