/*
 * Builds report tables for a web page. AddDPTData loads a device tree, finds the node for the
 * given code and writes payment statistics into DevTable: one row for a leaf node, or one row per
 * child, summed over every terminal leaf beneath that child. GetDeptDate does the recursive
 * gathering into the shared TempTable, which it exposes as the first table of Devds. Log_Query
 * fills TermTable with one row per log record for each listed department. Both results are added
 * to the public RptDS, and the tables keep their columns and rows between calls, so use one
 * instance per report.
 */
using System;
using System.Web;
using System.Data; 
using System.Data.SqlTypes; 
using Microsoft.Web.UI.WebControls;
using AlviRia.DataModel;
using System.Collections;

namespace AlviRia.BLL
{
	/// <summary>
	/// Rpt_Device 的摘要描述。
	/// </summary>
	public class Rpt_Device
	{
		/// <summary>
		/// Starts empty; AddDPTData fills it before any lookup, so GetDeptDate only works after
		/// that call.
		/// </summary>
		protected Microsoft.Web.UI.WebControls.TreeView DevTree=new Microsoft.Web.UI.WebControls.TreeView();
		BASE_DEPTInfo DEPTInfo=new BASE_DEPTInfo();
		BASE_DEPT	DEPT=new BASE_DEPT();
		BASE_EMPInfo EMPInfo=new BASE_EMPInfo();
		BASE_EMP	EMP=new BASE_EMP();
		DataRow	tempRow;
		GetTreeView tr = new GetTreeView();
		/// <summary>
		/// Collects rows from every terminal leaf reached during one recursive GetDeptDate walk;
		/// FillDS appends to it and never clears it.
		/// </summary>
		DataTable TempTable = new DataTable("TempTable");
		ST_TERMPAYMENT STERM = new ST_TERMPAYMENT();
		DataTable DevTable = new DataTable("DevTable");
		/// <summary>
		/// Holds TempTable as its only table and is what GetDeptDate returns, so callers reading
		/// Tables[0] read TempTable itself.
		/// </summary>
		DataSet Devds = new DataSet();
		ST_DEPT_LOG SDL = new ST_DEPT_LOG();
		DataTable TermTable = new DataTable("TermTable");
		/// <summary>
		/// Output of the class: DevTable and TermTable are added here by AddDPTData and Log_Query.
		/// </summary>
		public DataSet RptDS = new DataSet();
		/// <summary>
		/// Overwritten by Log_Query per department and again by LogTableDS for each log row.
		/// </summary>
		string DptCode;
		/// <summary>
		/// Department of the logged-in employee; LogTableDS passes it to GetDptStr with each row's
		/// department code.
		/// </summary>
		string EDptCode;

		public Rpt_Device()
		{
		}

