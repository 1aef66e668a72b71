/*
 * Builds a payment report table for a department, drawn from an employee's department tree.
 * AddDPTData fills the tree, then either copies the rows GetDeptDate gathers for a leaf
 * department, or sums each child's subtree into one row per child and then adds rows for the
 * parent's own records. GetDeptDate queries one department and recurses into its children,
 * appending to the shared TempTable kept inside Tempds. The finished DeptDayTable is added to the
 * public RptDS. CreateTable adds columns every time and RptDS cannot take the same table twice, so
 * each instance serves one AddDPTData call.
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
	/// RptDeptPayment 的摘要说明。
	/// </summary>
	public class DeptPay
	{
		private BASE_SYSPARA SYSPARA=new BASE_SYSPARA();
		/// <summary>
		/// Filled by FillRptTree in AddDPTData; GetDeptDate looks nodes up in it, so it must be
		/// filled before any query runs.
		/// </summary>
		protected Microsoft.Web.UI.WebControls.TreeView DptTree = new Microsoft.Web.UI.WebControls.TreeView();
		/// <summary>
		/// Collects rows across every recursive GetDeptDate call; FillDS appends to and returns
		/// this same object.
		/// </summary>
		private DataTable TempTable = new DataTable("TempTable");
		private DataTable DeptDayTable = new DataTable("DeptDayTable");
		public DataSet RptDS = new DataSet();
		private GetTreeView tr = new GetTreeView();
		private ST_DEPTPAYMENT_DAY SDD = new ST_DEPTPAYMENT_DAY();
		/// <summary>
		/// Holds only TempTable, and GetDeptDate returns this shared set, so every call hands back
		/// the same object.
		/// </summary>
		private DataSet Tempds = new DataSet();
		private BASE_DEPT baseDept = new BASE_DEPT();
		private BASE_DEPTInfo baseDeptInfo = new BASE_DEPTInfo();
		public DeptPay()
		{
		}
		private void CreateTable()
		{
			TempTable.Columns.Add("DPTCODE",System.Type.GetType("System.String"));
			TempTable.Columns.Add("DPTNAME",System.Type.GetType("System.String"));
			TempTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("CORRECTNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("CORRECTMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("TRANMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("DPTCODE",System.Type.GetType("System.String"));
			DeptDayTable.Columns.Add("DPTNAME",System.Type.GetType("System.String"));
			DeptDayTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32"));
			DeptDayTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("CORRECTNO",System.Type.GetType("System.Int32"));
			DeptDayTable.Columns.Add("CORRECTMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("TRANMN",System.Type.GetType("System.Decimal"));
		}

		/// <summary>
		/// Only BillType 1 adds rows, reading the raw result by position: columns 1 and 2 give
		/// count and amount, and 12 and 13 give the corrections. TRANMN is amount minus correction
		/// amount, so 150.00 paid with 20.00 corrected gives 130.00.
		/// </summary>
		private DataTable FillDS(DataSet ds,int BillType)
		{
			if (BillType == 1)
			{
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					DataRow row = TempTable.NewRow();
					row["DPTCODE"] = ds.Tables[0].Rows[0][0].ToString();
					row["DPTNAME"] = "TempName";
					row["PAYNO"]   = int.Parse(ds.Tables[0].Rows[i][1].ToString());
					row["PAYMN"]   = decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
					row["CORRECTNO"]  = int.Parse(ds.Tables[0].Rows[i][12].ToString());
					row["CORRECTMN"]  = decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
					row["TRANMN"]  = decimal.Parse(ds.Tables[0].Rows[i][2].ToString()) - decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
					TempTable.Rows.Add(row);
				}
			}
			return TempTable;
		}
		/// <summary>
		/// A leaf always passes through FillDS, while a parent adds its own rows only when it has
		/// some, then recurses into every child with the same dates and bill type.
		/// </summary>
		private DataSet GetDeptDate(string DeptCode,string SDate,string EDate,string EmpCode,int BillType)
		{
			TreeNode node = new TreeNode();
			DataSet Deptds = new DataSet();
			node = tr.FindInTreeView(DeptCode,DptTree);
            decimal count=0;
			try
			{
                SDD.RPT_DEPTPAYMENT_ACC_DAY(DeptCode, SDate, EDate, ref count, ref Deptds);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}

			if (node.Nodes.Count == 0 )
			{
				TempTable     = FillDS(Deptds,BillType);
			}
			else
			{
				if (Deptds.Tables[0].Rows.Count>0)
				{
					TempTable     = FillDS(Deptds,BillType);
				}
				foreach(TreeNode node2 in node.Nodes)
				{
					GetDeptDate(node2.ID.ToString(),SDate,EDate,EmpCode,BillType);
				}
			}
            // Removing before re-adding keeps Tempds at one table; adding a table already in the
            // collection would throw.
            if (Tempds.Tables.Count > 0)
            {
                this.Tempds.Tables.Remove(this.TempTable);
            }
			Tempds.Tables.Add(TempTable);
            return Tempds;
		}
		public void AddDPTData(string DeptCode,string SDate,string EDate,string EmpCode,int BillType)
		{
			CreateTable();				
		
			TreeNode node = new TreeNode();
			DataSet DS = new DataSet();
			tr.FillRptTree(EmpCode,DptTree);
			node = tr.FindInTreeView(DeptCode,DptTree);

			// Here DS holds TempTable, so the indices follow CreateTable's order: 0 is the code,
			// and 2 to 6 are count, amount, correction count, correction amount and transfer
			// amount.
			if (node.Nodes.Count==0)
			{
				try
				{
					DS     = GetDeptDate(DeptCode,SDate,EDate,EmpCode,BillType);
				}
				catch(Exception ex)
				{
					throw new Exception(ex.Message);
				}

				if (DS.Tables[0].Rows.Count>0)
				{
                    for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                    {
                        // A zero payment count becomes an all-zero row under the node's own ID
                        // instead of the record's code.
                        if (int.Parse(DS.Tables[0].Rows[i][2].ToString()) != 0)
                        {
                            DataRow row = DeptDayTable.NewRow();
                            row["DPTCODE"] = DS.Tables[0].Rows[i][0].ToString();
                            row["DPTNAME"] = node.Text;
                            row["PAYNO"] = decimal.Parse(DS.Tables[0].Rows[i][2].ToString());
                            row["PAYMN"] = decimal.Parse(DS.Tables[0].Rows[i][3].ToString());
                            row["CORRECTNO"] = int.Parse(DS.Tables[0].Rows[i][4].ToString());
                            row["CORRECTMN"] = decimal.Parse(DS.Tables[0].Rows[i][5].ToString());
                            row["TRANMN"] = decimal.Parse(DS.Tables[0].Rows[i][6].ToString());
                            DeptDayTable.Rows.Add(row);
                        }
                        else
                        {
                            DataRow row1 = DeptDayTable.NewRow();
                            row1["DPTCODE"] = node.ID.ToString();
                            row1["DPTNAME"] = node.Text;
                            row1["PAYNO"] = 0;
                            row1["PAYMN"] = 0;
                            row1["CORRECTNO"] = 0;
                            row1["CORRECTMN"] = 0;
                            row1["TRANMN"] = 0;
                            DeptDayTable.Rows.Add(row1);
                        }
                    }
				}
                else
                {
                    // With no records at all, the department still gets one zero row so it shows
                    // in the report.
                    DataRow row1 = DeptDayTable.NewRow();
                    row1["DPTCODE"] = node.ID.ToString();
                    row1["DPTNAME"] = node.Text;
                    row1["PAYNO"] = 0;
                    row1["PAYMN"] = 0;
                    row1["CORRECTNO"] = 0;
                    row1["CORRECTMN"] = 0;
                    row1["TRANMN"] = 0;
                    DeptDayTable.Rows.Add(row1);
                }
			}
			else
			{	
				// Each child gets one row whose totals start at zero and add up its whole subtree.
				// Records with a zero count are skipped, so child rows with counts 2 and 3 and
				// amounts 10 and 15 give 5 and 25.
				foreach(TreeNode node2 in node.Nodes)
				{
					DataRow row1 = DeptDayTable.NewRow();
					row1["DPTCODE"] = node2.ID.ToString();
					row1["DPTNAME"] = node2.Text;
					row1["PAYNO"]   = 0;
					row1["PAYMN"]   = 0;
					row1["CORRECTNO"]  = 0;
					row1["CORRECTMN"]  = 0;
					row1["TRANMN"]  = 0;

					try
					{
						DS     = GetDeptDate(node2.ID.ToString(),SDate,EDate,EmpCode,BillType);
					}
					catch(Exception ex)
					{
						throw new Exception(ex.Message);
					}

					for(int i=0;i<DS.Tables[0].Rows.Count;i++)
					{
						if (int.Parse(DS.Tables[0].Rows[i][2].ToString()) != 0)
						{
							row1["PAYNO"]   = int.Parse(row1["PAYNO"].ToString()) + int.Parse(DS.Tables[0].Rows[i][2].ToString());
							row1["PAYMN"]   = decimal.Parse(row1["PAYMN"].ToString()) + decimal.Parse(DS.Tables[0].Rows[i][3].ToString());
							row1["CORRECTNO"]  = int.Parse(row1["CORRECTNO"].ToString()) + int.Parse(DS.Tables[0].Rows[i][4].ToString());
							row1["CORRECTMN"]  = decimal.Parse(row1["CORRECTMN"].ToString()) + decimal.Parse(DS.Tables[0].Rows[i][5].ToString());
							row1["TRANMN"]  = decimal.Parse(row1["TRANMN"].ToString()) + decimal.Parse(DS.Tables[0].Rows[i][6].ToString());
						}

					}
					
					// Clearing DS empties the shared TempTable, so the next child's sums start
					// from its own records; without it, earlier children's records would be
					// counted again.
					DS.Clear();
					DeptDayTable.Rows.Add(row1);
				}
				// The parent's own records are then fetched directly rather than by recursion, so
				// they are not mixed into any child's row.
				decimal count = 0;
				try
				{
                    SDD.RPT_DEPTPAYMENT_ACC_DAY(DeptCode, SDate, EDate, ref count, ref DS);
				}
				catch(Exception ex)
				{
					throw new Exception(ex.Message);
				}
				if (DS.Tables[0].Rows.Count>0)
				{
					for(int i =0 ;i<DS.Tables[0].Rows.Count;i++)
					{
						if(BillType==1)
						{
							DataRow row1 = DeptDayTable.NewRow();
							// Reads the department name from BASE_DEPT; the raw columns below use
							// the same positions FillDS uses.
							this.baseDeptInfo.DPTCODE = DeptCode;
							this.baseDept.Load(this.baseDeptInfo);
							row1["DPTCODE"] = DeptCode;
							row1["DPTNAME"] = this.baseDeptInfo.DPTNAME;
							row1["PAYNO"]   = int.Parse(DS.Tables[0].Rows[i][1].ToString());
							row1["PAYMN"]   = decimal.Parse(DS.Tables[0].Rows[i][2].ToString());
							row1["CORRECTNO"]  = int.Parse(DS.Tables[0].Rows[i][12].ToString());
							row1["CORRECTMN"]  = decimal.Parse(DS.Tables[0].Rows[i][13].ToString());
							row1["TRANMN"]  = decimal.Parse(DS.Tables[0].Rows[i][2].ToString()) - decimal.Parse(DS.Tables[0].Rows[i][13].ToString());
							DeptDayTable.Rows.Add(row1);
						}
					}
				}
			}
			RptDS.Tables.Add(this.DeptDayTable);			
		}

		public string GetEmpName(string EmpCode)
		{
			BASE_EMPInfo EmpInfo = new BASE_EMPInfo();
			BASE_EMP Emp = new BASE_EMP();
			EmpInfo.EMPCODE = EmpCode;
			Emp.Load(EmpInfo);
			return EmpInfo.EMPNAME;
		}
		/// <summary>
		/// Returns the second column of the first system parameter row; an empty table makes
		/// Rows[0] throw.
		/// </summary>
		public string SysName() 
		{
			string pSchoolName;
            DataSet DS;
			try
			{
				DS = SYSPARA.GetAllDS();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			pSchoolName=DS.Tables[0].Rows[0][1].ToString();
			return pSchoolName;
			
		}
	}
}
