/*
 * Builds a transfer-notice report: for each department it totals record and correction counts and
 * amounts over a date range, including every department below it in a tree, and writes one row
 * holding the net amount, that amount in uppercase Chinese numerals, and sender and receiver bank
 * details. GetALLDpt chooses the departments an employee may report on. BillPayout walks that
 * list, using DeptData and FillPayoutDS to gather subtree rows into TempTable and ToUpper to spell
 * the amount. The instance shares state across these calls: DEPTInfo is reused for every name
 * lookup, TempTable is a scratch buffer, and DptTree is the tree both stages search.
 */
using System;
using System.Data;
using AlviRia.DataModel;
using Microsoft.Web.UI.WebControls;
using System.Collections;
//   filename：AlviRia.BLL.TranssferRpt
//   remark：  划款通知单
//   创建时间：2006.12.11

namespace AlviRia.BLL
{
	/// <summary>
	/// 划款通知单
	/// </summary>
	/// 
	//   objective：  生成划款通知单
			
	public class TranssferRpt
	{
		private decimal ZRECORDNO = 0; 
		private decimal ZRECORDMN = 0;
		private decimal ZCORRECTNO = 0;
		private decimal ZCORRECTMN = 0;
		private decimal ZTRANSFERMN = 0;
		/// <summary>
		/// Sums for the current department and its subtree, reset before each department in
		/// BillPayout.
		/// </summary>
		private decimal sRECORDNO = 0; 
		private decimal sRECORDMN = 0;
		private decimal sCORRECTNO = 0;
		private decimal sCORRECTMN = 0;
		private decimal sTRANSFERMN = 0;
		private string sMTRANSFERMN = "";
		/// <summary>
		/// Code of the department the current one settles with, read from column 3 of its bank row;
		/// stays empty when no row matches.
		/// </summary>
		private string sDptCode_js_p = "";//结算部的代码
		private DataTable IncomeTable = new DataTable("IncomeTable");
		private DataTable PayoutTable = new DataTable("PayoutTable");
		/// <summary>
		/// Scratch buffer that DeptData fills and BillPayout sums and then clears.
		/// </summary>
		private DataTable TempTable = new DataTable("TempTable");
		private ST_DEPTPAYMENT_DAY SDD = new ST_DEPTPAYMENT_DAY();
		private BASE_EMPInfo EMPInfo = new BASE_EMPInfo();
		private BASE_EMP EMP = new BASE_EMP();
		private BASE_DEPTInfo DEPTInfo = new BASE_DEPTInfo();
		private BASE_DEPT DEPT = new BASE_DEPT();
		/// <summary>
		/// Filled by GetALLDpt; its else path and FillList add to this field rather than a fresh
		/// list.
		/// </summary>
		private ArrayList DeptList =new ArrayList();
		private GetTreeView tr = new GetTreeView();
		private TreeView DptTree = new TreeView();
		private ST_DEPTCARD_DAY SDDAY = new ST_DEPTCARD_DAY();
		/// <summary>
		/// Receives PayoutTable when BillPayout finishes.
		/// </summary>
		public DataSet BillDS = new DataSet();
		/// <summary>
		/// 构造
		/// </summary>
		public TranssferRpt()
		{
			CreateTable();
			// DeptData and GetDptByDptCode both search this tree, and GetALLDpt can refill it for
			// an employee.
			tr.TreeFill(DptTree);
		}
		
