/*
 * Builds report tables for daily and shift statistics by calling data-model procedure wrappers and
 * copying their result rows into in-memory tables. The preview and statistics methods each first
 * ask BSS.SIGN_GETSTAT about the date and stop with code 201 when the status is 1 or 2. Otherwise
 * they loop over departments or cashiers. A return code of 100 sends the rows through FillDs into
 * TermTable, and any other code adds a name and message to ErrTable. Results reach the caller
 * through the public Termds and Errds data sets, while EDptCode and the shared Info objects pass
 * state from the calling method to the row mappers. Because columns and tables are added to
 * instance fields, each table-building report needs a fresh instance.
 */
using System;
using System.Data;
using System.Collections;
using AlviRia.DataModel;
namespace AlviRia.BLL 
{
	/// <summary>
	/// Report 的摘要说明。
	/// </summary>
	public class Report
	{
		/// <summary>
		/// STTerm, BSS, SDD, DPTCARD and SDL wrap the procedures this class calls, and
		/// BSS.SIGN_GETSTAT is the date-status check made before any preview or statistics work.
		/// </summary>
		ST_TERMPAYMENT STTerm=new ST_TERMPAYMENT();
		BASE_STAT_SIGN BSS=new BASE_STAT_SIGN();
		ST_DEPTPAYMENT_DAY SDD=new ST_DEPTPAYMENT_DAY();
		ST_DEPTCARD_DAY DPTCARD=new ST_DEPTCARD_DAY();
		ST_DEPT_LOG SDL=new ST_DEPT_LOG();

		/// <summary>
		/// TermTable is the single result table, and its columns come from whichever CreatTable
		/// layout or CreateLogTable ran. FillDs and LogTableDS write cells by column name, so the
		/// names must match exactly: LODNO is used in layouts 2 and 4, and LOADNO in layouts 1 and
		/// 3.
		/// </summary>
		DataTable TermTable=new DataTable("TermTable");
		/// <summary>
		/// Scratch row shared by the error branches and LogTableDS; each use takes a new row from
		/// the right table and adds it before the next use.
		/// </summary>
		DataRow tempRow;
		DataTable DptPayTable=new DataTable();
		DataTable DptCodeTable=new DataTable();
		/// <summary>
		/// Termds receives TermTable at the end of the preview and query methods and is what they
		/// return. The same table can be added to it only once, which is another reason one
		/// instance serves one report.
		/// </summary>
		public DataSet Termds=new DataSet();
		DataTable ErrTable=new DataTable();
		/// <summary>
		/// Errds receives ErrTable, whose rows pair a department or cashier name with the message
		/// returned by each call whose code was not 100.
		/// </summary>
		public DataSet Errds=new DataSet();
		GetTreeView tr = new GetTreeView();//实例化取树型结构方法
		/// <summary>
		/// These Info objects are shared buffers: setting a code and calling Load fills the names
		/// in place, so each later Load overwrites earlier values. Any name needed afterwards must
		/// be copied out first, as GetAllDptName and LogTableDS do.
		/// </summary>
		BASE_TERMInfo TERMInfo=new BASE_TERMInfo();
		BASE_TERM  TERM=new BASE_TERM();
		BASE_DEPTInfo DEPTInfo= new BASE_DEPTInfo();
		BASE_DEPT DEPT=new BASE_DEPT();
		BASE_EMPInfo EMPInfo=new BASE_EMPInfo();
		BASE_EMP EMP=new BASE_EMP();
		/// <summary>
		/// Department of the employee running the report. View and query methods set it before
		/// filling, and FillDs and LogTableDS pass it to tr.GetDptStr with each row's department
		/// code to build the name shown.
		/// </summary>
		private string EDptCode;
		/// <summary>
		/// Carries the path built by GetAllDptName across its recursive calls; each level reads
		/// what the deeper call left here.
		/// </summary>
		private string DptAllName;
		private string DptCode;
		/// <summary>
		/// Filled only by GetDptEmpList, which appends, so calling it twice doubles every entry.
		/// </summary>
		ArrayList DeptList=new ArrayList();
		ArrayList EmpList=new ArrayList();
		public  ArrayList ErrDpt;
		BASE_SYSPARA SYSPARA=new BASE_SYSPARA();

		/// <summary>
		/// All state comes from the field initializers, so a fresh instance has tables without
		/// columns and empty lists.
		/// </summary>
		public Report()
		{

		}
		
		//获取已有的最大统计号加1
		public int GetMaxStatSN(ArrayList DptList,string StatDate,int StatType)
		{
			// Asks SDL for the largest statistics number of each department for the date and type,
			// then returns the largest plus one. decPSN is passed by ref to each call, so whatever
			// a call leaves in it is what gets recorded. Example: collected values 3, 7 and 5 sort
			// to 3, 5, 7, and 7 + 1 gives 8.
			ArrayList sPSN=new ArrayList();
			decimal decPSN=0;
			int iPSN;

			try
			{
				for(int i=0;i<DptList.Count;i++)
				{
					string DptCode=DptList[i].ToString();				
					SDL.GetMaxStatSN(DptCode,StatDate,StatType,ref decPSN);	
				
					sPSN.Add(decPSN);
				}
			}
			catch(Exception ex)
			{
				// Every catch in this class throws a new plain Exception carrying only the
				// message, so callers see neither the original exception type nor its stack trace.
				throw new Exception(ex.Message);
			}

			// Sorting puts the largest value last. int.Parse reads the decimal's text, so it must
			// have no fractional digits. An empty DptList leaves the list empty, and the lookup at
			// index -1 throws ArgumentOutOfRangeException.
			sPSN.Sort();
			iPSN = int.Parse(sPSN[sPSN.Count-1].ToString())+1;
			return iPSN;
		}