		//輔助TABLE 欄位建立
		private void CreateTable()
		{
			// TempTable and DevTable get the same 13 columns, so statistics rows copied by
			// position line up in both.
			TempTable.Columns.Add("DEVNAME",System.Type.GetType("System.String"));
			TempTable.Columns.Add("STATSN",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("SAVNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("SAVMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("LOADNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("LOADMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("SUBSIDYNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("SUBSIDYMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("MNGMN",System.Type.GetType("System.Decimal"));
			TempTable.Columns.Add("BANKNO",System.Type.GetType("System.Int32"));
			TempTable.Columns.Add("BANKMN",System.Type.GetType("System.Decimal"));

			DevTable.Columns.Add("DEVNAME",System.Type.GetType("System.String"));
			DevTable.Columns.Add("STATSN",System.Type.GetType("System.Int32"));
			DevTable.Columns.Add("PAYNO",System.Type.GetType("System.Int32"));
			DevTable.Columns.Add("PAYMN",System.Type.GetType("System.Decimal"));
			DevTable.Columns.Add("SAVNO",System.Type.GetType("System.Int32"));
			DevTable.Columns.Add("SAVMN",System.Type.GetType("System.Decimal"));
			DevTable.Columns.Add("LOADNO",System.Type.GetType("System.Int32"));
			DevTable.Columns.Add("LOADMN",System.Type.GetType("System.Decimal"));
			DevTable.Columns.Add("SUBSIDYNO",System.Type.GetType("System.Int32"));
			DevTable.Columns.Add("SUBSIDYMN",System.Type.GetType("System.Decimal"));
			DevTable.Columns.Add("MNGMN",System.Type.GetType("System.Decimal"));
			DevTable.Columns.Add("BANKNO",System.Type.GetType("System.Int32"));
			DevTable.Columns.Add("BANKMN",System.Type.GetType("System.Decimal"));
		}

		//填入DataSet輔助
		private DataTable FillDS(DataSet ds)
		{
			// Copies by position: source columns 1 to 12 map to STATSN through BANKMN, and column
			// 0 is skipped. DEVNAME gets a fixed placeholder because callers take names from the
			// tree.
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				DataRow Row = TempTable.NewRow();
				Row["DEVNAME"]=	"TempName";
				Row["STATSN"]=int.Parse(ds.Tables[0].Rows[i][1].ToString());
				Row["PAYNO"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
				Row["PAYMN"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
				Row["SAVNO"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());
				Row["SAVMN"]=decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
				Row["LOADNO"]=int.Parse(ds.Tables[0].Rows[i][6].ToString());
				Row["LOADMN"]=decimal.Parse(ds.Tables[0].Rows[i][7].ToString());
				Row["SUBSIDYNO"]=int.Parse(ds.Tables[0].Rows[i][8].ToString());
				Row["SUBSIDYMN"]=decimal.Parse(ds.Tables[0].Rows[i][9].ToString());
				Row["MNGMN"]=decimal.Parse(ds.Tables[0].Rows[i][10].ToString());
				Row["BANKNO"]=int.Parse(ds.Tables[0].Rows[i][11].ToString());
				Row["BANKMN"]=decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
				TempTable.Rows.Add(Row);
			}
			// Returns the same shared TempTable object, not a new table.
			return TempTable;
		}

		//處理TreeView部分
		private DataSet GetDeptDate(string DevCode,string SDate,string EDate,int StatSN,string EmpCode)
		{
			try
			{
		
				int ID;
				TreeNode DevNode=new TreeNode();
				DataSet ds = new DataSet();
				decimal Total = 0;
				DevNode= tr.FindInTreeView(DevCode.ToString(),DevTree);
		
				// A node without children is a leaf; only leaves whose ID starts with "T" are
				// queried, and other leaves add nothing.
				if (DevNode.Nodes.Count ==0)
				{
					/*找TermNO找資料*/
					
					if (DevNode.ID.ToString().Substring(0,1) == "T")
					{
						// The characters from index 4 on must parse as an int, or int.Parse
						// throws.
						ID = int.Parse(DevNode.ID.ToString().Substring(4));
						STERM.PRT_DEV_TERMPAYMENTDS(ID,SDate,EDate,StatSN,ref Total,ref ds);
						TempTable=FillDS(ds);
					}
				}
				else
				{
					
					/*設備有展開..遞迴*/
					foreach(TreeNode d in DevNode.Nodes)
					{
						// Each child's rows land in the shared TempTable, so after the loop it
						// holds the rows of every "T" leaf in the subtree.
						GetDeptDate(d.ID.ToString(),SDate,EDate,StatSN,EmpCode);
					}
				}
				if (Devds.Tables.Count > 0)
				{
					// TempTable is already in Devds after the first call, and a DataTable cannot
					// be added twice to a collection, so it is removed before being added again.
					Devds.Tables.Remove(TempTable);
				}
				Devds.Tables.Add(TempTable);
				
			}
			catch (Exception ex)
			{
				// Callers receive a plain Exception carrying only the message of the original
				// error.
				throw new Exception (ex.Message);
			}
			return Devds;
			}

		public void AddDPTData(string DevCode,string SDate,string EDate,int StatSN,string EmpCode)
		{
			try
			{
				// Adds the columns; a second call on this instance would try to add columns that
				// already exist.
				CreateTable();
				TreeNode DevNode=new TreeNode();
				DataSet ds = new DataSet();
				tr.FillTreeView(DevTree);
				DevNode= tr.FindInTreeView(DevCode.ToString(),DevTree);

				if (DevNode.Nodes.Count ==0)
				{
					DataRow Row = DevTable.NewRow();
					if (DevNode.ID.ToString().Substring(0,1) == "T")
					{
						// Only row 0 of the result is used for a single terminal, so the query is
						// expected to return one summary row.
						ds = GetDeptDate(DevCode,SDate,EDate,StatSN,EmpCode);
						Row["DEVNAME"] = DevNode.Text;
						Row["STATSN"]=StatSN;
						if (ds.Tables[0].Rows.Count >0)
						{
							Row["PAYNO"] = int.Parse(ds.Tables[0].Rows[0][2].ToString());
							Row["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[0][3].ToString());
							Row["SAVNO"] = int.Parse(ds.Tables[0].Rows[0][4].ToString());
							Row["SAVMN"] = decimal.Parse(ds.Tables[0].Rows[0][5].ToString());
							Row["LOADNO"] = int.Parse(ds.Tables[0].Rows[0][6].ToString());
							Row["LOADMN"] = decimal.Parse(ds.Tables[0].Rows[0][7].ToString());
							Row["SUBSIDYNO"] = int.Parse(ds.Tables[0].Rows[0][8].ToString());
							Row["SUBSIDYMN"] = decimal.Parse(ds.Tables[0].Rows[0][9].ToString());
							Row["MNGMN"] = decimal.Parse(ds.Tables[0].Rows[0][10].ToString());
							Row["BANKNO"] = int.Parse(ds.Tables[0].Rows[0][11].ToString());
							Row["BANKMN"] = decimal.Parse(ds.Tables[0].Rows[0][12].ToString());
						}
						else
						{
							Row["PAYNO"] = 0;
							Row["PAYMN"] = 0;
							Row["SAVNO"] = 0;
							Row["SAVMN"] = 0;
							Row["LOADNO"] = 0;
							Row["LOADMN"] = 0;
							Row["SUBSIDYNO"] = 0;
							Row["SUBSIDYMN"] = 0;
							Row["MNGMN"] = 0;
							Row["BANKNO"] = 0;
							Row["BANKMN"] = 0;
						}
					}
					else
					{
						Row["DEVNAME"] = DevNode.Text;
						Row["STATSN"]=StatSN;
						Row["PAYNO"] = 0;
						Row["PAYMN"] = 0;
						Row["SAVNO"] = 0;
						Row["SAVMN"] = 0;
						Row["LOADNO"] = 0;
						Row["LOADMN"] = 0;
						Row["SUBSIDYNO"] = 0;
						Row["SUBSIDYMN"] = 0;
						Row["MNGMN"] = 0;
						Row["BANKNO"] = 0;
						Row["BANKMN"] = 0;
					}
					DevTable.Rows.Add(Row);
				}
				else
				{
					// For a node with children, each child gets its own row. Example: if two
					// terminals under a child return PAYNO 3 and 5, that child's PAYNO is 8.
					foreach(TreeNode d in DevNode.Nodes)
					{
						DataRow Row = DevTable.NewRow();
						Row["DEVNAME"] = d.Text;
						Row["STATSN"]=StatSN;
						Row["PAYNO"] = 0;
						Row["PAYMN"] = 0;
						Row["SAVNO"] = 0;
						Row["SAVMN"] = 0;
						Row["LOADNO"] = 0;
						Row["LOADMN"] = 0;
						Row["SUBSIDYNO"] = 0;
						Row["SUBSIDYMN"] = 0;
						Row["MNGMN"] = 0;
						Row["BANKNO"] = 0;
						Row["BANKMN"] = 0;
						// ds is Devds, so its first table is the shared TempTable filled with this
						// child's subtree.
						ds = GetDeptDate(d.ID.ToString(),SDate,EDate,StatSN,EmpCode);
						
						for(int i=0;i<ds.Tables[0].Rows.Count;i++)
						{
							Row["PAYNO"] = int.Parse(Row["PAYNO"].ToString()) + int.Parse(ds.Tables[0].Rows[i][2].ToString());
							Row["PAYMN"] = decimal.Parse(Row["PAYMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
							Row["SAVNO"] = int.Parse(Row["SAVNO"].ToString()) + int.Parse(ds.Tables[0].Rows[i][4].ToString());
							Row["SAVMN"] = decimal.Parse(Row["SAVMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
							Row["LOADNO"] = int.Parse(Row["LOADNO"].ToString()) + int.Parse(ds.Tables[0].Rows[i][6].ToString());
							Row["LOADMN"] = decimal.Parse(Row["LOADMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][7].ToString());
							Row["SUBSIDYNO"] = int.Parse(Row["SUBSIDYNO"].ToString()) + int.Parse(ds.Tables[0].Rows[i][8].ToString());
							Row["SUBSIDYMN"] = decimal.Parse(Row["SUBSIDYMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][9].ToString());
							Row["MNGMN"] = decimal.Parse(Row["MNGMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][10].ToString());
							Row["BANKNO"] = int.Parse(Row["BANKNO"].ToString()) + int.Parse(ds.Tables[0].Rows[i][11].ToString());
							Row["BANKMN"] = decimal.Parse(Row["BANKMN"].ToString()) + decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
						}
						// Clearing Devds empties the shared TempTable. Without this, the next
						// child's sums would also include the rows of the children before it.
						ds.Clear();
						DevTable.Rows.Add(Row);
					}
				}
				RptDS.Tables.Add(DevTable);
			}
			catch (Exception ex)
			{
				throw new Exception (ex.Message);
			}
		}

		/// <summary>
		/// Uses local EMPInfo and EMP objects, so it does not change the fields that Log_Query and
		/// LogTableDS rely on.
		/// </summary>
		public string GetEmpName(string EmpCode)
		{
			/*日報表的店別*/
			BASE_EMPInfo EMPInfo=new BASE_EMPInfo();
			BASE_EMP	EMP=new BASE_EMP();
			EMPInfo.EMPCODE = EmpCode;
			EMP.Load(EMPInfo);
			return EMPInfo.EMPNAME;
		}

		public void Log_Query(string EmpCode,ArrayList DeptList,string SDate,string EDate,int StatSN,int StatType)
		{
			try
			{
				EMPInfo.EMPCODE=EmpCode;
				EMP.Load(EMPInfo);
				// Must be set before LogTableDS runs, because each department name is resolved
				// relative to it.
				EDptCode=EMPInfo.DPTCODE;	//登入者的店
				CreateLogTable();
				decimal Total=0;
				// Each department code is queried on its own, and its log rows are appended to the
				// one TermTable.
				for (int i=0;i<DeptList.Count;i++)
				{
					DataSet ds = new DataSet();
					DptCode=DeptList[i].ToString();		//當下處理此部門
					SDL.PROC_QUERYSTLOGDS(DptCode,SDate,EDate,StatSN,StatType,ref Total,ref ds);
					LogTableDS(ds,StatType);
				}
				RptDS.Tables.Add(TermTable);
			}
			catch (Exception ex)
			{
				throw new Exception (ex.Message);
			}
		}

		//輔助TABLE 欄位建立
		private void CreateLogTable()
		{
			// The column order here is independent of the positions LogTableDS reads from the
			// query result.
			TermTable.Columns.Add("DEPTNAME",System.Type.GetType("System.String"));
			TermTable.Columns.Add("STATDATE",System.Type.GetType("System.String"));
			TermTable.Columns.Add("STATSN",System.Type.GetType("System.Int32"));
			TermTable.Columns.Add("TERMNUM",System.Type.GetType("System.Int32"));
			TermTable.Columns.Add("EMPNUM",System.Type.GetType("System.Int32"));
			TermTable.Columns.Add("STAT_EMPNAME",System.Type.GetType("System.String"));
			TermTable.Columns.Add("STAT_DATE",System.Type.GetType("System.String"));
			TermTable.Columns.Add("EMPNAME",System.Type.GetType("System.String"));
		}

		private void LogTableDS(DataSet ds,int StatType)
		{
			try
			{
				string DeptName;
				// Source columns used are 0 (department code), 1, 2, 4, 5, 6 (employee code), 8
				// and 9 (employee code). Columns 3 and 7 are skipped.
				for (int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					tempRow = TermTable.NewRow();
					DptCode=ds.Tables[0].Rows[i][0].ToString();
					DeptName = tr.GetDptStr(EDptCode , DptCode);
					tempRow["DEPTNAME"]=DeptName;
					tempRow["STATDATE"]=ds.Tables[0].Rows[i][1].ToString();
					tempRow["STATSN"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					tempRow["TERMNUM"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());
					tempRow["EMPNUM"]=int.Parse(ds.Tables[0].Rows[i][5].ToString());
					// The shared EMPInfo is reused: its code is replaced and it is reloaded to
					// look up each name in turn.
					EMPInfo.EMPCODE = ds.Tables[0].Rows[i][6].ToString();
					EMP.Load(EMPInfo);
					tempRow["STAT_EMPNAME"]=EMPInfo.EMPNAME;
					tempRow["STAT_DATE"]=ds.Tables[0].Rows[i][8].ToString();
					EMPInfo.EMPCODE = ds.Tables[0].Rows[i][9].ToString();
					EMP.Load(EMPInfo);
					tempRow["EMPNAME"]=EMPInfo.EMPNAME;
					TermTable.Rows.Add(tempRow);
				}

			}
			catch (Exception ex)
			{
				throw new Exception (ex.Message);
			}
		}
	}
}
