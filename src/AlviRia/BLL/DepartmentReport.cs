/*
 * Builds a per-department summary table for a date range from the department tree an employee may
 * see. AddDPTData fills the shared tree and looks up the requested department. For a leaf it
 * writes one row of that department's own figures. For a department with children it writes one
 * summed row per direct child, whose figures GetDeptDate gathers by recursing through that child's
 * subtree into the shared TempTable, then a row for the department itself. The finished
 * DeptDayTable is added to RptDS for the caller, and because every table, the tree and Tempds are
 * instance fields, one instance serves one AddDPTData call.
 */
using System;
using System.Data;
using Microsoft.Web.UI.WebControls;


namespace AlviRia.BLL
{
	public class DepartmentReport
	{
		/// <summary>
		/// Filled by FillRptTree in AddDPTData; GetDeptDate searches it, so it must be filled
		/// before any GetDeptDate call.
		/// </summary>
		protected Microsoft.Web.UI.WebControls.TreeView DptTree = new TreeView();
		/// <summary>
		/// Collects detail rows across all recursive GetDeptDate calls; it is emptied through
		/// ds.Clear after each child is summed in AddDPTData.
		/// </summary>
		private DataTable TempTable = new DataTable("TempTable");
		/// <summary>
		/// The result: one row per direct child plus the department's own row, or a single row for
		/// a leaf.
		/// </summary>
		private DataTable DeptDayTable = new DataTable("DeptDayTable");
		private DataTable TempJFTable = new DataTable("TempJFTable");
		private GetTreeView tr = new GetTreeView();
		private AlviRia.DataModel.ST_DEPTPAYMENT_DAY SDD = new AlviRia.DataModel.ST_DEPTPAYMENT_DAY();
		private AlviRia.DataModel.ST_REPORTS SDD1 = new AlviRia.DataModel.ST_REPORTS();

		/// <summary>
		/// Holds TempTable as its only table, so callers reading Tables[0] of the returned set see
		/// the accumulated rows.
		/// </summary>
		System.Data.DataSet Tempds = new System.Data.DataSet();

		private AlviRia.DataModel.BASE_SYSPARA SYSPARA=new AlviRia.DataModel.BASE_SYSPARA();

		public System.Data.DataSet RptDS = new System.Data.DataSet();

		public DepartmentReport()
		{}	

