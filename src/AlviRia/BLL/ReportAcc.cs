/*
 * Builds a per-department, per-day consumption summary for a report and adds it to RptDS.
 * AddDPTData fills the department tree, then takes one of two paths. For a department with no
 * children it lists that department's rows. Otherwise it merges each child's subtree rows by child
 * and trade date, and for BillType 1 appends the parent's own rows. GetDeptDate walks the tree
 * recursively, calling the daily payment procedure and converting its rows through FillDS into the
 * shared TempTable. TempTable's column order (code, name, count, amount, correction count,
 * correction amount, total, date) is what AddDPTData and IsInTable read by index.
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
	/// ReportAcc 的摘要说明。
	/// </summary>
	public class ReportAcc
	{
		protected  Microsoft.Web.UI.WebControls.TreeView DptTree = new Microsoft.Web.UI.WebControls.TreeView();
		/// <summary>
		/// Shared across the recursion: FillDS appends rows here and returns this same object, so
		/// one table gathers a whole subtree until Tempds is cleared.
		/// </summary>
		System.Data.DataTable TempTable = new DataTable("TempTable");
		//     存放消费的临时表，基表字段与报表模板对应
		private System.Data.DataTable DeptDayTable =  new DataTable("DeptDayTable");
		//存放消费汇总的临时表，基表字段与报表模板对应
		private GetTreeView tr = new GetTreeView();
        private ST_DEPTPAYMENT_DAY SDD = new ST_DEPTPAYMENT_DAY();
		System.Data.DataSet Tempds = new DataSet();
		
		BASE_SYSPARA SYSPARA = new BASE_SYSPARA();
		BASE_DEPT baseDept = new BASE_DEPT();
		BASE_DEPTInfo baseDeptInfo = new BASE_DEPTInfo();

		public System.Data.DataSet RptDS = new DataSet();
		public ReportAcc()
		{
		}
		//1、创建语义表：存放数据库原始数据
		private void CreateTable()
		{
			TempTable.Columns.Add("DPTCODE",System.Type.GetType("System.String") ); //部门编码
			TempTable.Columns.Add("DPTNAME",System.Type.GetType("System.String") ); //部门名称
			TempTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32") ); //消费笔数
			TempTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal") ); //消费金额
			TempTable.Columns.Add("CORRECTNO",System.Type.GetType("System.Int32") ); //修正笔数
			TempTable.Columns.Add("CORRECTMN",System.Type.GetType("System.Decimal") ); //修正金额
			TempTable.Columns.Add("TRANMN",System.Type.GetType("System.Decimal") ); //总金额
			TempTable.Columns.Add("OPDT",System.Type.GetType("System.String") ); //交易日期
			
			DeptDayTable.Columns.Add("DPTCODE",System.Type.GetType("System.String") ); //部门编码
			DeptDayTable.Columns.Add("DPTNAME",System.Type.GetType("System.String") ); //部门名称
			DeptDayTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32") ); //消费笔数
			DeptDayTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal") ); //消费金额
			DeptDayTable.Columns.Add("CORRECTNO",System.Type.GetType("System.Int32") ); //修正笔数
			DeptDayTable.Columns.Add("CORRECTMN",System.Type.GetType("System.Decimal") ); //修正金额
			DeptDayTable.Columns.Add("TRANMN",System.Type.GetType("System.Decimal") ); //总金额
			DeptDayTable.Columns.Add("OPDT",System.Type.GetType("System.String") ); //交易日期
		}
		//2、存放数据
		private System.Data.DataTable FillDS(System.Data.DataSet ds,int BillType)
		{

			// Only BillType 1 converts rows; any other value adds nothing and returns TempTable
			// unchanged. Procedure columns are read by position: 1 count, 2 amount, 12 correction
			// count, 13 correction amount, 14 date. TRANMN is amount minus correction amount, e.g.
			// 100.00 - 5.00 = 95.00.
			if(BillType == 1)
			{
				for(int i =0; i < ds.Tables[0].Rows.Count; i++)
				{
					System.Data.DataRow dr = TempTable.NewRow();
					dr["DPTCODE"] = ds.Tables[0].Rows[0][0].ToString();
					dr["DPTNAME"] = "TempName";
					dr["PAYNO"] = int.Parse(ds.Tables[0].Rows[i][1].ToString());
					dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					dr["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[i][12].ToString());
					dr["CORRECTMN"] = decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
					dr["TRANMN"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString()) - decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
					dr["OPDT"] = ds.Tables[0].Rows[i][14].ToString();
					TempTable.Rows.Add(dr);
				}
			}
			return TempTable;
		}

		/// <summary>
		/// Queries the procedure for DeptCode, appends through FillDS, recurses into each child,
		/// and returns Tempds holding TempTable. Total is passed by ref and not read afterwards.
		/// </summary>
		private System.Data.DataSet GetDeptDate(string DeptCode, string SDate, string EDate, string EmpCode,int BillType)
		{
			TreeNode DeptNode = new TreeNode();
			System.Data.DataSet ds = new DataSet();
			decimal Total = 0;
			//遍历部门树,取得他所有的子节点节点DPTCODE的value值 
			DeptNode = tr.FindInTreeView(DeptCode,DptTree);
			//调用存储过程，得出数据
			try
			{
				SDD.RPT_DEPTPAYMENT_ACC_DAY(DeptCode,SDate,EDate,ref Total,ref ds);
			}
			catch(System.Exception e)
			{  
				throw new Exception( e.Message);
			}
			if(DeptNode.Nodes.Count == 0)
			{
				TempTable = FillDS(ds,BillType);
			}
			else
			{
				if(ds.Tables[0].Rows.Count > 0)
				{
					TempTable = FillDS(ds,BillType);
				} 
				foreach(TreeNode DP in DeptNode.Nodes)
				{
					GetDeptDate(DP.ID.ToString(),SDate,EDate,EmpCode,BillType);
				} 
			}
			// TempTable is always the same object; removing it before adding keeps it in Tempds
			// exactly once.
			if(Tempds.Tables.Count >0)
			{
				Tempds.Tables.Remove(TempTable);
			}
			Tempds.Tables.Add(TempTable);
			return Tempds;	
		}
		
		/// <summary>
		/// Scans every row for one whose column 7 (OPDT) and column 0 (DPTCODE) equal the given
		/// values. row is reset to 0, and when several rows match it ends on the last one. With no
		/// match it returns false and row stays 0, so row only means something when the result is
		/// true.
		/// </summary>
		public bool IsInTable(System.Data.DataTable Table,string dptcode,string opdt,ref int row)
		{
			bool bol = false;
			row = 0;
			for(int i=0; i<Table.Rows.Count; i++)
			{
				if(Table.Rows[i][7].ToString() == opdt  && Table.Rows[i][0].ToString() ==dptcode)
				{
					bol = true;
					row = i;
				}
			}
			return bol;

		}

		public void AddDPTData(string DeptCode, string SDate, string EDate, string EmpCode, int BillType)
		{
			
			// CreateTable adds columns to the field tables, and DptTree must be filled before
			// GetDeptDate searches it, so each instance serves one AddDPTData call.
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
					ds = GetDeptDate(DeptCode, SDate, EDate, EmpCode, BillType);
				}
				catch(System.Exception e)
				{  
					throw new Exception( e.Message);
				}
				// Column 2 of TempTable is PAYNO. Rows with a nonzero count are copied. Rows with
				// zero become a zero row keyed by the node ID and dated today with
				// ToShortDateString, whose format follows the current culture. A department with
				// no rows at all gets one such zero row.
				if(ds.Tables[0].Rows.Count > 0)
				{
					for(int i=0; i<ds.Tables[0].Rows.Count; i++) 
					{  //如果没有明细记录,那么就不取数据
						if(int.Parse(ds.Tables[0].Rows[i][2].ToString()) != 0)
						{
							System.Data.DataRow dr = DeptDayTable.NewRow();
							dr["DPTCODE"] = ds.Tables[0].Rows[i][0].ToString();
							dr["DPTNAME"] = DeptNode.Text;
							dr["PAYNO"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
							dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
							dr["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[i][4].ToString());
							dr["CORRECTMN"] = decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
							dr["TRANMN"] = decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
							dr["OPDT"] = ds.Tables[0].Rows[i][7].ToString();
							DeptDayTable.Rows.Add(dr);
						}
						else
						{
							System.Data.DataRow dr = DeptDayTable.NewRow();
							dr["DPTCODE"] = DeptNode.ID.ToString(); 
							dr["DPTNAME"] = DeptNode.Text;
							dr["PAYNO"] = 0;
							dr["PAYMN"] = 0;
							dr["CORRECTNO"] = 0;
							dr["CORRECTMN"] = 0;
							dr["TRANMN"] = 0;
							dr["OPDT"] = DateTime.Today.ToShortDateString();
							DeptDayTable.Rows.Add(dr);
						}
					}
				}
				else
				{
					System.Data.DataRow dr = DeptDayTable.NewRow();
					dr["DPTCODE"] = DeptNode.ID.ToString(); 
					dr["DPTNAME"] = DeptNode.Text;
					dr["PAYNO"] = 0;
					dr["PAYMN"] = 0;
					dr["CORRECTNO"] = 0;
					dr["CORRECTMN"] = 0;
					dr["TRANMN"] = 0;
					dr["OPDT"] = DateTime.Today.ToShortDateString();
					DeptDayTable.Rows.Add(dr);
				}
			}
			else
			{
				foreach(TreeNode DP in DeptNode.Nodes)//循环它的子节点
				{

					try
					{
						ds = GetDeptDate(DP.ID.ToString(), SDate, EDate, EmpCode, BillType);
					}
					catch(System.Exception e)
					{  
						throw new Exception( e.Message);
					}

					// A child whose subtree returned nothing gets a single zero row dated today.
					if(ds.Tables[0].Rows.Count == 0)
					{
						System.Data.DataRow dr = DeptDayTable.NewRow();
						dr["DPTCODE"] = DP.ID.ToString();
						dr["DPTNAME"] = DP.Text;
						dr["PAYNO"] = 0;
						dr["PAYMN"] = 0;
						dr["CORRECTNO"] = 0;
						dr["CORRECTMN"] = 0;
						dr["TRANMN"] = 0;
						dr["OPDT"] = DateTime.Today.ToShortDateString();
						DeptDayTable.Rows.Add(dr);
					}
					else
					{
						// Rows with a nonzero count are merged by child code and date: the first
						// row for a date is inserted, and later ones add to it. Example: two rows
						// on the same date with PAYNO 3 and 2 and PAYMN 12.00 and 8.00 become one
						// row with 5 and 20.00. Zero-count rows are dropped.
						for(int i=0; i<ds.Tables[0].Rows.Count; i++)//循环第i条记录
						{
							if(int.Parse(ds.Tables[0].Rows[i][2].ToString()) != 0)
							{
								int row=0;
								bool inTable = IsInTable(DeptDayTable, DP.ID.ToString(),ds.Tables[0].Rows[i][7].ToString(),ref row);
								if(!inTable)
								{
									System.Data.DataRow dr = DeptDayTable.NewRow();
									dr["DPTCODE"] = DP.ID.ToString();
									dr["DPTNAME"] = DP.Text;
									dr["PAYNO"] = int.Parse(ds.Tables[0].Rows[i][2].ToString());
									dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
									dr["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[i][4].ToString());
									dr["CORRECTMN"] = decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
									dr["TRANMN"] = decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
									dr["OPDT"] = ds.Tables[0].Rows[i][7].ToString();
									DeptDayTable.Rows.Add(dr);
								}
								else
								{
									DeptDayTable.Rows[row]["PAYNO"] = int.Parse(DeptDayTable.Rows[row]["PAYNO"].ToString()) + int.Parse(ds.Tables[0].Rows[i][2].ToString());
									DeptDayTable.Rows[row]["PAYMN"] = decimal.Parse(DeptDayTable.Rows[row]["PAYMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
									DeptDayTable.Rows[row]["CORRECTNO"] = int.Parse(DeptDayTable.Rows[row]["CORRECTNO"].ToString()) + int.Parse(ds.Tables[0].Rows[i][4].ToString());
									DeptDayTable.Rows[row]["CORRECTMN"] = decimal.Parse(DeptDayTable.Rows[row]["CORRECTMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
									DeptDayTable.Rows[row]["TRANMN"] = decimal.Parse(DeptDayTable.Rows[row]["TRANMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
								}
							
							}
						} 
						// Clears every table of Tempds, i.e. the shared TempTable, so the next
						// child starts with none of the previous child's rows.
						ds.Clear();
					}
				}
				// The parent's own rows come straight from the procedure, so they are read in its
				// column layout (1, 2, 12, 13, 14) rather than TempTable's. They are appended only
				// for BillType 1 and are not merged by date. Total is not read.
				decimal Total =0;
				try
				{
					SDD.RPT_DEPTPAYMENT_ACC_DAY(DeptCode,SDate,EDate,ref Total,ref ds);
				}
				catch(System.Exception e)
				{  
					throw new Exception( e.Message);
				}
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                            if (BillType == 1)
                            {
                                System.Data.DataRow dr = DeptDayTable.NewRow();
                                // The department name is loaded into the shared baseDeptInfo for
                                // every row, always for the same DeptCode.
                                baseDeptInfo.DPTCODE = DeptCode;
                                baseDept.Load(baseDeptInfo);

                                dr["DPTCODE"] = DeptCode;
                                dr["DPTNAME"] = baseDeptInfo.DPTNAME;
                                dr["PAYNO"] = int.Parse(ds.Tables[0].Rows[i][1].ToString());
                                dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
                                dr["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[i][12].ToString());
                                dr["CORRECTMN"] = decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
                                dr["TRANMN"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString()) - decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
                                dr["OPDT"] = ds.Tables[0].Rows[i][14].ToString();
                                DeptDayTable.Rows.Add(dr);
                            }
                    }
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
		/// table makes Rows[0] throw IndexOutOfRangeException.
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