		/// <summary>
		/// 划款状态
		/// </summary>
		/// <param name="Deptlist"></param>
		/// <param name="SDate"></param>
		/// <param name="EDate"></param>
		public void BillPayout(ArrayList Deptlist,string SDate,string EDate)
		{
			try
			{
				for(int index=0;index<Deptlist.Count;index++)
				{
					string DeptCode="";
					DeptCode = Deptlist[index].ToString();
					DataSet ds = new DataSet(); 
					ZRECORDNO = 0; 
					ZRECORDMN = 0;
					ZCORRECTNO = 0;
					ZCORRECTMN = 0;
					ZTRANSFERMN = 0;
					sRECORDNO = 0; 
					sRECORDMN = 0;
					sCORRECTNO = 0;
					sCORRECTMN = 0;
					sTRANSFERMN = 0;
					sDptCode_js_p = "";
					DataRow MyRow = PayoutTable.NewRow();
					// Appends rows for DeptCode and all its descendants to TempTable, which must
					// be empty at this point; it is cleared again after summing.
					DeptData(DeptCode,SDate,EDate);
					for(int j = 0;j <TempTable.Rows.Count;j++)
					{
					 
						// Columns are strings, so an empty value (DBNull) makes decimal.Parse
						// throw, and the catch below rewraps it.
						sRECORDNO += decimal.Parse(TempTable.Rows[j]["RECORDNO"].ToString());
						sRECORDMN += decimal.Parse(TempTable.Rows[j]["RECORDMN"].ToString());
						sCORRECTNO += decimal.Parse(TempTable.Rows[j]["CORRECTNO"].ToString());
						sCORRECTMN += decimal.Parse(TempTable.Rows[j]["CORRECTMN"].ToString());
					 
					}
					TempTable.Rows.Clear();
					// Example: RECORDMN 500.00 and CORRECTMN 120.50 give 379.50, which is
					// positive, so the department is the sender.
					sTRANSFERMN = sRECORDMN - sCORRECTMN;
				

				  
					ZRECORDNO += sRECORDNO; 
					ZRECORDMN += sRECORDMN;
					ZCORRECTNO += sCORRECTNO;
					ZCORRECTMN += sCORRECTMN;
					ZTRANSFERMN += sTRANSFERMN;
					MyRow["DPTCODE"]=DeptCode;
				 
					//部门名称赋值
					DEPTInfo.DPTCODE=DeptCode;
					// DEPT.Load looks the name up by DEPTInfo.DPTCODE; DEPTInfo is shared, so
					// DPTNAME is read right after each load.
					DEPT.Load(DEPTInfo);
					MyRow["NAME"] = DEPTInfo.DPTNAME;

                       

					MyRow["RECORDNO"] = sRECORDNO;
					MyRow["RECORDMN"] = string.Format("{0:F2}",sRECORDMN);
					MyRow["CORRECTNO"] = sCORRECTNO;
					MyRow["CORRECTMN"] = string.Format("{0:F2}",sCORRECTMN);
					//如果结算金额大于零，划款款的方向为：下级部门划给上级部门
					if(sTRANSFERMN > 0)
					{
						sMTRANSFERMN = ToUpper(sTRANSFERMN); 
						MyRow["TRANSFERMN"] = string.Format("{0:F2}",sTRANSFERMN);
						// The F2 format has no effect on a string argument, so the uppercase text
						// is stored unchanged.
						MyRow["MTRANSFERMN"] = string.Format("{0:F2}",sMTRANSFERMN);
						//实例化上级部门
						string DptCode_js = "";
						DataSet ds_js = new DataSet();
						// ds_js rows hold the department code in column 0, the bank in 1, the
						// account in 2 and the settling department's code in 3; DptCode_js is not
						// read afterwards.
						SDDAY.RPT_DEPTCOUNTDS(DeptCode,ref DptCode_js,ref ds_js);
                         
						//发款部门的银行账号和部门
						if(ds_js.Tables[0].Rows.Count>0)
						{
							// The first pass finds the department's own row, which supplies the
							// sender details and the settling code; if several rows match, the
							// last one wins.
							for(int m = 0;m<ds_js.Tables[0].Rows.Count;m++)
							{
								string zdpt = ds_js.Tables[0].Rows[m][0].ToString();//自己部门 
								if(DeptCode == zdpt)
								{
									//银行信息表里的部门名称
									DEPTInfo.DPTCODE=ds_js.Tables[0].Rows[m][0].ToString();
									DEPT.Load(DEPTInfo);
									MyRow["SENDER"] = DEPTInfo.DPTNAME;
									MyRow["SENDERACCOUNT"]=ds_js.Tables[0].Rows[m][2].ToString();
									MyRow["SENDERBANK"]=ds_js.Tables[0].Rows[m][1].ToString();

									sDptCode_js_p = ds_js.Tables[0].Rows[m][3].ToString();
								}
							}
						
							// This pass depends on sDptCode_js_p from the first pass; if no own
							// row was found it stays empty and only rows with an empty code column
							// match.
							for(int m = 0;m<ds_js.Tables[0].Rows.Count;m++)
							{
								string sup_dpt = ds_js.Tables[0].Rows[m][0].ToString();//search from上级部门 
								if(sDptCode_js_p == sup_dpt)
								{
									//银行信息表里的部门名称
									DEPTInfo.DPTCODE=ds_js.Tables[0].Rows[m][0].ToString();
									DEPT.Load(DEPTInfo);
									MyRow["RECEIVER"] = DEPTInfo.DPTNAME; 
									MyRow["RECEIVERACCOUNT"]=ds_js.Tables[0].Rows[m][2].ToString();
									MyRow["RECEIVERBANK"]=ds_js.Tables[0].Rows[m][1].ToString();
								}
							}
						
						}

						else//若结算部是最上级部门，就不会有上级部门，对于这种情况 
						{
							//银行信息表里的部门名称
							    DEPTInfo.DPTCODE=DeptCode;
							    // Loaded only for the name; with no bank rows, every account and
							    // bank field is left blank.
							    DEPT.Load(DEPTInfo);
							    MyRow["RECEIVER"] = "";
							    MyRow["RECEIVERACCOUNT"]="";
							    MyRow["RECEIVERBANK"]="";
							    MyRow["SENDER"] = DEPTInfo.DPTNAME;
							    MyRow["SENDERACCOUNT"]="";
							    MyRow["SENDERBANK"]="";
						 }
					}
					//如果结算金额小于零，划款款的方向为：上级部门划给下级部门
					else if(sTRANSFERMN < 0)
					{
						// Negated so the amount and its text are positive; the roles swap, making
						// the department the receiver and its settling department the sender.
						sTRANSFERMN = 0 - sTRANSFERMN;
						sMTRANSFERMN = ToUpper(sTRANSFERMN); 
						
						MyRow["TRANSFERMN"] = string.Format("{0:F2}",sTRANSFERMN);
						MyRow["MTRANSFERMN"] =string.Format("{0:F2}",sMTRANSFERMN);
						//实例化上级部门
						string DptCode_js = "";
						DataSet ds_js = new DataSet();
						SDDAY.RPT_DEPTCOUNTDS(DeptCode,ref DptCode_js,ref ds_js);

						if(ds_js.Tables[0].Rows.Count>0)//因为发款与划款一样，做不同的处理					
						{
							for(int m = 0;m<ds_js.Tables[0].Rows.Count;m++)
							{
								string zdpt = ds_js.Tables[0].Rows[m][0].ToString();//自己部门 
								if(DeptCode == zdpt)
								{
									//银行信息表里的部门名称
									DEPTInfo.DPTCODE=ds_js.Tables[0].Rows[m][0].ToString();
									DEPT.Load(DEPTInfo);
									MyRow["RECEIVER"] = DEPTInfo.DPTNAME;
									MyRow["RECEIVERACCOUNT"]=ds_js.Tables[0].Rows[m][2].ToString();
									MyRow["RECEIVERBANK"]=ds_js.Tables[0].Rows[m][1].ToString();

									sDptCode_js_p = ds_js.Tables[0].Rows[m][3].ToString();
								}
							}

							for(int m = 0;m<ds_js.Tables[0].Rows.Count;m++)
							{
								string sup_dpt = ds_js.Tables[0].Rows[m][0].ToString();//search from上级部门 
								if(sDptCode_js_p == sup_dpt)
								{
									//银行信息表里的部门名称
									DEPTInfo.DPTCODE=ds_js.Tables[0].Rows[m][0].ToString();
									DEPT.Load(DEPTInfo);
									MyRow["SENDER"] = DEPTInfo.DPTNAME; 
									MyRow["SENDERACCOUNT"]=ds_js.Tables[0].Rows[m][2].ToString();
									MyRow["SENDERBANK"]=ds_js.Tables[0].Rows[m][1].ToString();
								}
							}

						}
						else//若结算部是最上级部门，就不会有上级部门，对于这种情况 
						{
							//银行信息表里的部门名称
							DEPTInfo.DPTCODE=DeptCode;
							DEPT.Load(DEPTInfo);
							MyRow["RECEIVER"] =DEPTInfo.DPTNAME;
							MyRow["RECEIVERACCOUNT"]="";
							MyRow["RECEIVERBANK"]="";
							MyRow["SENDER"] = "";
							MyRow["SENDERACCOUNT"]="";
							MyRow["SENDERBANK"]="";
						}
					}
					// When the net amount is exactly zero neither branch runs, so the transfer and
					// party columns stay null in this row.
					PayoutTable.Rows.Add(MyRow);

				}
				// DataSet.Tables.Add throws if the table already belongs to this set, so this
				// succeeds only once per instance.
				BillDS.Tables.Add(PayoutTable);
			}
			catch(Exception ex)
			{
				// Only the message is kept; the original exception type and stack trace are
				// replaced.
				throw new Exception(ex.Message);
			}	
		}

		
		
