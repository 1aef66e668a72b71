/*
 * Builds card-transaction summary tables for a department subtree, with either one row per
 * department or one row per employee, from a report query run against each department node. Both
 * public report methods first add columns to two shared tables and load a department tree for the
 * given employee code. They then walk that tree recursively through GetDeptData, which runs the
 * query per node and appends its rows to TempTable via FillTable. Rpt_DptData rolls TempTable up
 * into one row per child department plus a row for the chosen department, clearing TempTable
 * between children. Rpt_EmpData copies each collected row out under an employee name, and both
 * return DptCardTable itself.
 */
using System;
using System.Data;
using Microsoft.Web.UI.WebControls;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	public class RptEmpDay
	{
		/// <summary>
		/// Scratch table shared by the recursion: FillTable appends to it and the report methods
		/// read it back by column index, so its column order from CreateTable must stay fixed.
		/// Rpt_DptData clears it after each roll-up; Rpt_EmpData leaves its rows in place after
		/// returning.
		/// </summary>
		public DataTable TempTable=new DataTable("TempTable");
		/// <summary>
		/// Output table that both report methods fill and then return as this same object, not as a
		/// copy.
		/// </summary>
		private DataTable DptCardTable=new DataTable("DptCardTable");			
		GetTreeView tr=new GetTreeView();
		/// <summary>
		/// Department tree filled by tr.FillRptTree from the employee code; GetDeptData looks nodes
		/// up in it, so it has to be filled before any GetDeptData call, as both report methods do.
		/// </summary>
		TreeView DptTree=new TreeView();
		
		/// <summary>
		/// Data access object whose RPT_CARDPAYMENTDS call supplies every per-department result set
		/// read in this class.
		/// </summary>
		ST_DEPTCARD_DAY SDD=new ST_DEPTCARD_DAY();
		/// <summary>
		/// Reused on every row by Rpt_EmpData: EMPCODE is overwritten, EMP.Load is called, and
		/// EMPNAME is read afterwards.
		/// </summary>
		BASE_EMPInfo EMPInfo=new BASE_EMPInfo();
		BASE_EMP EMP=new BASE_EMP();
		TranssferRpt Trans=new TranssferRpt();

		public RptEmpDay()
		{
			
		}
		//取部门树数据
		private void GetDeptData(string DeptCode,string SDate,string EDate,string EmpCode,int RptType)
		{
			// Depth-first walk: finds the node for DeptCode, runs the report query for that code
			// with RptType, appends the result rows to TempTable, then recurses into each child
			// node. TempTable thus ends up holding the rows of the department and all its
			// descendants in pre-order. EmpCode is only passed down, and the SumMoney output of
			// the query is not read.
			try
			{
				TreeNode tn=new TreeNode();
				DataSet ds=new DataSet();
				decimal SumMoney=0;			
			
				tn=tr.FindInTreeView(DeptCode,DptTree);			
				
				// The query runs before the leaf test, so a parent department contributes its own
				// rows as well as those of its children.
				SDD.RPT_CARDPAYMENTDS(DeptCode,SDate,EDate,RptType,ref SumMoney,ref ds);

			
				if(tn.Nodes.Count==0)
				{			
					FillTable(ds);
				}					
				else
				{
					
					// A parent's own rows are appended before any of its children's rows; with
					// zero rows FillTable would add nothing anyway.
					if(ds.Tables[0].Rows.Count>0)
					{
						FillTable(ds);
					}

					// Each child ID is turned into a code with ToString and passed back in, so one
					// child's whole subtree is collected before the next sibling is visited.
					foreach(TreeNode tTn in tn.Nodes)
					{						
						GetDeptData(tTn.ID.ToString(),SDate,EDate,EmpCode,RptType);					
					}				
				}
			}
			catch(Exception Ex)
			{
				// Only the message is carried into the new exception; the original exception type
				// and stack trace are not kept.
				throw new Exception(Ex.Message);
			}
		}

		/// <summary>
		/// Copies every row of the first result table into TempTable, reordering columns: source
		/// columns 1 to 5 fill SAVNO through NEWNO, column 24 fills NEWMN, column 6 NEWFARE,
		/// columns 7 to 23 the WRITEOFF through BACKFARE columns except RENEWMN, which takes 25,
		/// and 26 and 27 fill the bank columns. For example, source column 17 lands in RENEWFARE,
		/// TempTable index 19. Values pass through ToString and Parse, so a DBNull or non-numeric
		/// cell throws a FormatException.
		/// </summary>
		private void FillTable(DataSet ds)
		{
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{					
															
				DataRow dr=TempTable.NewRow();
				// Column 0 is kept unchanged; Rpt_EmpData later reads it back as an employee code,
				// while Rpt_DptData takes its names from tree nodes or department records instead.
				dr["DPTNAME"]=ds.Tables[0].Rows[i][0].ToString();
				dr["SAVNO"]=int.Parse(ds.Tables[0].Rows[i][1].ToString());
				dr["SAVMN"]=decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				dr["LOADNO"]=int.Parse(ds.Tables[0].Rows[i][3].ToString());
				dr["LOADMN"]=decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
				dr["NEWNO"]=int.Parse(ds.Tables[0].Rows[i][5].ToString());
				dr["NEWMN"]=decimal.Parse(ds.Tables[0].Rows[i][24].ToString());//现款
				dr["NEWFARE"]=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
				dr["WRITEOFFNO"]=int.Parse(ds.Tables[0].Rows[i][7].ToString());
				dr["WRITEOFFMN"]=decimal.Parse(ds.Tables[0].Rows[i][8].ToString());
				dr["WRITEOFFFARE"]=decimal.Parse(ds.Tables[0].Rows[i][9].ToString());
				dr["LOSSNO"]=int.Parse(ds.Tables[0].Rows[i][10].ToString());
				dr["LOSSMN"]=decimal.Parse(ds.Tables[0].Rows[i][11].ToString());
				dr["LOSSFARE"]=decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
				dr["UNLOSSNO"]=int.Parse(ds.Tables[0].Rows[i][13].ToString());
				dr["UNLOSSMN"]=decimal.Parse(ds.Tables[0].Rows[i][14].ToString());
				dr["UNLOSSFARE"]=decimal.Parse(ds.Tables[0].Rows[i][15].ToString());
				dr["RENEWNO"]=int.Parse(ds.Tables[0].Rows[i][16].ToString());
				dr["RENEWMN"]=decimal.Parse(ds.Tables[0].Rows[i][25].ToString());//现款
				dr["RENEWFARE"]=decimal.Parse(ds.Tables[0].Rows[i][17].ToString());
				dr["CORRECTNO"]=int.Parse(ds.Tables[0].Rows[i][18].ToString());
				dr["CORRECTFARE"]=decimal.Parse(ds.Tables[0].Rows[i][19].ToString());
				dr["RENTNO"]=int.Parse(ds.Tables[0].Rows[i][20].ToString());
				dr["RENTFARE"]=decimal.Parse(ds.Tables[0].Rows[i][21].ToString());
				dr["BACKNO"]=int.Parse(ds.Tables[0].Rows[i][22].ToString());
				dr["BACKFARE"]=decimal.Parse(ds.Tables[0].Rows[i][23].ToString());
				dr["BANKNO"]=int.Parse(ds.Tables[0].Rows[i][26].ToString());//银行卡
				dr["BANKMN"]=decimal.Parse(ds.Tables[0].Rows[i][27].ToString());//银行卡
				TempTable.Rows.Add(dr);
			}	
		}

		//返回  部门数据表		
		public DataTable Rpt_DptData(string DeptCode,string SDate,string EDate,string EmpCode)
		{			
			// Produces one row per direct child of DeptCode, each summing that child's whole
			// subtree, followed by a row for DeptCode itself; a department with no children yields
			// a single row instead. Query type 0 is used throughout.
			try
			{
				// Columns must exist before any row is built; a second report call on the same
				// instance throws here because the column names are already present.
				CreateTable();
				TreeNode tn=new TreeNode();				
				DataSet ds=new DataSet();

				tr.FillRptTree(EmpCode,DptTree);//填充树
				
				tn=tr.FindInTreeView(DeptCode,DptTree);//取得节点
				
				// Leaf case: GetDeptData collects only this department's own rows.
				if(tn.Nodes.Count==0)
				{
					GetDeptData(DeptCode,SDate,EDate,EmpCode,0);
					
					DataRow dr=DptCardTable.NewRow();

					// Only TempTable row 0 is copied, read by index in CreateTable order (index 1
					// is SAVNO, 27 is BANKMN); any further rows are dropped by the Clear below.
					// With no rows, an all-zero row carrying the node's text is still added, so
					// the department always gets a line.
					if(TempTable.Rows.Count>0)
					{
						dr["DPTNAME"]=tn.Text;
						
						dr["SAVNO"]=int.Parse(TempTable.Rows[0][1].ToString());
						dr["SAVMN"]=decimal.Parse(TempTable.Rows[0][2].ToString());
						dr["LOADNO"]=int.Parse(TempTable.Rows[0][3].ToString());
						dr["LOADMN"]=decimal.Parse(TempTable.Rows[0][4].ToString());
						dr["NEWNO"]=int.Parse(TempTable.Rows[0][5].ToString());
						dr["NEWMN"]=decimal.Parse(TempTable.Rows[0][6].ToString());
						dr["NEWFARE"]=decimal.Parse(TempTable.Rows[0][7].ToString());
						dr["WRITEOFFNO"]=int.Parse(TempTable.Rows[0][8].ToString());
						dr["WRITEOFFMN"]=decimal.Parse(TempTable.Rows[0][9].ToString());
						dr["WRITEOFFFARE"]=decimal.Parse(TempTable.Rows[0][10].ToString());
						dr["LOSSNO"]=int.Parse(TempTable.Rows[0][11].ToString());
						dr["LOSSMN"]=decimal.Parse(TempTable.Rows[0][12].ToString());
						dr["LOSSFARE"]=decimal.Parse(TempTable.Rows[0][13].ToString());
						dr["UNLOSSNO"]=int.Parse(TempTable.Rows[0][14].ToString());
						dr["UNLOSSMN"]=decimal.Parse(TempTable.Rows[0][15].ToString());
						dr["UNLOSSFARE"]=decimal.Parse(TempTable.Rows[0][16].ToString());
						dr["RENEWNO"]=int.Parse(TempTable.Rows[0][17].ToString());
						dr["RENEWMN"]=decimal.Parse(TempTable.Rows[0][18].ToString());
						dr["RENEWFARE"]=decimal.Parse(TempTable.Rows[0][19].ToString());
						dr["CORRECTNO"]=int.Parse(TempTable.Rows[0][20].ToString());
						dr["CORRECTFARE"]=decimal.Parse(TempTable.Rows[0][21].ToString());
						dr["RENTNO"]=int.Parse(TempTable.Rows[0][22].ToString());
						dr["RENTFARE"]=decimal.Parse(TempTable.Rows[0][23].ToString());
						dr["BACKNO"]=int.Parse(TempTable.Rows[0][24].ToString());
						dr["BACKFARE"]=decimal.Parse(TempTable.Rows[0][25].ToString());
						dr["BANKNO"]=int.Parse(TempTable.Rows[0][26].ToString());
						dr["BANKMN"]=decimal.Parse(TempTable.Rows[0][27].ToString());
					}
					else
					{
						dr["DPTNAME"]=tn.Text;
						dr["SAVNO"]=0;
						dr["SAVMN"]=0;
						dr["LOADNO"]=0;
						dr["LOADMN"]=0;
						dr["NEWNO"]=0;
						dr["NEWMN"]=0;
						dr["NEWFARE"]=0;
						dr["WRITEOFFNO"]=0;
						dr["WRITEOFFMN"]=0;
						dr["WRITEOFFFARE"]=0;
						dr["LOSSNO"]=0;
						dr["LOSSMN"]=0;
						dr["LOSSFARE"]=0;
						dr["UNLOSSNO"]=0;
						dr["UNLOSSMN"]=0;
						dr["UNLOSSFARE"]=0;
						dr["RENEWNO"]=0;
						dr["RENEWMN"]=0;
						dr["RENEWFARE"]=0;
						dr["CORRECTNO"]=0;
						dr["CORRECTFARE"]=0;
						dr["RENTNO"]=0;
						dr["RENTFARE"]=0;
						dr["BACKNO"]=0;
						dr["BACKFARE"]=0;
						dr["BANKNO"]=0;
						dr["BANKMN"]=0;
					}	
					TempTable.Clear();
					DptCardTable.Rows.Add(dr);
				}
				else
				{
					// Each child row starts at zero and accumulates, so a child whose subtree
					// returns no data still appears with all zeros.
					foreach(TreeNode tTn in tn.Nodes)
					{							
						DataRow dr=DptCardTable.NewRow();	
						
						dr["DPTNAME"]=tTn.Text;
						dr["SAVNO"]=0;
						dr["SAVMN"]=0;
						dr["LOADNO"]=0;
						dr["LOADMN"]=0;
						dr["NEWNO"]=0;
						dr["NEWMN"]=0;
						dr["NEWFARE"]=0;
						dr["WRITEOFFNO"]=0;
						dr["WRITEOFFMN"]=0;
						dr["WRITEOFFFARE"]=0;
						dr["LOSSNO"]=0;
						dr["LOSSMN"]=0;
						dr["LOSSFARE"]=0;
						dr["UNLOSSNO"]=0;
						dr["UNLOSSMN"]=0;
						dr["UNLOSSFARE"]=0;
						dr["RENEWNO"]=0;
						dr["RENEWMN"]=0;
						dr["RENEWFARE"]=0;
						dr["CORRECTNO"]=0;
						dr["CORRECTFARE"]=0;
						dr["RENTNO"]=0;
						dr["RENTFARE"]=0;
						dr["BACKNO"]=0;
						dr["BACKFARE"]=0;
						dr["BANKNO"]=0;
						dr["BANKMN"]=0;

						// Collects the child's rows and those of every department below it into
						// TempTable, which was emptied after the previous child.
						GetDeptData(tTn.ID.ToString(),SDate,EDate,EmpCode,0);
						
						// Sums each column over all collected rows; for example, sub-departments
						// reporting SAVNO 3 and 5 give the child a SAVNO of 8. The running total
						// is read back through ToString and Parse on every pass.
						for(int i=0;i<TempTable.Rows.Count;i++)
						{
							dr["SAVNO"]=int.Parse(dr["SAVNO"].ToString())+int.Parse(TempTable.Rows[i][1].ToString());
							dr["SAVMN"]=decimal.Parse(dr["SAVMN"].ToString())+decimal.Parse(TempTable.Rows[i][2].ToString());
							dr["LOADNO"]=int.Parse(dr["LOADNO"].ToString())+int.Parse(TempTable.Rows[i][3].ToString());
							dr["LOADMN"]=decimal.Parse(dr["LOADMN"].ToString())+decimal.Parse(TempTable.Rows[i][4].ToString());
							dr["NEWNO"]=int.Parse(dr["NEWNO"].ToString())+int.Parse(TempTable.Rows[i][5].ToString());
							dr["NEWMN"]=decimal.Parse(dr["NEWMN"].ToString())+decimal.Parse(TempTable.Rows[i][6].ToString());
							dr["NEWFARE"]=decimal.Parse(dr["NEWFARE"].ToString())+decimal.Parse(TempTable.Rows[i][7].ToString());
							dr["WRITEOFFNO"]=int.Parse(dr["WRITEOFFNO"].ToString())+int.Parse(TempTable.Rows[i][8].ToString());
							dr["WRITEOFFMN"]=decimal.Parse(dr["WRITEOFFMN"].ToString())+decimal.Parse(TempTable.Rows[i][9].ToString());
							dr["WRITEOFFFARE"]=decimal.Parse(dr["WRITEOFFFARE"].ToString())+decimal.Parse(TempTable.Rows[i][10].ToString());
							dr["LOSSNO"]=int.Parse(dr["LOSSNO"].ToString())+int.Parse(TempTable.Rows[i][11].ToString());
							dr["LOSSMN"]=decimal.Parse(dr["LOSSMN"].ToString())+decimal.Parse(TempTable.Rows[i][12].ToString());
							dr["LOSSFARE"]=decimal.Parse(dr["LOSSFARE"].ToString())+decimal.Parse(TempTable.Rows[i][13].ToString());
							dr["UNLOSSNO"]=int.Parse(dr["UNLOSSNO"].ToString())+int.Parse(TempTable.Rows[i][14].ToString());
							dr["UNLOSSMN"]=decimal.Parse(dr["UNLOSSMN"].ToString())+decimal.Parse(TempTable.Rows[i][15].ToString());
							dr["UNLOSSFARE"]=decimal.Parse(dr["UNLOSSFARE"].ToString())+decimal.Parse(TempTable.Rows[i][16].ToString());
							dr["RENEWNO"]=int.Parse(dr["RENEWNO"].ToString())+int.Parse(TempTable.Rows[i][17].ToString());
							dr["RENEWMN"]=decimal.Parse(dr["RENEWMN"].ToString())+decimal.Parse(TempTable.Rows[i][18].ToString());
							dr["RENEWFARE"]=decimal.Parse(dr["RENEWFARE"].ToString())+decimal.Parse(TempTable.Rows[i][19].ToString());
							dr["CORRECTNO"]=int.Parse(dr["CORRECTNO"].ToString())+int.Parse(TempTable.Rows[i][20].ToString());
							dr["CORRECTFARE"]=decimal.Parse(dr["CORRECTFARE"].ToString())+decimal.Parse(TempTable.Rows[i][21].ToString());
							dr["RENTNO"]=int.Parse(dr["RENTNO"].ToString())+int.Parse(TempTable.Rows[i][22].ToString());
							dr["RENTFARE"]=decimal.Parse(dr["RENTFARE"].ToString())+decimal.Parse(TempTable.Rows[i][23].ToString());
							dr["BACKNO"]=int.Parse(dr["BACKNO"].ToString())+int.Parse(TempTable.Rows[i][24].ToString());
							dr["BACKFARE"]=decimal.Parse(dr["BACKFARE"].ToString())+decimal.Parse(TempTable.Rows[i][25].ToString());
							dr["BANKNO"]=int.Parse(dr["BANKNO"].ToString())+int.Parse(TempTable.Rows[i][26].ToString());
							dr["BANKMN"]=decimal.Parse(dr["BANKMN"].ToString())+decimal.Parse(TempTable.Rows[i][27].ToString());
						}	
						// Without this clear, the next sibling's totals would also include this
						// child's rows.
						TempTable.Clear();
						DptCardTable.Rows.Add(dr);					
					}	

					//汇总本部门
					decimal SumMoney=0;
					
					// The parent's own figures are queried directly rather than through the tree
					// and are added after its children as a separate line, not folded into their
					// totals.
					SDD.RPT_CARDPAYMENTDS(DeptCode,SDate,EDate,0,ref SumMoney,ref ds);
					
					// Only row 0 of the result is used; if the query returns nothing, no line for
					// the department itself is added.
					if(ds.Tables[0].Rows.Count>0)
					{
						DataRow dr=DptCardTable.NewRow();
						BASE_DEPT BD=new BASE_DEPT();
						BASE_DEPTInfo Info=new BASE_DEPTInfo();
						// Here result column 0 is treated as a department code, and the displayed
						// name comes from the BASE_DEPT record loaded for it rather than from the
						// tree node.
						Info.DPTCODE=ds.Tables[0].Rows[0][0].ToString();
						BD.Load(Info);

						dr["DPTNAME"]=Info.DPTNAME;
						// Same column reordering as FillTable, because these values come straight
						// from the query result rather than from TempTable.
						dr["SAVNO"]=int.Parse(ds.Tables[0].Rows[0][1].ToString());
						dr["SAVMN"]=decimal.Parse(ds.Tables[0].Rows[0][2].ToString());
						dr["LOADNO"]=int.Parse(ds.Tables[0].Rows[0][3].ToString());
						dr["LOADMN"]=decimal.Parse(ds.Tables[0].Rows[0][4].ToString());
						dr["NEWNO"]=int.Parse(ds.Tables[0].Rows[0][5].ToString());
						dr["NEWMN"]=decimal.Parse(ds.Tables[0].Rows[0][24].ToString());//现款
						dr["NEWFARE"]=decimal.Parse(ds.Tables[0].Rows[0][6].ToString());
						dr["WRITEOFFNO"]=int.Parse(ds.Tables[0].Rows[0][7].ToString());
						dr["WRITEOFFMN"]=decimal.Parse(ds.Tables[0].Rows[0][8].ToString());
						dr["WRITEOFFFARE"]=decimal.Parse(ds.Tables[0].Rows[0][9].ToString());
						dr["LOSSNO"]=int.Parse(ds.Tables[0].Rows[0][10].ToString());
						dr["LOSSMN"]=decimal.Parse(ds.Tables[0].Rows[0][11].ToString());
						dr["LOSSFARE"]=decimal.Parse(ds.Tables[0].Rows[0][12].ToString());
						dr["UNLOSSNO"]=int.Parse(ds.Tables[0].Rows[0][13].ToString());
						dr["UNLOSSMN"]=decimal.Parse(ds.Tables[0].Rows[0][14].ToString());
						dr["UNLOSSFARE"]=decimal.Parse(ds.Tables[0].Rows[0][15].ToString());
						dr["RENEWNO"]=int.Parse(ds.Tables[0].Rows[0][16].ToString());
						dr["RENEWMN"]=decimal.Parse(ds.Tables[0].Rows[0][25].ToString());//现款
						dr["RENEWFARE"]=decimal.Parse(ds.Tables[0].Rows[0][17].ToString());
						dr["CORRECTNO"]=int.Parse(ds.Tables[0].Rows[0][18].ToString());
						dr["CORRECTFARE"]=decimal.Parse(ds.Tables[0].Rows[0][19].ToString());
						dr["RENTNO"]=int.Parse(ds.Tables[0].Rows[0][20].ToString());
						dr["RENTFARE"]=decimal.Parse(ds.Tables[0].Rows[0][21].ToString());
						dr["BACKNO"]=int.Parse(ds.Tables[0].Rows[0][22].ToString());
						dr["BACKFARE"]=decimal.Parse(ds.Tables[0].Rows[0][23].ToString());
						dr["BANKNO"]=int.Parse(ds.Tables[0].Rows[0][26].ToString());//银行卡
						dr["BANKMN"]=decimal.Parse(ds.Tables[0].Rows[0][27].ToString());//银行卡

						DptCardTable.Rows.Add(dr);
					}
					
				}
			}
			catch(Exception Ex)
			{
				throw new Exception(Ex.Message);
			}
			return DptCardTable;
		}
		
		public DataTable Rpt_EmpData(string DeptCode,string SDate,string EDate,string EmpCode)
		{			
			// Produces one output row per result row of query type 1 across DeptCode and every
			// department below it; rows with the same code are not combined. Each row's name is
			// looked up from the code in column 0.
			try
			{
				CreateTable();
				DataSet ds=new DataSet();

				tr.FillRptTree(EmpCode,DptTree);//填充树
				
				GetDeptData(DeptCode,SDate,EDate,EmpCode,1);	

				// TempTable already holds its columns in CreateTable order, so indexes 1 to 27 map
				// straight onto the output columns with no reordering.
				for(int k=0;k<TempTable.Rows.Count;k++)
				{						
					DataRow dr=DptCardTable.NewRow();
					// EMPCODE on the shared EMPInfo is overwritten on each pass before Load, and
					// the name read next comes from that load.
					EMPInfo.EMPCODE=TempTable.Rows[k][0].ToString();
					EMP.Load(EMPInfo);

					dr["DPTNAME"]=EMPInfo.EMPNAME;					
					dr["SAVNO"]=int.Parse(TempTable.Rows[k][1].ToString());
					dr["SAVMN"]=decimal.Parse(TempTable.Rows[k][2].ToString());
					dr["LOADNO"]=int.Parse(TempTable.Rows[k][3].ToString());
					dr["LOADMN"]=decimal.Parse(TempTable.Rows[k][4].ToString());
					dr["NEWNO"]=int.Parse(TempTable.Rows[k][5].ToString());
					dr["NEWMN"]=decimal.Parse(TempTable.Rows[k][6].ToString());
					dr["NEWFARE"]=decimal.Parse(TempTable.Rows[k][7].ToString());
					dr["WRITEOFFNO"]=int.Parse(TempTable.Rows[k][8].ToString());
					dr["WRITEOFFMN"]=decimal.Parse(TempTable.Rows[k][9].ToString());
					dr["WRITEOFFFARE"]=decimal.Parse(TempTable.Rows[k][10].ToString());
					dr["LOSSNO"]=int.Parse(TempTable.Rows[k][11].ToString());
					dr["LOSSMN"]=decimal.Parse(TempTable.Rows[k][12].ToString());
					dr["LOSSFARE"]=decimal.Parse(TempTable.Rows[k][13].ToString());
					dr["UNLOSSNO"]=int.Parse(TempTable.Rows[k][14].ToString());
					dr["UNLOSSMN"]=decimal.Parse(TempTable.Rows[k][15].ToString());
					dr["UNLOSSFARE"]=decimal.Parse(TempTable.Rows[k][16].ToString());
					dr["RENEWNO"]=int.Parse(TempTable.Rows[k][17].ToString());
					dr["RENEWMN"]=decimal.Parse(TempTable.Rows[k][18].ToString());
					dr["RENEWFARE"]=decimal.Parse(TempTable.Rows[k][19].ToString());
					dr["CORRECTNO"]=int.Parse(TempTable.Rows[k][20].ToString());
					dr["CORRECTFARE"]=decimal.Parse(TempTable.Rows[k][21].ToString());
					dr["RENTNO"]=int.Parse(TempTable.Rows[k][22].ToString());
					dr["RENTFARE"]=decimal.Parse(TempTable.Rows[k][23].ToString());
					dr["BACKNO"]=int.Parse(TempTable.Rows[k][24].ToString());
					dr["BACKFARE"]=decimal.Parse(TempTable.Rows[k][25].ToString());
					dr["BANKNO"]=int.Parse(TempTable.Rows[k][26].ToString());
					dr["BANKMN"]=decimal.Parse(TempTable.Rows[k][27].ToString());
					
					DptCardTable.Rows.Add(dr);			
				}		
			}
			catch(Exception Ex)
			{
				throw new Exception(Ex.Message);
			}
			return DptCardTable;
		}

		/// <summary>
		/// Adds the same 28 columns in the same order to both tables: DPTNAME as string, the NO
		/// columns as Int32, and the rest as Decimal. The index-based reads in the report methods
		/// rely on this order (index 0 DPTNAME, 1 SAVNO, 6 NEWMN, 27 BANKMN), so inserting or
		/// moving a column shifts every one of them.
		/// </summary>
		private void CreateTable()
		{
			TempTable.Columns.Add("DPTNAME",System.Type.GetType("System.String"));		
			TempTable.Columns.Add("SAVNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("SAVMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("LOADNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("LOADMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("NEWNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("NEWMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("NEWFARE",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("WRITEOFFNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("WRITEOFFMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("WRITEOFFFARE",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("LOSSNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("LOSSMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("LOSSFARE",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("UNLOSSNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("UNLOSSMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("UNLOSSFARE",System.Type.GetType("System.Decimal"));			
			TempTable.Columns.Add("RENEWNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("RENEWMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("RENEWFARE",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("CORRECTNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("CORRECTFARE",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("RENTNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("RENTFARE",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("BACKNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("BACKFARE",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("BANKNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("BANKMN",System.Type.GetType("System.Decimal"));

			DptCardTable.Columns.Add("DPTNAME",System.Type.GetType("System.String"));		
			DptCardTable.Columns.Add("SAVNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("SAVMN",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("LOADNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("LOADMN",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("NEWNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("NEWMN",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("NEWFARE",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("WRITEOFFNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("WRITEOFFMN",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("WRITEOFFFARE",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("LOSSNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("LOSSMN",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("LOSSFARE",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("UNLOSSNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("UNLOSSMN",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("UNLOSSFARE",System.Type.GetType("System.Decimal"));			
			DptCardTable.Columns.Add("RENEWNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("RENEWMN",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("RENEWFARE",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("CORRECTNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("CORRECTFARE",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("RENTNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("RENTFARE",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("BACKNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("BACKFARE",System.Type.GetType("System.Decimal"));
			DptCardTable.Columns.Add("BANKNO",System.Type.GetType("System.Int32"));
			DptCardTable.Columns.Add("BANKMN",System.Type.GetType("System.Decimal"));
		}

		//取职工名称
		public string GetEmpName(string EmpCode)
		{
			// Uses its own local objects rather than the shared fields, so it leaves report state
			// untouched and needs no earlier report call.
			BASE_EMPInfo Emp_Info=new BASE_EMPInfo();
			BASE_EMP EMP=new BASE_EMP();
			Emp_Info.EMPCODE=EmpCode;
			EMP.Load(Emp_Info);
			return Emp_Info.EMPNAME;
		}	
		

	}
}
