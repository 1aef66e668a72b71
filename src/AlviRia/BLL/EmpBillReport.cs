/*
 * Builds a settlement payout report. GetAllEmp first collects employee codes, starting with the
 * caller's own code. It finds them either by walking the department tree below the caller's
 * department or by querying each listed department. BillPayout then turns such a list into rows
 * holding an amount, its text form, a sender and a receiver. Both paths share instance fields:
 * DptTree, EmpList, the EMPInfo/DEPTInfo records that each Load overwrites, and Termds, which
 * receives the finished table; the sign of each amount decides which side sends and which
 * receives.
 */
using System;
using System.Data;
using System.Collections;
using AlviRia.DataModel;
using Microsoft.Web.UI.WebControls;

namespace AlviRia.BLL
{
	/// <summary>
	/// 单位用户结算金额report
	/// </summary>
	public class EmpBillReport
	{
		public EmpBillReport()
		{	
		}

		/// <summary>
		/// Returns the shared EmpList, so codes added by earlier calls on the same instance stay in
		/// it. If the caller's department appears in DeptList, only the tree below that department
		/// is searched and the other entries are ignored; otherwise every listed department is
		/// queried directly.
		/// </summary>
		public ArrayList GetAllEmp(string SDate,string EDate,string EmpCode,ArrayList DeptList) 
		{
			//求得CS后台TreeView
			tr.FillRptTree(EmpCode,DptTree);
			EMPInfo.EMPCODE=EmpCode;
			EMP.Load(EMPInfo);
			EmpList.Add(EmpCode);
			// IsTheFirst reloads EMPInfo for the same code, so EMPInfo.DPTCODE below still belongs
			// to the caller.
			int D=IsTheFirst(DeptList,EmpCode);
			if(D==1)
			{
				GetEmpByDptCode(SDate,EDate,EMPInfo.DPTCODE);
			}
			else
			{
				for(int i=0;i<DeptList.Count;i++)
				{
					GetEmpByDptCode1(SDate,EDate,DeptList[i].ToString());
				}
			}
			return EmpList;
		}

		/// <summary>
		/// Returns 1 when any DeptList entry equals the employee's department code and 0 otherwise,
		/// including for an empty list; it overwrites the shared EMPInfo as a side effect.
		/// </summary>
		public int IsTheFirst(ArrayList DeptList,string EmpCode)
		{
			int IsTheFirst=0;
			EMPInfo.EMPCODE=EmpCode;
			EMP.Load(EMPInfo);
			for(int i=0;i<DeptList.Count;i++)
			{
				if(DeptList[i].ToString()==EMPInfo.DPTCODE)
				{
					IsTheFirst=1;
				}
			}
			return IsTheFirst;
		}

		/// <summary>
		/// Adds employees from every department below DptCode. Each child is filled in its parent's
		/// loop, and when the recursion reaches that child its node ID equals the requested code,
		/// so the ID check keeps it from being filled twice; the starting department is skipped by
		/// the same check. Example: start A with children B and C: B filled, recurse into B (not
		/// refilled), C filled, recurse into C.
		/// </summary>
		private void GetEmpByDptCode(string SDate,string EDate,string DptCode)
		{	
			TreeNode tnDpt=new TreeNode();
			// Depends on DptTree having been filled by GetAllEmp before this runs.
			tnDpt=tr.FindInTreeView(DptCode,DptTree);			
			if(tnDpt.Nodes.Count==0)
			{
				if (tnDpt.ID.ToString() != DptCode) 
				{
					FillList(tnDpt.ID.ToString(),SDate,EDate);
				}
				return;
			}
			else
			{
				if(tnDpt.ID.ToString() != DptCode) 
				{
					FillList(tnDpt.ID.ToString(),SDate,EDate);
				}	
				foreach(TreeNode node in tnDpt.Nodes)
				{
					FillList(node.ID.ToString(),SDate,EDate);
					GetEmpByDptCode(SDate,EDate,node.ID.ToString());
				}
			}
		}