		/// <summary>
		/// 根据部门代码计算各部门的各项数据
		/// </summary>
		/// <param name="DeptCode"></param>
		/// <param name="SDate"></param>
		/// <param name="EDate"></param>
		public void DeptData(string DeptCode,string SDate,string EDate)
		{
			try
			{
				decimal MyResult = 0;
				DataSet MyDs = new DataSet();
				TreeNode dptTreeNode=new TreeNode();//定义一个部门树，用于寻找末级部门
				//树中查找该部门
				dptTreeNode=tr.FindInTreeView(DeptCode,DptTree);

				//如果找到的节点是末级节点
				if(dptTreeNode.Nodes.Count==0)
				{
					// MyResult is not read; rows from the first result table are appended to
					// TempTable.
					SDD.BILL_INCOME_PAYOUTDS(DeptCode,SDate,EDate,1,out MyResult,out MyDs);
					FillPayoutDS(MyDs);
				}
				else//找到的节点不是末级节点、找其下属部门的相关信息
				{
					SDD.BILL_INCOME_PAYOUTDS(DeptCode,SDate,EDate,1,out MyResult,out MyDs);//用于查找本部门的信息	
					FillPayoutDS(MyDs);
					// Depth-first recursion, e.g. A with children B and C, where C has child D,
					// appends rows for A, B, C and D in that order.
					foreach(TreeNode item in dptTreeNode.Nodes)//Nodeitem为编辑树的下一级节点
					{
						DeptData(item.ID.ToString(),SDate,EDate);
					}
				}
				
			}
			catch(Exception ex)
			{
				// Each recursion level wraps the exception again, keeping the message.
				throw new Exception(ex.Message);
			}
		}
		