		//预览班统计也就是做日统计时的班统计
		public DataSet ViewTermPayment(string VDate,string EmpCode,ArrayList DptList,decimal decPrmSTATSN,ref decimal outResult, ref string outMessage)
		{
			
			try
			{
				// EDptCode must be set from the operator's employee record before FillDs runs,
				// because FillDs uses it to build each department's path name.
				EMPInfo.EMPCODE=EmpCode;
                EMP.Load(EMPInfo);
				EDptCode =EMPInfo.DPTCODE;

				// SIGN_GETSTAT writes the date's status into outResult. Statuses 1 and 2 end the
				// preview with 201. Any other status stays in outResult unless a department later
				// fails.
				BSS.SIGN_GETSTAT(VDate,ref outResult);
				if(outResult==1||outResult==2)
				{
					outMessage="日统计正在进行或已经做过日统计,不能进行班统计!";
					outResult=201;
				}
				else
				{
	                DataSet dss=new DataSet();
                    // Adds layout 1 columns to TermTable and the two error columns to ErrTable.
                    // The one dss is handed to every department's call by ref.
                    CreatTable(1);

                    for(int i=0;i<DptList.Count;i++)
                    {
                        string DptCode=DptList[i].ToString();
                        decimal iResult=0;
                        string Msg="";
                        // A code of 100 copies the department's rows into TermTable. Any other
                        // code records the department name and message and also becomes outResult,
                        // so after the loop outResult holds the last failing code.
                        STTerm.SPCCENSE_ST_TERMPAYMENTGETALLDS(VDate,DptCode,decPrmSTATSN,ref Msg,ref iResult,ref dss);
                        //调用存储过程生成一个部门所有的班统计信息
                        if (iResult==100)
                        {
                            //把dataset填充到DataTable中
                            FillDs(dss,1);
                        }
                        else
                        {
                            // The department is loaded here only to get the name for the error
                            // row.
                            DEPTInfo.DPTCODE=DptCode;
                            DEPT.Load(DEPTInfo);

                            outResult=iResult;
                            outMessage=Msg;
                            tempRow=ErrTable.NewRow();
                            tempRow["ErrName"]=DEPTInfo.DPTNAME;
                            tempRow["ErrMessage"]=outMessage;
                            ErrTable.Rows.Add(tempRow);
                        }
                    }
				}
				// Both tables are attached even when the status check refused the preview.
				// CreatTable then never ran, so the caller gets tables without columns together
				// with code 201.
				Errds.Tables.Add(ErrTable);

				Termds.Tables.Add(TermTable);
			}

				
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return Termds;
		}