		private void GetEmpByDptCode1(string SDate,string EDate,string DptCode)
		{	
			string BalanceMonth="";
			DataSet tds1=new DataSet();
			try
			{				
				// Column 0 of each row in the first result table is taken as an employee code and
				// appended without a duplicate check.
				SDD.RPT_EMPBILLDS(DptCode,SDate,EDate,out BalanceMonth,out tds1);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			for (int i = 0; i < tds1.Tables[0].Rows.Count; i++) 
			{
				EmpList.Add(tds1.Tables[0].Rows[i][0].ToString());
			}
		}

		/// <summary>
		/// Same query and append as GetEmpByDptCode1, used for departments reached through the
		/// tree.
		/// </summary>
		private void FillList(string DptCode,string SDate,string EDate)
		{	
			string BalanceMonth="";
			DataSet tds1=new DataSet();
			try
			{				
				SDD.RPT_EMPBILLDS(DptCode,SDate,EDate,out BalanceMonth,out tds1);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			for (int i = 0; i < tds1.Tables[0].Rows.Count; i++) 
			{
				EmpList.Add(tds1.Tables[0].Rows[i][0].ToString());
			}
		}

		/// <summary>
		/// Must run on a freshly created TermTable, as BillPayout does, because adding a column
		/// name that already exists makes DataColumnCollection throw DuplicateNameException. PAYMN
		/// is the only decimal column.
		/// </summary>
		private void CreatTable()
		{
			
			TermTable.Columns.Add("EMPCODE",Type.GetType("System.String"));
			TermTable.Columns.Add("PAYMN",Type.GetType("System.Decimal"));
			TermTable.Columns.Add("MPAYMN",Type.GetType("System.String"));
			TermTable.Columns.Add("SENDER",Type.GetType("System.String"));
			TermTable.Columns.Add("SENDERACCOUNT",Type.GetType("System.String"));
			TermTable.Columns.Add("SENDERBANK",Type.GetType("System.String"));
			TermTable.Columns.Add("RECEIVER",Type.GetType("System.String"));
			TermTable.Columns.Add("RECEIVERACCOUNT",Type.GetType("System.String"));
			TermTable.Columns.Add("RECEIVERBANK",Type.GetType("System.String"));			
		}

		/// <summary>
		/// For each employee, writes one row for the first record on the employee's home server, or
		/// a zero row when there is none, plus one row for each record on any other server. Returns
		/// the Termds field.
		/// </summary>
		public DataSet BillPayout(ArrayList EmpList,string SDate,string EDate,ref decimal outResult)
		{
			
			TermTable = new DataTable("TermTable");
			CreatTable();
			string BalanceMonth="";
			string BanlanceMonthtb="";
			ST_DEPTCARD_DAY SDD =new ST_DEPTCARD_DAY ();	
			DataSet tds=new DataSet ();
			DataSet tdsBankAcc=new DataSet ();
			for (int j = 0; j < EmpList.Count; j++) 
			{		
				EmpCode = EmpList[j].ToString();
				EMPInfo.EMPCODE = EmpCode;
				EMP.Load(EMPInfo);
				DEPTInfo.DPTCODE=EMPInfo.DPTCODE;
				DEPT.Load(DEPTInfo);
				// Kept in a local because DEPTInfo is reloaded with other departments inside the
				// loops below, while the later filter for other servers still needs this
				// employee's home server.
				decimal HomeServerId=DEPTInfo.SERVERID;
				// Reset for each employee so a linked code found for the previous employee is not
				// used to pick this one's counterpart.
				sDptCode_js_p=null;
				try
				{
				// In tdsBankAcc, column 0 is a department code, column 1 a bank, column 2 an
				// account and column 3 a linked department code. The employee's own row supplies
				// one side of the transfer, and the row whose code equals that column 3 supplies
				// the other.
				SDD.RPT_DEPTCOUNTDS(EMPInfo.DPTCODE,ref BanlanceMonthtb,ref tdsBankAcc);
				SDD.RPT_EMPBILLOUTDS(EmpCode,SDate,EDate,out BalanceMonth,out tds);
				}
				catch (Exception e)
				{
					throw new Exception(e.Message);
				}
				DataView DV=tds.Tables[0].DefaultView;
				DV.RowFilter ="serverid =" +DEPTInfo.SERVERID;

				if(DV.Count>0)
				{
					DataRow dr=TermTable.NewRow();
					dr["EMPCODE"]=EMPInfo.EMPNAME;
					// Only the first home-server row is read; column 1 holds the amount.
					sPAYMN=decimal.Parse(DV[0][1].ToString());
					// A non-negative amount has the employee's department as sender and the linked
					// department as receiver.
					if(sPAYMN>=0)
					{
						dr["PAYMN"] = decimal.Parse(DV[0][1].ToString());
						sMPAYMN=Zzr.ToUpper(sPAYMN);
						dr["MPAYMN"] = sMPAYMN;
						if(tdsBankAcc.Tables[0].Rows.Count>0)
						{
							for(int k=0;k<tdsBankAcc.Tables[0].Rows.Count;k++)
							{
								string dptcode=tdsBankAcc.Tables[0].Rows[k][0].ToString();
								if(EMPInfo.DPTCODE==dptcode)
								{
									DEPTInfo.DPTCODE=tdsBankAcc.Tables[0].Rows[k][0].ToString();
									DEPT.Load(DEPTInfo);										
									dr["SENDER"] = DEPTInfo.DPTNAME;
									dr["SENDERACCOUNT"] = tdsBankAcc.Tables[0].Rows[k][2].ToString();
									dr["SENDERBANK"] = tdsBankAcc.Tables[0].Rows[k][1].ToString();	
									sDptCode_js_p=tdsBankAcc.Tables[0].Rows[k][3].ToString();
								}
							}
							for(int k=0;k<tdsBankAcc.Tables[0].Rows.Count;k++)
							{
								string BaseDptCode=tdsBankAcc.Tables[0].Rows[k][0].ToString();
								if(sDptCode_js_p==BaseDptCode)
								{
									DEPTInfo.DPTCODE=tdsBankAcc.Tables[0].Rows[k][0].ToString();
									DEPT.Load(DEPTInfo);										
									dr["RECEIVER"] = DEPTInfo.DPTNAME;
									dr["RECEIVERACCOUNT"] = tdsBankAcc.Tables[0].Rows[k][2].ToString();
									dr["RECEIVERBANK"] = tdsBankAcc.Tables[0].Rows[k][1].ToString();
								}
							}
						} 
					}
					else
					{
						// A negative amount is stored as its absolute value with the sides
						// swapped: -150 gives PAYMN 150, the employee's department as receiver and
						// the linked department as sender.
						sPAYMN=0-sPAYMN;
						dr["PAYMN"] = sPAYMN;
						sMPAYMN=Zzr.ToUpper(sPAYMN);
						dr["MPAYMN"] = sMPAYMN;
						if(tdsBankAcc.Tables[0].Rows.Count>0)
						{
							for(int k=0;k<tdsBankAcc.Tables[0].Rows.Count;k++)
							{	
								string dptcode=tdsBankAcc.Tables[0].Rows[k][0].ToString();
								if(EMPInfo.DPTCODE==dptcode)
								{
									DEPTInfo.DPTCODE=tdsBankAcc.Tables[0].Rows[k][0].ToString();
									DEPT.Load(DEPTInfo);										
									dr["RECEIVER"] = DEPTInfo.DPTNAME;
									dr["RECEIVERACCOUNT"] = tdsBankAcc.Tables[0].Rows[k][2].ToString();
									dr["RECEIVERBANK"] = tdsBankAcc.Tables[0].Rows[k][1].ToString();	
									sDptCode_js_p=tdsBankAcc.Tables[0].Rows[k][3].ToString();
								}
							}
							for(int k=0;k<tdsBankAcc.Tables[0].Rows.Count;k++)
							{
								string BaseDptCode=tdsBankAcc.Tables[0].Rows[k][0].ToString();
								if(sDptCode_js_p==BaseDptCode)
								{
									DEPTInfo.DPTCODE=tdsBankAcc.Tables[0].Rows[k][0].ToString();
									DEPT.Load(DEPTInfo);										
									dr["SENDER"] = DEPTInfo.DPTNAME;
									dr["SENDERACCOUNT"] = tdsBankAcc.Tables[0].Rows[k][2].ToString();
									dr["SENDERBANK"] = tdsBankAcc.Tables[0].Rows[k][1].ToString();	
								}
							}
						} 
					}
					TermTable.Rows.Add(dr);
				}
				else
				{
					// With no home-server record, the row shows zero and uses the same side layout
					// as a negative amount.
					DataRow dr=TermTable.NewRow();
					dr["EMPCODE"]=EMPInfo.EMPNAME;
					dr["PAYMN"]=0;
					dr["MPAYMN"]="零元整";
					if(tdsBankAcc.Tables[0].Rows.Count>0)
					{
						for(int k=0;k<tdsBankAcc.Tables[0].Rows.Count;k++)
						{
							string dptcode=tdsBankAcc.Tables[0].Rows[k][0].ToString();
							if(EMPInfo.DPTCODE==dptcode)
							{
								DEPTInfo.DPTCODE=tdsBankAcc.Tables[0].Rows[k][0].ToString();
								DEPT.Load(DEPTInfo);										
								dr["RECEIVER"] = DEPTInfo.DPTNAME;
								dr["RECEIVERACCOUNT"] = tdsBankAcc.Tables[0].Rows[k][2].ToString();
								dr["RECEIVERBANK"] = tdsBankAcc.Tables[0].Rows[k][1].ToString();	
								sDptCode_js_p=tdsBankAcc.Tables[0].Rows[k][3].ToString();
							}
						}
						for(int k=0;k<tdsBankAcc.Tables[0].Rows.Count;k++)
						{
							string BaseDptCode=tdsBankAcc.Tables[0].Rows[k][0].ToString();
							if(sDptCode_js_p==BaseDptCode)
							{
								DEPTInfo.DPTCODE=tdsBankAcc.Tables[0].Rows[k][0].ToString();
								DEPT.Load(DEPTInfo);										
								dr["SENDER"] = DEPTInfo.DPTNAME;
								dr["SENDERACCOUNT"] = tdsBankAcc.Tables[0].Rows[k][2].ToString();
								dr["SENDERBANK"] = tdsBankAcc.Tables[0].Rows[k][1].ToString();
							}
						}
					}
					TermTable.Rows.Add(dr);
				}
					
				DataView DV1=tds.Tables[0].DefaultView;
				// DV and DV1 are the same DefaultView, so this filter replaces the home-server
				// one.
				DV1.RowFilter ="serverid <>" +HomeServerId;
				ArrayList alservid=new ArrayList ();
										
				// Distinct server IDs are gathered first because the loop below changes RowFilter
				// on this same view.
				for(int i=0;i<DV1.Count;i++)
				{
					if(!alservid.Contains(DV1[i]["serverid"].ToString()))
					{
						alservid.Add(DV1[i]["serverid"].ToString());
					}
				}				
				for(int i=0;i<alservid.Count;i++)
				{
					decimal servid=System.Convert.ToDecimal(alservid[i]);
					DV1=tds.Tables[0].DefaultView;
					DV1.RowFilter ="serverid =" +servid;
				
					if(DV1.Count>0)
					{
						for(int m=0;m<DV1.Count;m++)
						{
							DataRow dr=TermTable.NewRow();
							dr["EMPCODE"]=EMPInfo.EMPNAME;
							sPAYMN=decimal.Parse(DV1[m][1].ToString());
							BASE_AREAInfo areainfo=new BASE_AREAInfo ();
							// The area's name becomes the counterpart, and its account and bank
							// fields stay empty.
							areainfo.AREAID=System.Convert.ToDecimal (DV1[m]["serverid"]);
							BASE_AREA area=new BASE_AREA ();
							area.Load (areainfo);
							
							// Non-negative: the employee's department sends to the area. Negative:
							// the amount is negated and the area sends to the employee's
							// department.
							if(sPAYMN>=0)
							{
								dr["PAYMN"] = decimal.Parse(DV1[m][1].ToString());
								sMPAYMN=Zzr.ToUpper(sPAYMN);
								dr["MPAYMN"] = sMPAYMN;
								if(tdsBankAcc.Tables[0].Rows.Count>0)
								{
									for(int k=0;k<tdsBankAcc.Tables[0].Rows.Count;k++)
									{
										string dptcode=tdsBankAcc.Tables[0].Rows[k][0].ToString();
										if(EMPInfo.DPTCODE==dptcode)
										{
											DEPTInfo.DPTCODE=tdsBankAcc.Tables[0].Rows[k][0].ToString();
											DEPT.Load(DEPTInfo);										
											dr["SENDER"] = DEPTInfo.DPTNAME;
											dr["SENDERACCOUNT"] = tdsBankAcc.Tables[0].Rows[k][2].ToString();
											dr["SENDERBANK"] = tdsBankAcc.Tables[0].Rows[k][1].ToString();	
											sDptCode_js_p=tdsBankAcc.Tables[0].Rows[k][3].ToString();
										}
									}
								}
								dr["RECEIVER"] = areainfo.AREANAME;
								dr["RECEIVERACCOUNT"] = "";
								dr["RECEIVERBANK"] = "";
							}
							else
							{
								sPAYMN=0-sPAYMN;
								dr["PAYMN"] = sPAYMN;
								sMPAYMN=Zzr.ToUpper(sPAYMN);
								dr["MPAYMN"] = sMPAYMN;
								if(tdsBankAcc.Tables[0].Rows.Count>0)
								{
									for(int k=0;k<tdsBankAcc.Tables[0].Rows.Count;k++)
									{
										string dptcode=tdsBankAcc.Tables[0].Rows[k][0].ToString();
										if(EMPInfo.DPTCODE==dptcode)
										{
											DEPTInfo.DPTCODE=tdsBankAcc.Tables[0].Rows[k][0].ToString();
											DEPT.Load(DEPTInfo);										
											dr["RECEIVER"] = DEPTInfo.DPTNAME;
											dr["RECEIVERACCOUNT"] = tdsBankAcc.Tables[0].Rows[k][2].ToString();
											dr["RECEIVERBANK"] = tdsBankAcc.Tables[0].Rows[k][1].ToString();	
											sDptCode_js_p=tdsBankAcc.Tables[0].Rows[k][3].ToString();
										}
									}
								}
								dr["SENDER"] = areainfo.AREANAME;
								dr["SENDERACCOUNT"] = "";
								dr["SENDERBANK"] = "";
							}
							TermTable.Rows.Add(dr);
						}		
					}									
				}
			}
			// A table name may occur only once in a DataSet, so the table from a previous call is
			// removed before the new one is added.
			if(Termds.Tables.Contains("TermTable"))
			{
				Termds.Tables.Remove("TermTable");
			}
			Termds.Tables.Add(TermTable);
			return Termds;
		}

		/// <summary>
		/// Uses local records, so the shared EMPInfo used by the report is left as it was.
		/// </summary>
		public string GetEmpName(string EmpCode)
		{
			BASE_EMPInfo EMPInfo = new BASE_EMPInfo();
			BASE_EMP EMP = new BASE_EMP();
			EMPInfo.EMPCODE = EmpCode;
			EMP.Load(EMPInfo);
			return EMPInfo.EMPNAME;
		}
		/// <summary>
		/// Returns DEPTInfo.DPTCODE after loading; it is set to the employee's department code
		/// before the load.
		/// </summary>
		public string GetDeptCode(string EmpCode)
		{
			BASE_EMPInfo EMPInfo = new BASE_EMPInfo();
			BASE_EMP EMP = new BASE_EMP();
			EMPInfo.EMPCODE = EmpCode;
			EMP.Load(EMPInfo);

			BASE_DEPTInfo DEPTInfo = new BASE_DEPTInfo();
			BASE_DEPT DEPT = new BASE_DEPT();
			DEPTInfo.DPTCODE=EMPInfo.DPTCODE ;
			DEPT.Load(DEPTInfo);
			return DEPTInfo.DPTCODE;
		}
		/// <summary>
		/// Termds is kept across calls and receives the TermTable built by BillPayout.
		/// </summary>
		public DataSet Termds=new DataSet();
		public DataSet Tempds=new DataSet();
		public DataSet Errds=new DataSet();

		/// <summary>
		/// DEPTInfo and EMPInfo are shared records filled in place by each Load call, so any method
		/// that loads them changes what the others read next.
		/// </summary>
		private BASE_DEPTInfo DEPTInfo=new BASE_DEPTInfo();
		private BASE_DEPT DEPT=new BASE_DEPT ();
		private BASE_EMPInfo EMPInfo=new BASE_EMPInfo ();
		private BASE_EMP EMP=new BASE_EMP ();
		private ST_TERMPAYMENT STTerm=new ST_TERMPAYMENT ();	
		private ST_DEPTCARD_DAY SDD =new ST_DEPTCARD_DAY();
		private DataTable TermTable = new DataTable("TermTable");
		private DataTable TempTable = new DataTable("TempTable");
		private DataTable DptPayTable = new DataTable();
		private DataTable ErrTable= new DataTable();
		/// <summary>
		/// sPAYMN and sMPAYMN hold the current row's amount and the text form Zzr.ToUpper produces
		/// for it.
		/// </summary>
		private decimal sPAYMN;
		private string sMPAYMN;
	    private string EmpCode;
		private string sDptCode_js_p;
		/// <summary>
		/// Filled by GetAllEmp and searched by GetEmpByDptCode.
		/// </summary>
		private TreeView DptTree=new TreeView();
		private TranssferRpt Zzr=new TranssferRpt();

		private GetTreeView tr=new GetTreeView();
		/// <summary>
		/// Only ever appended to in this class, so it grows across calls on one instance.
		/// </summary>
		private ArrayList EmpList=new ArrayList();
		public ArrayList ErrDpt;		
	}
}