		/// <summary>
		/// 创建临时表的结构
		/// </summary>
		private void CreateTable()
		{
			// Every column is string-typed, which is why BillPayout parses the sums back with
			// decimal.Parse.
			IncomeTable.Columns.Add("EMPCODE", System.Type.GetType("System.String"));
			IncomeTable.Columns.Add("NAME", System.Type.GetType("System.String"));
			IncomeTable.Columns.Add("RECORDNO", System.Type.GetType("System.String"));
			IncomeTable.Columns.Add("RECORDMN", System.Type.GetType("System.String"));

			TempTable.Columns.Add("DPTCODE", System.Type.GetType("System.String"));
			TempTable.Columns.Add("NAME", System.Type.GetType("System.String"));
			TempTable.Columns.Add("RECORDNO", System.Type.GetType("System.String"));
			TempTable.Columns.Add("RECORDMN", System.Type.GetType("System.String"));
			TempTable.Columns.Add("CORRECTNO", System.Type.GetType("System.String"));
			TempTable.Columns.Add("CORRECTMN", System.Type.GetType("System.String"));
			TempTable.Columns.Add("TRANSFERMN", System.Type.GetType("System.String"));

			PayoutTable.Columns.Add("DPTCODE", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("NAME", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("RECORDNO", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("RECORDMN", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("CORRECTNO", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("CORRECTMN", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("TRANSFERMN", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("MTRANSFERMN", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("SENDER", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("SENDERACCOUNT", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("SENDERBANK", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("RECEIVER", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("RECEIVERACCOUNT", System.Type.GetType("System.String"));
			PayoutTable.Columns.Add("RECEIVERBANK", System.Type.GetType("System.String"));
		}
		/// <summary>
		/// 填充临时表（各项有权限的部门的部门号、回收数量、回收金额、冲正数量劝冲正若）
		/// </summary>
		/// <param name="ds"></param>
		private void FillPayoutDS(DataSet ds)
		{
			// Copies columns 0 to 4 of the first table by position; NAME and TRANSFERMN are left
			// null.
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				DataRow MyRow = TempTable.NewRow();
				MyRow["DPTCODE"] = ds.Tables[0].Rows[i][0].ToString();
				MyRow["RECORDNO"] = ds.Tables[0].Rows[i][1].ToString();
				MyRow["RECORDMN"] = ds.Tables[0].Rows[i][2].ToString();
				MyRow["CORRECTNO"] = ds.Tables[0].Rows[i][3].ToString();
				MyRow["CORRECTMN"] = ds.Tables[0].Rows[i][4].ToString();
				TempTable.Rows.Add(MyRow);
			}
		}

		
		/// <summary>
		/// 得到所有部门的代码集合
		/// </summary>
		/// <param name="EmpCode"></param>
		/// <returns></returns>
		public ArrayList GetALLDpt(string EmpCode)
		{
			//得到操作员的部门
			EMPInfo.EMPCODE=EmpCode;
			// Loading the employee supplies EMPInfo.DPTCODE, whose department name decides the
			// branch below.
			EMP.Load(EMPInfo);

			DEPTInfo.DPTCODE=EMPInfo.DPTCODE;
			DEPT.Load(DEPTInfo);
				
			//如果是结算中心的操作员则将除制卡中心外的所有部门加入到列表中，否则找其子部门
			string DptName="结算中心";

			if(DEPTInfo.DPTNAME== DptName)
			{
				// Replaces DeptList outright, while the else branch adds to the existing list, so
				// repeated calls there accumulate codes.
				DeptList=FillAllDeptList();
			}
			else
			{
				// The tree is filled for this employee before the walk, and BillPayout later
				// searches the same tree.
				tr.FillRptTree(EmpCode,DptTree);
				// The employee's own department is added directly, skipping FillList's bill-list
				// and name checks.
				DeptList.Add(EMPInfo.DPTCODE);
				GetDptByDptCode(EMPInfo.DPTCODE);
			}
			return DeptList;
		}
		
		/// <summary>
		/// 将该操作员有权限的部门加入到列表中
		/// </summary>
		/// <param name="DptCode"></param>
		private void GetDptByDptCode(string DptCode)
		{
			TreeNode dptTreeNode=new TreeNode();//定义一个部门树，用于寻找末级部门
			dptTreeNode=tr.FindInTreeView(DptCode,DptTree);

			//如果找到的节点是末级节点,将节点加入列表中
			if(dptTreeNode.Nodes.Count==0)
			{
				// The found node being the requested department means its caller already added it,
				// so nothing is added here.
				if(dptTreeNode.ID.ToString()==DptCode)
				{
					
				}
				else
				{
					FillList(dptTreeNode.ID.ToString());
				}
			}
			else//找到的节点不是末级节点
			{
				if(dptTreeNode.ID.ToString()==DptCode)
				{
					
				}
				else
				{
					FillList(dptTreeNode.ID.ToString());
				}
				// Each child is added and then recursed into; inside that call the child's node
				// matches DptCode and is skipped, so each descendant is added once.
				foreach(TreeNode item in dptTreeNode.Nodes)//Nodeitem为编辑树的下一级节点
				{
					FillList(item.ID.ToString());
					GetDptByDptCode(item.ID.ToString());
				}
			}
			
		}
		
		/// <summary>
		/// 根据树找到的部门代码、如果在结算单的部门列表中存在则将意见其加入最终的列表中
		/// </summary>
		/// <param name="ID"></param>
		private void FillList(string ID)
		{
			try
			{
				string DptCode="";
				DataSet ds= new DataSet();
				// Fetches the whole bill-department list on every call, which is one query per
				// tree node visited.
				SDD.RPT_DPTBILLDS(ref DptCode,ref ds);

				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					//如果存在，则将部门代码放在总的列表中
					if(ID==ds.Tables[0].Rows[i][0].ToString())
					{
						DEPTInfo.DPTCODE=ds.Tables[0].Rows[i][0].ToString();
						DEPT.Load(DEPTInfo);
						// A department is added only if it is in the bill list and is not named
						// 制卡中心.
						if(DEPTInfo.DPTNAME!="制卡中心")
						{
							DeptList.Add(ds.Tables[0].Rows[i][0].ToString());
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 得到全部的部门列表
		/// </summary>
		/// <returns></returns>
		private ArrayList FillAllDeptList()
		{
			ArrayList allDeptList=new ArrayList();
			string DptCode="";
			DataSet ds= new DataSet();
			try
			{
				SDD.RPT_DPTBILLDS(ref DptCode,ref ds);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				//将除制卡中心外的部门
				DEPTInfo.DPTCODE=ds.Tables[0].Rows[i][0].ToString();
				DEPT.Load(DEPTInfo);
				// Every bill department except 制卡中心 is kept, in query order.
				if(DEPTInfo.DPTNAME!="制卡中心")
				{
					allDeptList.Add(ds.Tables[0].Rows[i][0].ToString());							
				}
			}
			return allDeptList;
		}		
		/// <summary>
		/// 转大写金额
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		/// 
		//   objective：  转大写金额
		
		public string ToUpper(decimal d)
		{
			//若零元
			if(d==0)
			{
				return "零元整";
			}
			string tartmp,rstr;
			// Rounds to two decimals and drops the leading zero below 1, e.g. 0.05 becomes ".05".
			tartmp= d.ToString("####.00");
			// Strings longer than 15 characters, meaning more than 12 integer digits, yield an
			// empty result.
			if(tartmp.Length>15)
			{
				return "";
			}
			// After padding, indices 0-3 are the 亿 group, 4-7 the 万 group, 8-11 the 元 group, 12
			// the point, and 13-14 the jiao and fen digits.
			tartmp=new string('0',15-tartmp.Length)+tartmp;
			string strW,strQ,strY,strF;
			string lWan,lQian,lYuan;
			string lLingY,lLingW,ltmpStr;
			strY=tartmp.Substring(0,4);
			strW=tartmp.Substring(4,4);
			strQ=tartmp.Substring(8,4);
			strF=tartmp.Substring(13,2);
			lYuan="";
			lWan="";
			lQian="";
			lYuan=getupper(strY,"亿");
			lWan=getupper(strW,"万");
			lQian=getupper(strQ,"元");
			lLingY="";
			lLingW="";
			//四位有一个零就写零
			if(tartmp[3]=='0'||tartmp[4]=='0')
			{
				lLingY="零";
			}
			if(tartmp[7]=='0'||tartmp[8]=='0')
			{
				lLingW="零";
			}

			// Example 1005.30: the padded text is "000000001005.30", the 元 group gives 壹仟零伍元, and
			// both boundary 零s are set, so this is 零零壹仟零伍元, which trimming turns into 壹仟零伍元.
			rstr=lYuan+lLingY+lWan+lLingW+lQian;
			//去掉字符串左边的零
			int i;
			for(i=0;i<rstr.Length;i++)
			{
				if(rstr[i]!='零')
				{
					rstr=rstr.Substring(i);
					break;
				}
			}
			//去掉字符串右边的零
			int j;
			for(j=rstr.Length-1;j>-1;j--)
			{
				if(rstr[j]!='零')
				{
					rstr=rstr.Substring(0,j+1);
					break;
				}
			}
			if(rstr[rstr.Length-1]!='元')
			{
				rstr+="元";
			}
			// Example 0.05: all groups are empty, so rstr is 零零, gets 元 appended, and is cleared
			// here, leaving only the fraction part.
			if(rstr=="零零元")
			{
				rstr="";
			}

			// Fraction examples: "30" gives 叁角整, "05" gives 零伍分, "50" gives 伍角整.
			if(strF=="00")
			{
				rstr+="整";
			}
			else
			{
				ltmpStr="";
				ltmpStr=getint(strF[0]);
				if(ltmpStr=="零")
				{
					rstr+=ltmpStr;
				}
				else
				{
					rstr=rstr+ltmpStr+"角";
				}
				ltmpStr=getint(strF[1]);
				if(ltmpStr=="零")
				{
					rstr+="整";
				}
				else
				{
					rstr=rstr+ltmpStr+"分";
				}
			}
			//去掉开头的零
			if(rstr[0]=='零')
			{
				rstr=rstr.Substring(1);
			}
			return rstr;
		}
		/// <summary>
		/// 转大写金额
		/// </summary>
		/// <param name="str"></param>
		/// <param name="strDW"></param>
		/// <returns></returns>
		private string getupper(string str,string strDW)
		{
			string lrStr;
			string strQ,strB,strS,strG;
			// An all-zero group gives no digits and no unit.
			if(str=="0000")
			{
				return "";
			}
			lrStr="";
			strQ=getint(str[0]);
			strB=getint(str[1]);
			strS=getint(str[2]);
			strG=getint(str[3]);
			// A zero thousands digit still appends 零, so lrStr is never empty when the first
			// character is tested below.
			if(strQ!="零")
			{
				lrStr=lrStr+strQ+"仟";
			}
			else
			{
				lrStr+=strQ;
			}
			if(strB!="零")
			{
				lrStr=lrStr+strB+"佰";
			}
			else if(strQ!="零" && (strS!="零"||strG!="零"))
			{
				lrStr+=strB;
			}
			if(strS!="零")
			{
				lrStr=lrStr+strS+"拾";
			}
			else if(strB!="零" && strG!="零")
			{
				lrStr+=strS;
			}
			if(strG!="零")
			{
				lrStr+=strG;
			}
			//去掉开头的零
			if(lrStr[0]=='零')
			{
				lrStr=lrStr.Substring(1);
			}
			return lrStr+strDW;
		}
		/// <summary>
		/// 转大写金额用到的函数
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		private string getint(char c)
		{
			string rstr;
			rstr="";
			// Maps '0' to '9' to financial numerals; any other character gives an empty string.
			switch(c)
			{
				case '0':
					rstr="零";
					break;
				case '1':
					rstr="壹";
					break;
				case '2':
					rstr="贰";
					break;
				case '3':
					rstr="叁";
					break;
				case '4':
					rstr="肆";
					break;
				case '5':
					rstr="伍";
					break;
				case '6':
					rstr="陆";
					break;
				case '7':
					rstr="柒";
					break;
				case '8':
					rstr="捌";
					break;
				case '9':
					rstr="玖";
					break;

			}
			return rstr;
		}

		
	}
}