		/// <summary>
		/// TempTable and DeptDayTable get the same fifteen columns, named as the ST_REPORTDS
		/// results are read. Adding an existing column name throws DuplicateNameException, so this
		/// can run only once per instance.
		/// </summary>
		private void CreateTable()
		{
			// 子表结构

			TempTable.Columns.Add("DPTCODE",System.Type.GetType("System.String"));
			TempTable.Columns.Add("DPTNAME",System.Type.GetType("System.String"));
			TempTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("SUBSIDYNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("SUBSIDYMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("CASHNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("CASHMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("TotalNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("TotalMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("PERSONNUM",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("MNGMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("CORRECTNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("CORRECTMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("ConsumRate",System.Type.GetType("System.Decimal"));
	
			// 主表结构

			DeptDayTable.Columns.Add("DPTCODE",System.Type.GetType("System.String"));
			DeptDayTable.Columns.Add("DPTNAME",System.Type.GetType("System.String"));
			DeptDayTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32"));
			DeptDayTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("SUBSIDYNO",System.Type.GetType("System.Int32"));
			DeptDayTable.Columns.Add("SUBSIDYMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("CASHNO",System.Type.GetType("System.Int32"));
			DeptDayTable.Columns.Add("CASHMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("TotalNO",System.Type.GetType("System.Int32"));
			DeptDayTable.Columns.Add("TotalMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("PERSONNUM",System.Type.GetType("System.Int32"));
			DeptDayTable.Columns.Add("MNGMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("CORRECTNO",System.Type.GetType("System.Int32"));
			DeptDayTable.Columns.Add("CORRECTMN",System.Type.GetType("System.Decimal"));
			DeptDayTable.Columns.Add("ConsumRate",System.Type.GetType("System.Decimal"));

			// 计费类型相关

			TempJFTable.Columns.Add("pDptCode",System.Type.GetType("System.String"));
			TempJFTable.Columns.Add("prmdptname",System.Type.GetType("System.String"));
			TempJFTable.Columns.Add("beforeplanopfare",System.Type.GetType("System.Decimal"));
			TempJFTable.Columns.Add("beforeplancount",System.Type.GetType("System.Int32"));
			TempJFTable.Columns.Add("afterplanopfare",System.Type.GetType("System.Decimal"));
			TempJFTable.Columns.Add("afterplancount",System.Type.GetType("System.Int32"));
			TempJFTable.Columns.Add("totleOpfare",System.Type.GetType("System.Decimal"));
			TempJFTable.Columns.Add("totlecount",System.Type.GetType("System.Int32"));
			
		}

		/// <summary>
		/// Appends a copy of every row of ds's first table to TempTable and returns TempTable
		/// itself, so rows pile up across calls instead of replacing earlier ones. Each value goes
		/// through ToString and Parse, so a DBNull becomes an empty string and Parse throws
		/// FormatException.
		/// </summary>
		private DataTable FillDS(System.Data.DataSet ds)
		{
			for (int j=0;j<ds.Tables[0].Rows.Count;j++)
			{
				DataRow TmpRow;
				TmpRow=TempTable.NewRow();
						
				TmpRow["DPTCODE"]=ds.Tables[0].Rows[0]["DPTCODE"].ToString();
				TmpRow["DPTNAME"]="TempName";
				TmpRow["PAYNO"]=int.Parse(ds.Tables[0].Rows[j]["PAYNO"].ToString());
				TmpRow["PAYMN"]=decimal.Parse(ds.Tables[0].Rows[j]["PAYMN"].ToString());
				TmpRow["SUBSIDYNO"]=int.Parse(ds.Tables[0].Rows[j]["SUBSIDYNO"].ToString());
				TmpRow["SUBSIDYMN"]=decimal.Parse(ds.Tables[0].Rows[j]["SUBSIDYMN"].ToString());
				TmpRow["CASHNO"]=int.Parse(ds.Tables[0].Rows[j]["CASHNO"].ToString());
				TmpRow["CASHMN"]=decimal.Parse(ds.Tables[0].Rows[j]["CASHMN"].ToString());
				TmpRow["TotalNO"]=int.Parse(ds.Tables[0].Rows[j]["TotalNO"].ToString());
				TmpRow["TotalMN"]=decimal.Parse(ds.Tables[0].Rows[j]["TotalMN"].ToString());
				TmpRow["PERSONNUM"]=int.Parse(ds.Tables[0].Rows[j]["PERSONNUM"].ToString());
				TmpRow["MNGMN"]=decimal.Parse(ds.Tables[0].Rows[j]["MNGMN"].ToString());
				TmpRow["CORRECTNO"]=int.Parse(ds.Tables[0].Rows[j]["CORRECTNO"].ToString());
				TmpRow["CORRECTMN"]=decimal.Parse(ds.Tables[0].Rows[j]["CORRECTMN"].ToString());
				TmpRow["ConsumRate"]=decimal.Parse(ds.Tables[0].Rows[j]["ConsumRate"].ToString());
				TempTable.Rows.Add(TmpRow);
			}
			return TempTable;
		}

		/// <summary>
		/// Reads one department's figures with ST_REPORTDS and appends them to TempTable. If the
		/// department has child nodes in DptTree, it calls itself for each child so the whole
		/// subtree ends up in TempTable. The recursive calls' return values go unused; their effect
		/// is on the shared TempTable, and EmpCode is only passed down.
		/// </summary>
		private System.Data.DataSet GetDeptDate(string DeptCode,string SDate,string EDate, string EmpCode)
		{	
			//往临时表写指定时间的某一个部门的小计	
				TreeNode ndAst = new TreeNode();
				System.Data.DataSet Tds = new System.Data.DataSet();
				decimal RetNum = decimal.Zero;
			
				// Needs DptTree already filled by FillRptTree in AddDPTData.
				ndAst=tr.FindInTreeView(DeptCode,DptTree);

				try
				{
					SDD1.ST_REPORTDS(DeptCode, SDate, EDate, ref RetNum,ref Tds);
				}
				catch (Exception Err)
				{
					throw new Exception(Err.Message);
				}

				if (ndAst.Nodes.Count == 0)
				{ 
					TempTable = FillDS(Tds);
				}
				else
				{
					if (Tds.Tables[0].Rows.Count > 0)
					{
						TempTable = FillDS(Tds);
					}
					// For example, department A with children B and C, where B has child D, leaves
					// rows for A, B, D and C in TempTable, in that order.
					foreach (TreeNode mNodes in ndAst.Nodes)
					{
						GetDeptDate(mNodes.ID.ToString(),SDate,EDate,EmpCode);
					}
				}

				// Tempds only ever holds TempTable, so a non-zero count means it is already there;
				// removing it first keeps Add from throwing ArgumentException. It is the same
				// object each time, so no rows change.
				if (Tempds.Tables.Count>0)
				{
					Tempds.Tables.Remove(TempTable);
				}

				Tempds.Tables.Add(TempTable);

				return Tempds;
			
		}

		//向表格里一条一条的添加	
    	public void AddDPTData(string DeptCode,string SDate,string EDate,string EmpCode)
		{

			// Together with the RptDS.Tables.Add at the end, this makes the method one-shot per
			// instance: a second call throws on the duplicate columns.
			CreateTable();
			
			TreeNode ndAst = new TreeNode();
			System.Data.DataSet ds = new System.Data.DataSet();
						
			// Every lookup below and inside GetDeptDate depends on the tree built here for
			// EmpCode.
			tr.FillRptTree(EmpCode,DptTree);

			ndAst=tr.FindInTreeView(DeptCode,DptTree);

			// A department without child nodes gets a single row: its first result row if
			// ST_REPORTDS returned any, otherwise zeros under its tree node ID and text.
			if (ndAst.Nodes.Count == 0)
			{
				try
				{
					ds = GetDeptDate(DeptCode,SDate,EDate,EmpCode);
				}
				catch (Exception Err)
				{
					throw new Exception(Err.Message);
				}

				DataRow drow = DeptDayTable.NewRow();

				// Only Rows[0] is read; for a leaf, TempTable holds just this department's rows,
				// since nothing was gathered before.
				if (ds.Tables[0].Rows.Count>0)
				{
					
					drow["DPTCODE"] = ds.Tables[0].Rows[0]["DPTCODE"].ToString();
					drow["DPTNAME"] = ndAst.Text;
					drow["PAYNO"] = decimal.Parse(ds.Tables[0].Rows[0]["PAYNO"].ToString());					
					drow["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[0]["PAYMN"].ToString());
					drow["SUBSIDYNO"] = int.Parse(ds.Tables[0].Rows[0]["SUBSIDYNO"].ToString());					
					drow["SUBSIDYMN"] = decimal.Parse(ds.Tables[0].Rows[0]["SUBSIDYMN"].ToString());
					drow["CASHNO"] = int.Parse(ds.Tables[0].Rows[0]["CASHNO"].ToString());					
					drow["CASHMN"] = decimal.Parse(ds.Tables[0].Rows[0]["CASHMN"].ToString());
					drow["TotalNO"] = int.Parse(ds.Tables[0].Rows[0]["TotalNO"].ToString());					
					drow["TotalMN"] = decimal.Parse(ds.Tables[0].Rows[0]["TotalMN"].ToString());
					drow["PERSONNUM"] = decimal.Parse(ds.Tables[0].Rows[0]["PERSONNUM"].ToString());
					drow["MNGMN"] = decimal.Parse(ds.Tables[0].Rows[0]["MNGMN"].ToString());					
					drow["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[0]["CORRECTNO"].ToString());					
					drow["CORRECTMN"] = decimal.Parse(ds.Tables[0].Rows[0]["CORRECTMN"].ToString());
					drow["ConsumRate"] = decimal.Parse(ds.Tables[0].Rows[0]["ConsumRate"].ToString());
				}
				else
				{
					drow["DPTCODE"] = ndAst.ID.ToString();
					drow["DPTNAME"] = ndAst.Text;
					drow["PAYNO"] = 0;					
					drow["PAYMN"] = 0;
					drow["SUBSIDYNO"] = 0;					
					drow["SUBSIDYMN"] = 0;
					drow["CASHNO"] = 0;					
					drow["CASHMN"] = 0;
					drow["TotalNO"] = 0;					
					drow["TotalMN"] = 0;
					drow["PERSONNUM"] = 0;					
					drow["MNGMN"] = 0;
					drow["CORRECTNO"] = 0;					
					drow["CORRECTMN"] = 0;
					drow["ConsumRate"] = 0;
				}
				
				DeptDayTable.Rows.Add(drow);	
			}
			
			else 
			{		
			
				//算总和 
				foreach (TreeNode ndNodes in ndAst.Nodes)
				{
					
					// Each direct child starts as a row of zeros with the child's code and name,
					// so a child whose subtree has no data still appears with zero figures.
					DataRow drow = DeptDayTable.NewRow();

					drow["DPTCODE"] = ndNodes.ID.ToString();
					drow["DPTNAME"] = ndNodes.Text;
					drow["PAYNO"] = 0;					
					drow["PAYMN"] = 0;
					drow["SUBSIDYNO"] = 0;					
					drow["SUBSIDYMN"] = 0;
					drow["CASHNO"] = 0;					
					drow["CASHMN"] = 0;
					drow["TotalNO"] = 0;					
					drow["TotalMN"] = 0;
					drow["PERSONNUM"] = 0;					
					drow["MNGMN"] = 0;
					drow["CORRECTNO"] = 0;					
					drow["CORRECTMN"] = 0;
					drow["ConsumRate"] = 0;

					try
					{
						// Returns Tempds, whose only table is TempTable, holding the rows of this
						// child and all its descendants.
						ds = GetDeptDate(ndNodes.ID.ToString(),SDate,EDate,EmpCode);
					}
					catch (Exception Err)
					{
						throw new Exception(Err.Message);
					}

					// ConsumRate is worked out again from the summed amounts, as ST_REPORTDS does:
					// consumption over the total, 0 when the total is 0.
					for(int j=0;j<ds.Tables[0].Rows.Count;j++)
					{
						// Each figure is a running sum: the cell is read back as text, parsed and
						// added to the next detail row, so PAYNO rows of 3 and 5 take the cell
						// through 0, 3 and 8.
						drow["PAYNO"] = int.Parse(drow["PAYNO"].ToString()) + int.Parse(ds.Tables[0].Rows[j]["PAYNO"].ToString());					
						drow["PAYMN"] = decimal.Parse(drow["PAYMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[j]["PAYMN"].ToString());
						drow["SUBSIDYNO"] = int.Parse(drow["SUBSIDYNO"].ToString()) + int.Parse(ds.Tables[0].Rows[j]["SUBSIDYNO"].ToString());					
						drow["SUBSIDYMN"] = decimal.Parse(drow["SUBSIDYMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[j]["SUBSIDYMN"].ToString());
						drow["CASHNO"] = int.Parse(drow["CASHNO"].ToString()) + int.Parse(ds.Tables[0].Rows[j]["CASHNO"].ToString());					
						drow["CASHMN"] = decimal.Parse(drow["CASHMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[j]["CASHMN"].ToString());
						drow["TotalNO"] = int.Parse(drow["TotalNO"].ToString()) + int.Parse(ds.Tables[0].Rows[j]["TotalNO"].ToString());					
						drow["TotalMN"] = decimal.Parse(drow["TotalMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[j]["TotalMN"].ToString());
						drow["PERSONNUM"] = int.Parse(drow["PERSONNUM"].ToString()) + int.Parse(ds.Tables[0].Rows[j]["PERSONNUM"].ToString());
						drow["MNGMN"] = decimal.Parse(drow["MNGMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[j]["MNGMN"].ToString());					
						drow["CORRECTNO"] = int.Parse(drow["CORRECTNO"].ToString()) + decimal.Parse(ds.Tables[0].Rows[j]["CORRECTNO"].ToString());					
						drow["CORRECTMN"] = decimal.Parse(drow["CORRECTMN"].ToString())+decimal.Parse(ds.Tables[0].Rows[j]["CORRECTMN"].ToString());
						// Recomputed on every row, so the last pass leaves the rate for the
						// complete sums; it is rounded to four places with halves away from zero,
						// so PAYMN 30 over TotalMN 120 gives 0.2500.
						drow["ConsumRate"] = decimal.Parse(drow["TotalMN"].ToString()) > 0 ? Math.Round(decimal.Parse(drow["PAYMN"].ToString()) / decimal.Parse(drow["TotalMN"].ToString()),4,MidpointRounding.AwayFromZero) : 0;
					}

					// Empties every table in Tempds, that is TempTable, so the next child's sum
					// covers only its own subtree; without it each child row would also count the
					// rows of the children before it.
					ds.Clear();

					DeptDayTable.Rows.Add(drow);
					
				}
				
					decimal RetNum = decimal.Zero;
					
					try
					{
						// Queries DeptCode itself, as GetDeptDate does for each node; the first
						// result row becomes the department's own row.
						SDD1.ST_REPORTDS(DeptCode,SDate,EDate,ref RetNum,ref ds);		
					}
					catch (Exception Err)
					{
						throw new Exception(Err.Message);
					}

					//本部门的合计
					if (ds.Tables[0].Rows.Count>0)
					{
						// Added only when the query returned rows, so a parent with no data of its
						// own shows just its children.
						DataRow drow = DeptDayTable.NewRow();
			
						drow["DPTCODE"] = DeptCode;
						// The name column holds this fixed label rather than the tree node text,
						// setting the row apart from the child rows.
						drow["DPTNAME"] = "本部门";
						drow["PAYNO"] = int.Parse(ds.Tables[0].Rows[0]["PAYNO"].ToString());					
						drow["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[0]["PAYMN"].ToString());
						drow["SUBSIDYNO"] = int.Parse(ds.Tables[0].Rows[0]["SUBSIDYNO"].ToString());					
						drow["SUBSIDYMN"] = decimal.Parse(ds.Tables[0].Rows[0]["SUBSIDYMN"].ToString());
						drow["CASHNO"] = int.Parse(ds.Tables[0].Rows[0]["CASHNO"].ToString());					
						drow["CASHMN"] = decimal.Parse(ds.Tables[0].Rows[0]["CASHMN"].ToString());
						drow["TotalNO"] = int.Parse(ds.Tables[0].Rows[0]["TotalNO"].ToString());					
						drow["TotalMN"] = decimal.Parse(ds.Tables[0].Rows[0]["TotalMN"].ToString());
						drow["PERSONNUM"] = int.Parse(ds.Tables[0].Rows[0]["PERSONNUM"].ToString());
						drow["MNGMN"] = decimal.Parse(ds.Tables[0].Rows[0]["MNGMN"].ToString());					
						drow["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[0]["CORRECTNO"].ToString());					
						drow["CORRECTMN"] = decimal.Parse(ds.Tables[0].Rows[0]["CORRECTMN"].ToString());
						drow["ConsumRate"] = decimal.Parse(ds.Tables[0].Rows[0]["ConsumRate"].ToString());
				
						DeptDayTable.Rows.Add(drow);
									}
			}	
			// Adding a table that already belongs to RptDS throws ArgumentException, so this step
			// also limits the method to one call per instance.
			RptDS.Tables.Add(DeptDayTable);
			return;
		}

		public string GetEmpName(string EmpCode)
		{
			// EMPCODE is set as the key and EMPNAME is read back from the same object after
			// EMP.Load, so the result depends on Load filling it in place.
			AlviRia.DataModel.BASE_EMPInfo EMPINFO=new  AlviRia.DataModel.BASE_EMPInfo();
			AlviRia.DataModel.BASE_EMP EMP=new AlviRia.DataModel.BASE_EMP();
			EMPINFO.EMPCODE=EmpCode;
			EMP.Load(EMPINFO);
			return EMPINFO.EMPNAME;
		}
		
		//获取系统名称
		public string SysName()
		{
			string sysname;
			System.Data.DataSet ds;
			try
			{
				ds = SYSPARA.GetAllDS();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			// Takes the second column of the first row of the first parameter table; an empty
			// table throws IndexOutOfRangeException.
			sysname=ds.Tables[0].Rows[0][1].ToString();
			return sysname;
		}
	}
}