		//做统计时的班统计
		public void  STTermpayment(string STDate,string EmpCode,ref decimal outResult, ref string outMessage)
		{
			DataSet dss=new DataSet();

			try
			{
				BSS.SIGN_GETSTAT(STDate,ref outResult);
				if(outResult==1||outResult==2)
				{ 
					outMessage="日统计正在进行或已经做过日统计,不能进行班统计!";
					outResult=201;
				}
				else
				{
					// Only ErrTable is used here. The run is a single call for department code
					// "000" with 0 as the fourth argument, where STTermDayBan passes 1.
					CreatTable(1);
					decimal iResult=0;
					string Msg="";

					//调用存储过程做班统计
					STTerm.SPCCENSE_ST_TERMPAYMENT(STDate,"000",1,0,EmpCode, ref Msg,ref iResult);
				
					// A code other than 100 adds one error row named after department "000".
					if(iResult!=100)
					{
						tempRow=ErrTable.NewRow();
						DEPTInfo.DPTCODE="000";
						DEPT.Load(DEPTInfo);

						outResult=iResult;
						outMessage=Msg;
						tempRow["ErrName"]=DEPTInfo.DPTNAME;
						tempRow["ErrMessage"]=outMessage;
						ErrTable.Rows.Add(tempRow);
					}
			
				Errds.Tables.Add(ErrTable);

					// After the call, the out values are replaced by the procedure's own code and
					// message whether or not it succeeded.
					outResult=iResult;
					outMessage=Msg;

				}
			}		
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		//做日统计时的班统计
		public void STTermDayBan(string STDate,string EmpCode,ref decimal outResult, ref string outMessage)
		{
			DataSet dss=new DataSet();
			DataSet dss1=new DataSet();

			try
			{
				BSS.SIGN_GETSTAT(STDate,ref outResult);
				if(outResult==1||outResult==2)
				{
					outMessage="已经做过日统计!";
					outResult=201;
				}
				else
				{
					decimal iResult=0;
					string strArgo="";
					// Same procedure as STTermpayment but with 1 as the fourth argument. Nothing
					// goes into ErrTable; the code and message pass straight to the out
					// parameters.
					STTerm.SPCCENSE_ST_TERMPAYMENT(STDate,"000",1,1,EmpCode,ref strArgo,ref iResult);
					outResult=iResult;
					outMessage=strArgo;
				}
			}			
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		//预览班统计也就是按结算员来统计
		public DataSet ViewEmpBanByEmpcode(string VDate,ArrayList EmpList,int StatSN,ref decimal outResult, ref string outMessage)
		{
			//所有要统计的结算员
			try
			{
				BSS.SIGN_GETSTAT(VDate,ref outResult);
				if(outResult==1||outResult==2)
				{
					outMessage="日统计正在进行或已经做过日统计,不能进行班统计!";
					outResult=201;
				}
				else
				{
					// Layout 2 is the per-cashier layout. Each cashier's department comes from the
					// employee record, and a new dss2 is created per cashier, so no rows carry
					// over.
					CreatTable(2);
					string EmpCode;
					string Dptcode;
					AlviRia.DataModel.ST_EMPPAYMENT STEP=new AlviRia.DataModel.ST_EMPPAYMENT();
					// With an empty EmpList the loop does not run, and outResult keeps the status
					// SIGN_GETSTAT returned.
					for(int i=0;i<EmpList.Count;i++)
					{
						DataSet dss2=new DataSet();
						EmpCode=EmpList[i].ToString();
						EMPInfo.EMPCODE=EmpCode;
						EMP.Load(EMPInfo);
						Dptcode=EMPInfo.DPTCODE;
	
	
						decimal decTResult=0;
						string TMessage="";
						STEP.ST_EMPPAYMENTGETALLDS(VDate,Dptcode,EmpCode,StatSN ,ref TMessage,ref decTResult ,ref dss2);

						// On 100 the rows are copied into TermTable. Otherwise the cashier's name,
						// not a department's, goes into the error row.
						if (decTResult==100)
						{								   
							FillDs(dss2,2);
						}
						else
						{
							tempRow=ErrTable.NewRow();
							outResult=decTResult;
							outMessage=TMessage;
							tempRow["ErrName"]=EMPInfo.EMPNAME;
							tempRow["ErrMessage"]=outMessage;
							ErrTable.Rows.Add(tempRow);
						}
						// This needs the procedure to have put at least one table in dss2. By this
						// point its rows are already copied into TermTable.
						dss2.Tables[0].Clear();
						// The first cashier's code is kept, and later codes replace it only while
						// every cashier so far has succeeded, so an earlier failure is not hidden.
						if(i==0||outResult==100)
						{
							outResult=decTResult;
							outMessage=TMessage;
						}
                    }
				}
									
				Errds.Tables.Add(ErrTable);
				Termds.Tables.Add(TermTable);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			
			return Termds;
		}
		//做统计时的班统计也就是按结算员来统计
		public void StatEmpBanByEmpcode(string STDate,ArrayList EmpList,string StEmpCode,int StatSN,ref decimal outResult, ref string outMessage)
		{
			try
			{
				BSS.SIGN_GETSTAT(STDate,ref outResult);
				if(outResult==1||outResult==2)
				{
					outMessage="日统计正在进行或已经做过日统计,不能进行班统计!";
					outResult=201;
				}
				else
				{
					CreatTable(2);
					string EmpCode;
					string Dptcode;
					
					//调用存储过程生成一个部门所有的班统计信息
					AlviRia.DataModel.ST_EMPPAYMENT stEmp=new AlviRia.DataModel.ST_EMPPAYMENT();

					for(int i=0;i<EmpList.Count;i++)
					{
						EmpCode=EmpList[i].ToString();
						EMPInfo.EMPCODE=EmpCode;
						EMP.Load(EMPInfo);
						Dptcode=EMPInfo.DPTCODE;
						decimal iResult=0;
						string Msg="";
						// Runs one cashier's statistics, passing the operator StEmpCode and
						// StatSN, with 0 as the last argument where STEmpDayBan passes 1.
						stEmp.SP_ST_EMPPAYMENT(STDate,Dptcode,EmpCode,StEmpCode,StatSN,0 ,ref Msg,ref iResult );
						
						if(iResult!=100)
						{
							// The department is loaded on failure, but only the cashier's name is
							// written to the error row.
							DEPTInfo.DPTCODE=Dptcode;
							DEPT.Load(DEPTInfo);
							outResult=iResult;
							outMessage=Msg;
							tempRow=ErrTable.NewRow();
							tempRow["ErrName"]=EMPInfo.EMPNAME;
							tempRow["ErrMessage"]=outMessage;
							ErrTable.Rows.Add(tempRow);
						}
						// As in the preview, later codes replace the out values only while every
						// cashier so far has succeeded.
						if(i==0||outResult==100)
						{
							outResult=iResult;
							outMessage=Msg;
						}
                    }
					// ErrTable is attached inside the else branch here, so a refused run with code
					// 201 leaves Errds without it, unlike the preview methods.
					Errds.Tables.Add(ErrTable);
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		//做日统计时的班统计也就是按结算员来统计
		public void STEmpDayBan(string STDate,string StEmpCode,ref decimal outResult, ref string outMessage)
		{
			try
			{
				BSS.SIGN_GETSTAT(STDate,ref outResult);
				if(outResult==1||outResult==2)
				{
					outMessage="日统计正在进行或已经做过日统计,不能进行班统计!";
					outResult=201;
				}
				else
				{
					AlviRia.DataModel.ST_EMPPAYMENT SE1=new AlviRia.DataModel.ST_EMPPAYMENT();
					decimal iResult=0;
					string Msg="";
					// One call for department "000" with employee code "admin", statistics number
					// 0 and 1 as the last argument. The code and message pass straight out.
					SE1.SP_ST_EMPPAYMENT(STDate,"000","admin",StEmpCode,0,1 ,ref Msg,ref iResult );
					outResult=iResult;
					outMessage=Msg;
				}
			}		
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		//预览社保信息
		public DataSet ViewDeptPayment(string VDate,string EmpCode,ArrayList DptList,ref decimal outResult, ref string outMessage)
		{
			// Layout 3 is built before the status check here, so even a refused preview returns a
			// TermTable with these columns but no rows.
			CreatTable(3);
			try
			{
				BSS.SIGN_GETSTAT(VDate,ref outResult);
				if(outResult==1||outResult==2)
				{
					outResult=201;
					outMessage="已经做过日统计,没有你要预览的数据!";
				}
				else
				{
					EMPInfo.EMPCODE=EmpCode;
					EMP.Load(EMPInfo);
					EDptCode = EMPInfo.DPTCODE;		 
					DataSet dss=new DataSet();

					for(int i=0;i<DptList.Count;i++)
					{
						string DptCode=DptList[i].ToString();
						decimal iResult=0;
						string Msg="";
						//生成一个部门的收款信息
						SDD.DEPTPAYMENT_DAYGETALLDS(VDate,DptCode,ref Msg,ref iResult,ref dss);
						// Same pattern as ViewTermPayment: successful departments are filled, and
						// each failure adds an error row and leaves its code in outResult.
						if(iResult==100)
						{				
							FillDs(dss,3);
							}
						else
						{
							DEPTInfo.DPTCODE=DptCode;
							DEPT.Load(DEPTInfo);
							outResult=iResult;
							outMessage=Msg;
							tempRow=ErrTable.NewRow();
							tempRow["ErrName"]=DEPTInfo.DPTNAME;
							tempRow["ErrMessage"]=outMessage;
							ErrTable.Rows.Add(tempRow);
						}
                    }
				}
				Errds.Tables.Add(ErrTable);
				Termds.Tables.Add(TermTable);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return Termds;		
		}
		//预览使用情况也就是空白卡和作废卡
		public DataSet ViewDptCard(string VDate,string EmpCode,ArrayList DptList, ref string outMessage,ref decimal outResult)
		{
			// As in ViewDeptPayment, layout 4 is built before the check. This method takes
			// outMessage before outResult, the reverse of the other methods' parameter order.
			CreatTable(4);
			try
			{
				BSS.SIGN_GETSTAT(VDate,ref outResult);
				if(outResult==1||outResult==2)
				{
					outMessage="已经做过日统计,没有你要预览的数据!";
					outResult=201;
				}
				else
				{
					EMPInfo.EMPCODE=EmpCode;
					EMP.Load(EMPInfo);
					EDptCode = EMPInfo.DPTCODE;

					DataSet dss=new DataSet();
					for(int i=0;i<DptList.Count;i++)
					{
						string DptCode=DptList[i].ToString();
						decimal iResult=0;
						string Msg="";
						//生成一个部门的卡使用信息
						DPTCARD.DEPTCARD_DAYGETALLDS(VDate,DptCode,ref Msg,ref iResult ,ref dss);
						if(iResult==100)
						{				
							FillDs(dss,4);
						}
						else
						{
							DEPTInfo.DPTCODE=DptCode;
							DEPT.Load(DEPTInfo);
							outResult=iResult;
							outMessage=Msg;
							tempRow=ErrTable.NewRow();
							tempRow["ErrName"]=DEPTInfo.DPTNAME;
							tempRow["ErrMessage"]=outMessage;
							ErrTable.Rows.Add(tempRow);
						}
					}
				}

				Errds.Tables.Add(ErrTable);
				Termds.Tables.Add(TermTable);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return Termds;
		}

		//做部门日统计
		public void ST_Dept_Day(string STDate,string EmpCode,ref decimal outResult, ref string outMessage)
		{
			try
			{
				BSS.SIGN_GETSTAT(STDate,ref outResult);
				if(outResult==1||outResult==2)
				{
					outMessage="已经做过日统计!";
					outResult=201;
				}
				else
				{
					// The department daily procedure writes its code and message directly into the
					// caller's out parameters.
					SDD.STATDEPTPAYMENT_DAYDS(STDate,EmpCode,ref outResult, ref outMessage);
				}
			}
			
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}

		}
		//获取所有部门代码
		public void GetDptEmpList()
		{
				try
				{
					DataSet dss = new DataSet();
					DataSet dss1 = new DataSet();
			
					// Reads every department and employee and appends each DPTCODE and EMPCODE as
					// text, in the row order of the returned data sets.
					dss=DEPT.GetAllDS();
					dss1=EMP.EMP_GetAllDS();

					for(int i=0;i<dss.Tables[0].Rows.Count;i++)
					{
				
						DeptList.Add(dss.Tables[0].Rows[i]["DPTCODE"].ToString());
					}
					for(int j=0;j<dss1.Tables[0].Rows.Count;j++)
					{
						EmpList.Add(dss1.Tables[0].Rows[j]["EMPCODE"].ToString());
					}
				}
				catch(Exception ex)
				{
					throw new Exception(ex.Message);
				}
		}

		//获取所有的部门信息和员工信息
		public void GetDptEmpDS(ref DataSet DeptDS,ref DataSet EmpDS)
		{
			try
			{
			
				DataSet dss = new DataSet();
				DataSet dss1 = new DataSet();
			
				dss=DEPT.GetAllDS();
				dss1=EMP.EMP_GetAllDS();

				// Hands back the two data sets as returned, replacing whatever the ref arguments
				// held.
				DeptDS=dss;
				EmpDS=dss1;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		//根据部门代码获取其部全名称
		public string GetAllDptName(string DeptCode,string DeptCode_F)
		{
			try
			{
				// Base case: on reaching DeptCode_F, DptAllName restarts as that department's name
				// alone. Recursion ends only here, so DeptCode_F must be reachable by following
				// DPTCODE_P upward from DeptCode.
				if(DeptCode==DeptCode_F)
				{
					DEPTInfo.DPTCODE=DeptCode;
					DEPT.Load(DEPTInfo);
					DptAllName=DEPTInfo.DPTNAME;
				}
				else
				{	
					DEPTInfo.DPTCODE=DeptCode;
					DEPT.Load(DEPTInfo);
					// The name is copied before recursing because the deeper Load overwrites the
					// shared DEPTInfo.
					string OwnName=DEPTInfo.DPTNAME;

					// Example: C's parent is B and B's parent is A. GetAllDptName("C","A")
					// recurses to B and then A, which sets "A"; B makes "A/B" and C makes "A/B/C".
					GetAllDptName(DEPTInfo.DPTCODE_P,DeptCode_F);
					// Appends this department's own name to the path that the recursive call left
					// in the DptAllName field.
					DptAllName=DptAllName+"/"+OwnName;
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return DptAllName;
		}

		private void FillDs(DataSet ds,int TableID)
		{
			string DptAllName;
			string DptCode;
			// Copies each source row into a new TermTable row using fixed positions chosen by
			// TableID. Every cell passes through ToString and int.Parse or decimal.Parse, so a
			// DBNull cell (empty text) or non-numeric text throws FormatException. A TableID
			// outside 1 to 4 adds an empty row.
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				DataRow drTerm;

				drTerm=TermTable.NewRow();

                //根据相应代码生成相应的列信息
				if(TableID==1)
				{
					// Layout 1: position 0 is a terminal ID looked up for its name, 2 is the
					// statistics number, 3 is the department code turned into a path, and 4 to 14
					// hold the figures in order. Position 1 is not read.
					TERMInfo.TERMID=int.Parse(ds.Tables[0].Rows[i][0].ToString());
					TERM.Load(TERMInfo);
					DptCode=ds.Tables[0].Rows[i][3].ToString();
					DptAllName=tr.GetDptStr(EDptCode,DptCode);

					drTerm["TERMNAME"]=TERMInfo.TERMNAME;
					drTerm["STATSN"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					drTerm["DPTNAME"]=DptAllName;
					drTerm["PAYNO"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());
					drTerm["PAYMN"]=decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
					drTerm["SAVNO"]=int.Parse(ds.Tables[0].Rows[i][6].ToString());
					drTerm["SAVMN"]=decimal.Parse(ds.Tables[0].Rows[i][7].ToString());
					drTerm["LOADNO"]=int.Parse(ds.Tables[0].Rows[i][8].ToString());
					drTerm["LOADMN"]=decimal.Parse(ds.Tables[0].Rows[i][9].ToString());
					drTerm["SUBSIDYNO"]=int.Parse(ds.Tables[0].Rows[i][10].ToString());
					drTerm["SUBSIDYMN"]=decimal.Parse(ds.Tables[0].Rows[i][11].ToString());
					drTerm["MNGMN"]=decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
					drTerm["BANKNO"]=int.Parse(ds.Tables[0].Rows[i][13].ToString());
					drTerm["BANKMN"]=decimal.Parse(ds.Tables[0].Rows[i][14].ToString());
				}
				//根据相应代码生成相应的列信息
				if(TableID==2)
				{
					// Layout 2: position 0 is the cashier code and 4 the department code, and the
					// department's plain name is used rather than a path. Figures come from 5 to
					// 27 in order, except NEWMN, RENEWMN, BANKNO and BANKMN, which come from 29 to
					// 32. Positions 1 to 3 and 28 are not read.
					EMPInfo.EMPCODE=ds.Tables[0].Rows[i][0].ToString();
					EMP.Load(EMPInfo);
					DEPTInfo.DPTCODE=ds.Tables[0].Rows[i][4].ToString();
					DEPT.Load(DEPTInfo);
					drTerm["EMPNAME"]=EMPInfo.EMPNAME;
					drTerm["DPTNAME"]=DEPTInfo.DPTNAME;
					drTerm["SAVNO"]=int.Parse(ds.Tables[0].Rows[i][5].ToString());
					drTerm["SAVMN"]=decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
					drTerm["LODNO"]=int.Parse(ds.Tables[0].Rows[i][7].ToString());
					drTerm["LODMN"]=decimal.Parse(ds.Tables[0].Rows[i][8].ToString());
					drTerm["NEWNO"]=int.Parse(ds.Tables[0].Rows[i][9].ToString());
					drTerm["NEWFARE"]=decimal.Parse(ds.Tables[0].Rows[i][10].ToString());
					drTerm["NEWMN"]=decimal.Parse(ds.Tables[0].Rows[i][29].ToString());
					drTerm["WRITEOFFNO"]=int.Parse(ds.Tables[0].Rows[i][11].ToString());
					drTerm["WRITEOFFMN"]=decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
					drTerm["WRITEOFFFARE"]=decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
					drTerm["LOSSNO"]=int.Parse(ds.Tables[0].Rows[i][14].ToString());
					drTerm["LOSSMN"]=decimal.Parse(ds.Tables[0].Rows[i][15].ToString());
					drTerm["LOSSFARE"]=decimal.Parse(ds.Tables[0].Rows[i][16].ToString());
					drTerm["UNLOSSNO"]=int.Parse(ds.Tables[0].Rows[i][17].ToString());
					drTerm["UNLOSSMN"]=decimal.Parse(ds.Tables[0].Rows[i][18].ToString());
					drTerm["UNLOSSFARE"]=decimal.Parse(ds.Tables[0].Rows[i][19].ToString());
					drTerm["RENEWNO"]=int.Parse(ds.Tables[0].Rows[i][20].ToString());
					drTerm["RENEWFARE"]=decimal.Parse(ds.Tables[0].Rows[i][21].ToString());
					drTerm["RENEWMN"]=decimal.Parse(ds.Tables[0].Rows[i][30].ToString());
					drTerm["CORRECTNO"]=int.Parse(ds.Tables[0].Rows[i][22].ToString());
					drTerm["CORRECTFARE"]=decimal.Parse(ds.Tables[0].Rows[i][23].ToString());
					drTerm["RENTNO"]=int.Parse(ds.Tables[0].Rows[i][24].ToString());
					drTerm["RENTFARE"]=decimal.Parse(ds.Tables[0].Rows[i][25].ToString());
					drTerm["BACKNO"]=int.Parse(ds.Tables[0].Rows[i][26].ToString());
					drTerm["BACKFARE"]=decimal.Parse(ds.Tables[0].Rows[i][27].ToString());
					drTerm["BANKNO"]=decimal.Parse(ds.Tables[0].Rows[i][31].ToString());
					drTerm["BANKMN"]=decimal.Parse(ds.Tables[0].Rows[i][32].ToString());
				}

				//根据相应代码生成相应的列信息
				if(TableID==3)
				{
					// Layout 3: position 0 is the department code and 2 to 12 hold the figures in
					// order. Position 1 is not read.
					DptCode=ds.Tables[0].Rows[i][0].ToString();
					DptAllName=tr.GetDptStr(EDptCode,DptCode);

					drTerm["DPTNAME"]=DptAllName;
					drTerm["PAYNO"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					drTerm["PAYMN"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					drTerm["SAVNO"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());
					drTerm["SAVMN"]=decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
					drTerm["LOADNO"]=int.Parse(ds.Tables[0].Rows[i][6].ToString());
					drTerm["LOADMN"]=decimal.Parse(ds.Tables[0].Rows[i][7].ToString());
					drTerm["SUBSIDYNO"]=int.Parse(ds.Tables[0].Rows[i][8].ToString());
					drTerm["SUBSIDYMN"]=decimal.Parse(ds.Tables[0].Rows[i][9].ToString());
					drTerm["MNGMN"]=decimal.Parse(ds.Tables[0].Rows[i][10].ToString());
					drTerm["BANKNO"]=int.Parse(ds.Tables[0].Rows[i][11].ToString());
					drTerm["BANKMN"]=decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
				}

				//根据相应代码生成相应的列信息
				if(TableID==4)
				{
					// Layout 4: the department code is at 0 and the cashier code at 30. Figures
					// run from 2 to 24 in order, with NEWMN, RENEWMN, BANKNO and BANKMN taken from
					// 26 to 29. Positions 1 and 25 are not read.
					EMPInfo.EMPCODE=ds.Tables[0].Rows[i][30].ToString();
					EMP.Load(EMPInfo);
					DptCode=ds.Tables[0].Rows[i][0].ToString();
					DptAllName=tr.GetDptStr(EDptCode,DptCode);

					drTerm["DPTNAME"]=DptAllName;
					drTerm["EMPNAME"]=EMPInfo.EMPNAME;
					drTerm["SAVNO"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());
					drTerm["SAVMN"]=decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
					drTerm["LODNO"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());
					drTerm["LODMN"]=decimal.Parse(ds.Tables[0].Rows[i][5].ToString());
					drTerm["NEWNO"]=int.Parse(ds.Tables[0].Rows[i][6].ToString());
					drTerm["NEWFARE"]=decimal.Parse(ds.Tables[0].Rows[i][7].ToString());
					drTerm["NEWMN"]=decimal.Parse(ds.Tables[0].Rows[i][26].ToString());
					drTerm["WRITEOFFNO"]=int.Parse(ds.Tables[0].Rows[i][8].ToString());
					drTerm["WRITEOFFMN"]=decimal.Parse(ds.Tables[0].Rows[i][9].ToString());
					drTerm["WRITEOFFFARE"]=decimal.Parse(ds.Tables[0].Rows[i][10].ToString());
					drTerm["LOSSNO"]=int.Parse(ds.Tables[0].Rows[i][11].ToString());
					drTerm["LOSSMN"]=decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
					drTerm["LOSSFARE"]=decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
					drTerm["UNLOSSNO"]=int.Parse(ds.Tables[0].Rows[i][14].ToString());
					drTerm["UNLOSSMN"]=decimal.Parse(ds.Tables[0].Rows[i][15].ToString());
					drTerm["UNLOSSFARE"]=decimal.Parse(ds.Tables[0].Rows[i][16].ToString());
					drTerm["RENEWNO"]=int.Parse(ds.Tables[0].Rows[i][17].ToString());
					drTerm["RENEWFARE"]=decimal.Parse(ds.Tables[0].Rows[i][18].ToString());
					drTerm["RENEWMN"]=decimal.Parse(ds.Tables[0].Rows[i][27].ToString());
					drTerm["CORRECTNO"]=int.Parse(ds.Tables[0].Rows[i][19].ToString());
					drTerm["CORRECTFARE"]=decimal.Parse(ds.Tables[0].Rows[i][20].ToString());
					drTerm["RENTNO"]=int.Parse(ds.Tables[0].Rows[i][21].ToString());
					drTerm["RENTFARE"]=decimal.Parse(ds.Tables[0].Rows[i][22].ToString());
					drTerm["BACKNO"]=int.Parse(ds.Tables[0].Rows[i][23].ToString());
					drTerm["BACKFARE"]=decimal.Parse(ds.Tables[0].Rows[i][24].ToString());
					drTerm["BANKNO"]=decimal.Parse(ds.Tables[0].Rows[i][28].ToString());
					drTerm["BANKMN"]=decimal.Parse(ds.Tables[0].Rows[i][29].ToString());
				}
				TermTable.Rows.Add(drTerm);
			}
		}

		//创建表结构
		private void CreatTable(int TableID)
		{
			// Clears the rows of any tables already in Errds, then adds columns. Adding a column
			// name that is already present throws DuplicateNameException, so this can run only
			// once per instance.
			Errds.Clear();
			ErrTable.Columns.Add("ErrName",Type.GetType("System.String"));
			ErrTable.Columns.Add("ErrMessage", Type.GetType("System.String"));

			// Layouts 1 and 3 share most names, and layout 1 also has TERMNAME and STATSN. Layouts
			// 2 and 4 have the same columns and differ only in the source positions FillDs reads.
			if(TableID==1)
			{
				TermTable.Columns.Add("TERMNAME", Type.GetType("System.String"));
				TermTable.Columns.Add("STATSN", Type.GetType("System.Int32"));
				TermTable.Columns.Add("DPTNAME", Type.GetType("System.String"));
				TermTable.Columns.Add("PAYNO", Type.GetType("System.Int32"));
				TermTable.Columns.Add("PAYMN", Type.GetType("System.Decimal"));
				TermTable.Columns.Add("SAVNO", Type.GetType("System.Int32"));
				TermTable.Columns.Add("SAVMN", Type.GetType("System.Decimal"));
				TermTable.Columns.Add("LOADNO", Type.GetType("System.Int32"));
				TermTable.Columns.Add("LOADMN", Type.GetType("System.Decimal"));
				TermTable.Columns.Add("SUBSIDYNO", Type.GetType("System.Int32"));
				TermTable.Columns.Add("SUBSIDYMN",Type.GetType("System.Decimal"));
				TermTable.Columns.Add("MNGMN", Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BANKNO",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BANKMN",  Type.GetType("System.Decimal"));
			}
			if(TableID==2)
			{
				TermTable.Columns.Add("EMPNAME",  Type.GetType("System.String"));
				TermTable.Columns.Add("DPTNAME",  Type.GetType("System.String"));
				TermTable.Columns.Add("SAVNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("SAVMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("LODNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("LODMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("NEWNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("NEWFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("NEWMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("WRITEOFFNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("WRITEOFFMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("WRITEOFFFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("LOSSNO", Type.GetType("System.Int32"));
				TermTable.Columns.Add("LOSSMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("LOSSFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("UNLOSSNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("UNLOSSMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("UNLOSSFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("RENEWNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("RENEWFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("RENEWMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("CORRECTNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("CORRECTFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("RENTNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("RENTFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BACKNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("BACKFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BANKNO",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BANKMN",  Type.GetType("System.Decimal"));
			}
			if(TableID==3)
			{
				TermTable.Columns.Add("DPTNAME",  Type.GetType("System.String"));
				TermTable.Columns.Add("PAYNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("PAYMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("SAVNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("SAVMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("LOADNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("LOADMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("SUBSIDYNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("SUBSIDYMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("MNGMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BANKNO",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BANKMN",  Type.GetType("System.Decimal"));
			}
			if(TableID==4)
			{
				TermTable.Columns.Add("EMPNAME",  Type.GetType("System.String"));
				TermTable.Columns.Add("DPTNAME",  Type.GetType("System.String"));
				TermTable.Columns.Add("SAVNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("SAVMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("LODNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("LODMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("NEWNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("NEWFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("NEWMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("WRITEOFFNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("WRITEOFFMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("WRITEOFFFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("LOSSNO", Type.GetType("System.Int32"));
				TermTable.Columns.Add("LOSSMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("LOSSFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("UNLOSSNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("UNLOSSMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("UNLOSSFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("RENEWNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("RENEWFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("RENEWMN",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("CORRECTNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("CORRECTFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("RENTNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("RENTFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BACKNO",  Type.GetType("System.Int32"));
				TermTable.Columns.Add("BACKFARE",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BANKNO",  Type.GetType("System.Decimal"));
				TermTable.Columns.Add("BANKMN",  Type.GetType("System.Decimal"));
			}
			// Layout 5 adds its one column to DptCodeTable instead of TermTable, while ErrTable
			// still gets its two columns.
			if(TableID==5)
			{

				DptCodeTable.Columns.Add("DPTCODE",  Type.GetType("System.String"));
			}
		}

		//查询统计日志
		public  void Log_Query(string EmpCode,ArrayList DeptList,string SDate,string EDate,int StatSN,int StatType)
		{
			try
			{
				// Sets EDptCode so LogTableDS can build paths. This method makes no date-status
				// check.
				EMPInfo.EMPCODE=EmpCode;
				EMP.Load(EMPInfo);
				EDptCode = EMPInfo.DPTCODE; 

				CreateLogTable();
				string DeptCode;
				decimal Result=0;
				
				for(int i=0;i<DeptList.Count;i++)
				{	
					DataSet dss1=new DataSet();
					DeptCode=DeptList[i].ToString();

					//调用存储过程查询统计日志
					SDL.PROC_QUERYSTLOGDS(DeptCode,SDate,EDate,StatSN,StatType, ref Result,ref dss1);

					//将查询的结果填充到dataSet中
					LogTableDS(dss1,StatType);
				}
				Termds.Tables.Add(TermTable);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

        //创建统计日志的表
		private void CreateLogTable()
		{
			// These eight columns are the names LogTableDS writes. Both dates are kept as text
			// exactly as the source gives them.
			TermTable.Columns.Add("DEPTNAME",  Type.GetType("System.String"));
			TermTable.Columns.Add("STATDATE",  Type.GetType("System.String"));
			TermTable.Columns.Add("STATSN",  Type.GetType("System.Int32"));
			TermTable.Columns.Add("TERMNUM",  Type.GetType("System.Int32"));
			TermTable.Columns.Add("EMPNUM",  Type.GetType("System.Int32"));
			TermTable.Columns.Add("STAT_EMPNAME",  Type.GetType("System.String"));
			TermTable.Columns.Add("STAT_DATE",  Type.GetType("System.String"));
			TermTable.Columns.Add("EMPNAME",  Type.GetType("System.String"));
		}
		
        //把dataset中的数据加到DataTable中
		private void LogTableDS(DataSet ds,int StatType)
		{
			string DptAllName;
			// Source positions: 0 is the department code, 1 a date, 2 the statistics number, 4 and
			// 5 counts, 6 the code of the employee who ran it, 8 a second date and 9 another
			// employee code. Positions 3 and 7 are not read.
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				tempRow=TermTable.NewRow();
				// This assigns the DptCode field, since no local of that name is declared here.
				DptCode=ds.Tables[0].Rows[i][0].ToString();
				//调用取树型结构的方法，返回全部名称
				DptAllName=tr.GetDptStr(EDptCode,DptCode);
				
				tempRow["DEPTNAME"]=DptAllName;
				tempRow["STATDATE"]=ds.Tables[0].Rows[i][1].ToString();
				tempRow["STATSN"]=int.Parse(ds.Tables[0].Rows[i][2].ToString());

				tempRow["TERMNUM"]=int.Parse(ds.Tables[0].Rows[i][4].ToString());
				tempRow["EMPNUM"]=int.Parse(ds.Tables[0].Rows[i][5].ToString());
				EMPInfo.EMPCODE=ds.Tables[0].Rows[i][6].ToString();

				EMP.Load(EMPInfo);
				// The first name is stored before EMPInfo is reloaded with the second code,
				// because the next Load overwrites EMPNAME.
				tempRow["STAT_EMPNAME"]=EMPInfo.EMPNAME;
				tempRow["STAT_DATE"]=ds.Tables[0].Rows[i][8].ToString();

				EMPInfo.EMPCODE=ds.Tables[0].Rows[i][9].ToString();
				EMP.Load(EMPInfo);
				tempRow["EMPNAME"]=EMPInfo.EMPNAME;

				TermTable.Rows.Add(tempRow);
			}
		}

		//获取系统名称
		public string SysName()
		{
			string name;

			DataSet ds =new DataSet();

			try
			{
		ds=SYSPARA.GetAllDS();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}

			// Reads row 0, column 1 of the system parameter data. This line is outside the try, so
			// an empty table's IndexOutOfRangeException reaches the caller with its own type.
			name=ds.Tables[0].Rows[0][1].ToString();

			return name;

		}
	}
}
