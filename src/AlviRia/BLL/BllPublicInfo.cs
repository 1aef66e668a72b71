/*
 * Serves reference data and a few writes, with each method creating its own data-model objects and
 * sharing no state across calls. Keyed lookups follow one pattern: set the key on an Info object,
 * Load it, and return that same object. InsertCustDept is the one involved path: it imports rows
 * of a four-level department tree, finds each row's parent by a padded name key, and gives each
 * new department the next free code segment under that parent. Employee methods check login
 * credentials and update password or status.
 */
using System;
using System.Data;
using System.Collections;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	/// <summary>
	/// BllPublicInfo 的摘要说明。
	/// </summary>
	public class BllPublicInfo
	{
		#region "构造函数"
		public BllPublicInfo()
		{
			
		}
		#endregion
		#region "读取收发卡参数"
		

		/// <summary>
		/// 读取收发卡参数
		/// </summary>
		public BASE_SYSPARAInfo GetSysPara()
		{
			BASE_SYSPARAInfo fltInfo;
			IEnumerator fltEnum;
			BASE_SYSPARA fltSYSPARA = new BASE_SYSPARA();
			// Only the first record GetAll yields is returned. With no records the loop body never
			// runs and null is returned.
			fltEnum =  fltSYSPARA.GetAll().GetEnumerator();
			while (fltEnum.MoveNext())
			{
				fltInfo = (BASE_SYSPARAInfo)fltEnum.Current;
				return fltInfo;
			}
			return null;
		}

		/// <summary>
		/// 注册发卡主机并返回收发卡参数
		/// </summary>
		public BASE_SYSPARAInfo RegisterSys(string DpName,int DpID,string DpPwd)
		{
			BASE_SYSPARA fltSYSPARA = new BASE_SYSPARA();
			BASE_SYSPARAInfo fltInfo = new BASE_SYSPARAInfo();
			fltInfo.DPNAME = DpName;
			fltInfo.DPID = Convert.ToDecimal(DpID);
			fltInfo.DPPWD = DpPwd;
			// New registrations start with UNITBAT 1 and a start date of today at midnight.
			fltInfo.UNITBAT = 1M;
			fltInfo.SYSSTARTDT = DateTime.Today.Date;
			fltSYSPARA.Insert(fltInfo);
			// After the insert, the object is replaced by the first record GetAll yields, so the
			// caller gets whichever record the store lists first. Null is returned if GetAll
			// yields nothing.
			IEnumerator fltEnum =  fltSYSPARA.GetAll().GetEnumerator();
			while (fltEnum.MoveNext())
			{
				fltInfo = (BASE_SYSPARAInfo)fltEnum.Current;
				return fltInfo;
			}
			return null;
		}
		#endregion
		
		#region "DataSet"

		/// <summary>
		/// 返回一级部门数据集
		/// </summary>
		public DataSet GetDP1() 
		{
			DataSet fltDS = new DataSet();
			BASE_CUSTDEPT fltCustDept = new BASE_CUSTDEPT();
			// The DataSet created above is replaced by the one the data layer returns, so the
			// caller receives exactly what Get1DS gives.
			fltDS = fltCustDept.Get1DS();
			return fltDS;
		}
		/// <summary>
		/// 返回二级部门数据集
		/// </summary>
		public DataSet GetDP2(string strDPCODE1) 
		{
			DataSet fltDS = new DataSet();
			BASE_CUSTDEPT fltCustDept = new BASE_CUSTDEPT();
			// The level-2 list is read for one level-1 code. GetDP3 and GetDP4 narrow the same way
			// by adding further parent codes.
			fltDS = fltCustDept.Get2DS(strDPCODE1);
			return fltDS;
		}
		/// <summary>
		/// 返回三级部门数据集
		/// </summary>
		public DataSet GetDP3(string strDPCODE1,string strDPCODE2) 
		{
			DataSet fltDS = new DataSet();
			BASE_CUSTDEPT fltCustDept = new BASE_CUSTDEPT();
			fltDS = fltCustDept.Get3DS(strDPCODE1,strDPCODE2);
			return fltDS;
		}
		/// <summary>
		/// 返回四级部门数据集
		/// </summary>
		public DataSet GetDP4(string strDPCODE1,string strDPCODE2,string strDPCODE3) 
		{
			DataSet fltDS = new DataSet();
			BASE_CUSTDEPT fltCustDept = new BASE_CUSTDEPT();
			fltDS = fltCustDept.Get4DS(strDPCODE1,strDPCODE2,strDPCODE3);
			return fltDS;
		}

		/// <summary>
		/// 根据部门编码读取部门信息
		/// </summary>
		public BASE_CUSTDEPTInfo GetByDeptCode(string DeptCode)
		{
			BASE_CUSTDEPT fltDept = new BASE_CUSTDEPT();
			BASE_CUSTDEPTInfo fltDeptInfo = new BASE_CUSTDEPTInfo(); 
			// Splits a joined code by its length into segments of 2, 2, 3 and 3 characters,
			// padding the levels below the given one with "00" or "000". Example: "0102003" has
			// length 7 and gives "01", "02", "003", "000". Any other length leaves all four
			// segments at their defaults, and a null DeptCode throws before the switch.
			switch(DeptCode.Length.ToString())
			{
				case "2":
					fltDeptInfo.DPCODE1 = DeptCode.Substring(0,2);
					fltDeptInfo.DPCODE2 = "00";
					fltDeptInfo.DPCODE3 = "000";
					fltDeptInfo.DPCODE4 = "000";
					break;
				case "4":
					fltDeptInfo.DPCODE1 = DeptCode.Substring(0,2);
					fltDeptInfo.DPCODE2 = DeptCode.Substring(2,2);
					fltDeptInfo.DPCODE3 = "000";
					fltDeptInfo.DPCODE4 = "000";
					break;
				case "7":
					fltDeptInfo.DPCODE1 = DeptCode.Substring(0,2);
					fltDeptInfo.DPCODE2 = DeptCode.Substring(2,2);
					fltDeptInfo.DPCODE3 = DeptCode.Substring(4,3);
					fltDeptInfo.DPCODE4 = "000";
					break;
				case "10":
					fltDeptInfo.DPCODE1 = DeptCode.Substring(0,2);
					fltDeptInfo.DPCODE2 = DeptCode.Substring(2,2);
					fltDeptInfo.DPCODE3 = DeptCode.Substring(4,3);
					fltDeptInfo.DPCODE4 = DeptCode.Substring(7,3);
					break;
			}
			// Load fills the same object that holds the segment key, and that object is returned.
			fltDept.Load(fltDeptInfo);
			return fltDeptInfo;
		}

		/// <summary>
		/// Imports departments of one level from the first table of ds, one row per department,
		/// reading columns 一级部门 through 四级部门 up to Grade. For each row it builds a lookup key from
		/// the level names; if no department has that key, it finds the parent, takes the next code
		/// under it and inserts. Rows whose key already exists are not inserted again. A Grade
		/// outside 1 to 4 leaves every row unprocessed. The method returns true or throws with the
		/// first failure's message.
		/// </summary>
		public bool InsertCustDept(DataSet ds, int Grade, int BatNum, int ServerID,int ValidMode)
		{
			V_DEPTInfo fltVDeptInfo = new V_DEPTInfo();
			// One Info object is reused for every insert. Each branch sets the four codes, four
			// names, BATNUM, SERVERID, NOUSEDATE and ISUSE before inserting, so those values do
			// not carry over from the previous row.
			BASE_CUSTDEPTInfo fltDeptInfo = new BASE_CUSTDEPTInfo();
			V_DEPT fltVDept = new V_DEPT();
			BASE_CUSTDEPT fltDept = new BASE_CUSTDEPT();
				try
				{
					for (int i=0;i<ds.Tables[0].Rows.Count;i++)
					{
						DataRow dr = ds.Tables[0].Rows[i];
						// Every grade branch has the same shape: build the key, stop if it is
						// found, otherwise find the parent, compute the next code, fill the object
						// and insert.
						if (Grade==1)
						{
							string strName = "";
							// A name longer than 15 characters after trimming is cut to 15, both
							// in keys and in stored names. Two names that differ only after the
							// fifteenth character therefore match the same department.
							if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
							{
								strName = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = Convert.ToString(dr["一级部门"]).Trim();
							}
							// The key for a level-1 department is its name plus "00000000". The
							// grade-2 branch uses this same key to find a level-1 parent, so the
							// keys line up across grades.
							IEnumerator fltEnum = fltVDept.GetByName(strName+"00000000").GetEnumerator();
							if (!fltEnum.MoveNext())						
							{
								string strDPCODE1 = "";
								string strParentCode = "";
								decimal decParentGrade = 0;
								// GETMAXDPCODE1 reports the highest level-1 code in use. An empty
								// result means none exist yet, so numbering starts at "01".
								fltDept.GETMAXDPCODE1(ref strDPCODE1,ref strParentCode,ref decParentGrade);
								if (strDPCODE1 =="")
								{
									strDPCODE1="01";
								}
								else
								{
									// The code is incremented and left-padded to two digits: "07"
									// becomes "08". "99" becomes "100", which has three
									// characters, so the level is full and an exception stops the
									// whole import. A non-numeric code makes Convert.ToInt32
									// throw.
									strDPCODE1 = Convert.ToString(Convert.ToInt32(strDPCODE1)+1);
									if (strDPCODE1.Length==1)
									{
										strDPCODE1 = "0" + strDPCODE1;
									}
									else if(strDPCODE1.Length>2)
									{
										throw new Exception("部门编码已满，不能添加！"); 
									}
									
								}
								fltDeptInfo.DPCODE1 = strDPCODE1;
								fltDeptInfo.DPCODE2 = "00";
								fltDeptInfo.DPCODE3 = "000";
								fltDeptInfo.DPCODE4 = "000";
							
								if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME1 = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME1 = Convert.ToString(dr["一级部门"]).Trim();
								}
								// Name slots for absent lower levels get the same "00" and "000"
								// fillers as the codes.
								fltDeptInfo.DPNAME2 = "00";
								fltDeptInfo.DPNAME3 = "000";
								fltDeptInfo.DPNAME4 = "000";
							
								fltDeptInfo.BATNUM = Convert.ToDecimal(BatNum);
								fltDeptInfo.SERVERID = Convert.ToDecimal(ServerID);
								// ValidMode is used as a number of years added to today.
								fltDeptInfo.NOUSEDATE =DateTime.Today.AddYears(ValidMode); 
								fltDeptInfo.ISUSE =1;
							
								fltDept.Insert(fltDeptInfo);
							}
							else
							{
								fltVDeptInfo = (V_DEPTInfo)fltEnum.Current;
								// An existing department with a different ServerID just moves on
								// to the next row. Nothing is updated in either case.
								if (fltVDeptInfo.SERVERID!= ServerID)
								{
									continue;
								}
							}
						}
						else if (Grade == 2)
						{
							string strName = "";
							if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
							{
								strName = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = Convert.ToString(dr["一级部门"]).Trim();
							}
							if (Convert.ToString(dr["二级部门"]).Trim().Length>15)
							{
								strName = strName + Convert.ToString(dr["二级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = strName + Convert.ToString(dr["二级部门"]).Trim();
							}
							// The level-2 key is the level-1 and level-2 names joined, plus
							// "000000". The grade-3 branch looks up its parents with this same
							// key.
							IEnumerator fltEnum = fltVDept.GetByName(strName+"000000").GetEnumerator();
							if (!fltEnum.MoveNext())						
							{
								string strDPCODE1 = "";
								string strDPCODE2 = "";
								string strParentCode = "";
								decimal decParentGrade = 0;
								strName = "";
								if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
								{
									strName = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
								}
								else
								{
									strName = Convert.ToString(dr["一级部门"]).Trim();
								}
								// The parent is looked up by the level-1 key, and the row cannot
								// be placed without it, so the import throws. The first two
								// characters of the parent's DPCODE give the level-1 segment.
								fltEnum = fltVDept.GetByName(strName+"00000000").GetEnumerator();
								if (fltEnum.MoveNext())
								{
									fltVDeptInfo = (V_DEPTInfo)fltEnum.Current;
									strDPCODE1 = fltVDeptInfo.DPCODE.Substring(0,2);
								}
								else
								{
									throw new Exception("上级部门未找到，不能添加！"); 
								}
								// The current maximum is asked for within the parent's level-1
								// code. The next level-2 code is formed from that maximum with the
								// same two-digit increment and overflow rule as level 1.
								fltDept.GETMAXDPCODE2(strDPCODE1,ref strDPCODE2,ref strParentCode,ref decParentGrade);
								if (strDPCODE2 =="")
								{
									strDPCODE2="01";
								}
								else
								{
									strDPCODE2 = Convert.ToString(Convert.ToInt32(strDPCODE2)+1);
									if (strDPCODE2.Length==1)
									{
										strDPCODE2 = "0" + strDPCODE2;
									}
									else if(strDPCODE2.Length>2)
									{
										throw new Exception("部门编码已满，不能添加！"); 
									}
								}
								fltDeptInfo.DPCODE1 = strDPCODE1;
								fltDeptInfo.DPCODE2 = strDPCODE2;
								fltDeptInfo.DPCODE3 = "000";
								fltDeptInfo.DPCODE4 = "000";
								if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME1 = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME1 = Convert.ToString(dr["一级部门"]).Trim();
								}
								if (Convert.ToString(dr["二级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME2 = Convert.ToString(dr["二级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME2 = Convert.ToString(dr["二级部门"]).Trim();
								}
								fltDeptInfo.DPNAME3 = "000";
								fltDeptInfo.DPNAME4 = "000";
							
								fltDeptInfo.BATNUM = Convert.ToDecimal(BatNum);
								fltDeptInfo.SERVERID = Convert.ToDecimal(ServerID);
								fltDeptInfo.NOUSEDATE = DateTime.Today.AddYears(ValidMode); 
								fltDeptInfo.ISUSE =1;
							
								fltDept.Insert(fltDeptInfo);
							}
						}
						else if (Grade == 3)
						{
							string strName = "";
							if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
							{
								strName = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = Convert.ToString(dr["一级部门"]).Trim();
							}
							if (Convert.ToString(dr["二级部门"]).Trim().Length>15)
							{
								strName = strName + Convert.ToString(dr["二级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = strName + Convert.ToString(dr["二级部门"]).Trim();
							}
							if (Convert.ToString(dr["三级部门"]).Trim().Length>15)
							{
								strName = strName + Convert.ToString(dr["三级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = strName + Convert.ToString(dr["三级部门"]).Trim();
							}
							// The level-3 key is the three names joined, plus "000". This matches
							// the key the grade-4 branch uses to find its parent.
							IEnumerator fltEnum = fltVDept.GetByName(strName+"000").GetEnumerator();
							if (!fltEnum.MoveNext())						
							{
								string strDPCODE1 = "";
								string strDPCODE2 = "";
								string strDPCODE3 = "";
								string strParentCode = "";
								decimal decParentGrade = 0;
								
								strName = "";
								if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
								{
									strName = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
								}
								else
								{
									strName = Convert.ToString(dr["一级部门"]).Trim();
								}
								if (Convert.ToString(dr["二级部门"]).Trim().Length>15)
								{
									strName = strName + Convert.ToString(dr["二级部门"]).Trim().Substring(0,15);
								}
								else
								{
									strName = strName + Convert.ToString(dr["二级部门"]).Trim();
								}
								fltEnum = fltVDept.GetByName(strName+"000000").GetEnumerator();
								if (fltEnum.MoveNext())
								{
									fltVDeptInfo = (V_DEPTInfo)fltEnum.Current;
									// The parent code is split at fixed widths: characters 0-1
									// give level 1 and characters 2-3 give level 2.
									strDPCODE1 = fltVDeptInfo.DPCODE.Substring(0,2);
									strDPCODE2 = fltVDeptInfo.DPCODE.Substring(2,2);
								}
								else
								{
									throw new Exception("上级部门未找到，不能添加！"); 
								}
								fltDept.GETMAXDPCODE3(strDPCODE1,strDPCODE2,ref strDPCODE3,ref strParentCode,ref decParentGrade);
								if (strDPCODE3 =="")
								{
									strDPCODE3="001";
								}
								else
								{
									// Level-3 and level-4 codes have three digits. "009" becomes
									// "010", an empty maximum starts at "001", and "999" overflows
									// to "1000" and throws.
									strDPCODE3 = Convert.ToString(Convert.ToInt32(strDPCODE3)+1);
									if (strDPCODE3.Length==1)
									{
										strDPCODE3 = "00" + strDPCODE3;
									}
									else if(strDPCODE3.Length==2)
									{
										strDPCODE3 = "0" + strDPCODE3;
									}
									else if(strDPCODE3.Length>3)
									{
										throw new Exception("部门编码已满，不能添加！"); 
									}
								}
								fltDeptInfo.DPCODE1 = strDPCODE1;
								fltDeptInfo.DPCODE2 = strDPCODE2;
								fltDeptInfo.DPCODE3 = strDPCODE3;
								fltDeptInfo.DPCODE4 = "000";
								if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME1 = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME1 = Convert.ToString(dr["一级部门"]).Trim();
								}
								if (Convert.ToString(dr["二级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME2 = Convert.ToString(dr["二级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME2 = Convert.ToString(dr["二级部门"]).Trim();
								}
								if (Convert.ToString(dr["三级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME3 = Convert.ToString(dr["三级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME3 = Convert.ToString(dr["三级部门"]).Trim();
								}
								fltDeptInfo.DPNAME4 = "000";
								fltDeptInfo.BATNUM = Convert.ToDecimal(BatNum);
								fltDeptInfo.SERVERID = Convert.ToDecimal(ServerID);
								fltDeptInfo.NOUSEDATE = DateTime.Today.AddYears(ValidMode); 
								fltDeptInfo.ISUSE =1;
							
								fltDept.Insert(fltDeptInfo);
							}
						}
						else if (Grade == 4)
						{
							string strName = "";
							if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
							{
								strName = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = Convert.ToString(dr["一级部门"]).Trim();
							}
							if (Convert.ToString(dr["二级部门"]).Trim().Length>15)
							{
								strName = strName + Convert.ToString(dr["二级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = strName + Convert.ToString(dr["二级部门"]).Trim();
							}
							if (Convert.ToString(dr["三级部门"]).Trim().Length>15)
							{
								strName = strName + Convert.ToString(dr["三级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = strName + Convert.ToString(dr["三级部门"]).Trim();
							}
							if (Convert.ToString(dr["四级部门"]).Trim().Length>15)
							{
								strName = strName + Convert.ToString(dr["四级部门"]).Trim().Substring(0,15);
							}
							else
							{
								strName = strName + Convert.ToString(dr["四级部门"]).Trim();
							}
							// The level-4 key is the four names joined with no padding.
							IEnumerator fltEnum = fltVDept.GetByName(strName).GetEnumerator();
							if (!fltEnum.MoveNext())						
							{
								string strDPCODE1 = "";
								string strDPCODE2 = "";
								string strDPCODE3 = "";
								string strDPCODE4 = "";
								string strParentCode = "";
								decimal decParentGrade = 0;
								strName = "";
								if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
								{
									strName = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
								}
								else
								{
									strName = Convert.ToString(dr["一级部门"]).Trim();
								}
								if (Convert.ToString(dr["二级部门"]).Trim().Length>15)
								{
									strName = strName + Convert.ToString(dr["二级部门"]).Trim().Substring(0,15);
								}
								else
								{
									strName = strName + Convert.ToString(dr["二级部门"]).Trim();
								}
								if (Convert.ToString(dr["三级部门"]).Trim().Length>15)
								{
									strName = strName + Convert.ToString(dr["三级部门"]).Trim().Substring(0,15);
								}
								else
								{
									strName = strName + Convert.ToString(dr["三级部门"]).Trim();
								}
								fltEnum = fltVDept.GetByName(strName+"000").GetEnumerator();
								if (fltEnum.MoveNext())
								{
									fltVDeptInfo = (V_DEPTInfo)fltEnum.Current;
									strDPCODE1 = fltVDeptInfo.DPCODE.Substring(0,2);
									strDPCODE2 = fltVDeptInfo.DPCODE.Substring(2,2);
									// Characters 4-6 of the parent code give the level-3 segment,
									// matching the 2+2+3 widths used elsewhere.
									strDPCODE3 = fltVDeptInfo.DPCODE.Substring(4,3);
								}
								else
								{
									throw new Exception("上级部门未找到，不能添加！"); 
								}
								// The same three-digit increment as level 3 applies, counted under
								// the full three-segment parent.
								fltDept.GETMAXDPCODE4(strDPCODE1,strDPCODE2,strDPCODE3,ref strDPCODE4,ref strParentCode,ref decParentGrade);
								if (strDPCODE4 =="")
								{
									strDPCODE4="001";
								}
								else
								{
									strDPCODE4 = Convert.ToString(Convert.ToInt32(strDPCODE4)+1);
									if (strDPCODE4.Length==1)
									{
										strDPCODE4 = "00" + strDPCODE4;
									}
									else if(strDPCODE4.Length==2)
									{
										strDPCODE4 = "0" + strDPCODE4;
									}
									else if(strDPCODE4.Length>3)
									{
										throw new Exception("部门编码已满，不能添加！"); 
									}
								}

								fltDeptInfo.DPCODE1 = strDPCODE1;
								fltDeptInfo.DPCODE2 = strDPCODE2;
								fltDeptInfo.DPCODE3 = strDPCODE3;
								fltDeptInfo.DPCODE4 = strDPCODE4;
								if (Convert.ToString(dr["一级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME1 = Convert.ToString(dr["一级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME1 = Convert.ToString(dr["一级部门"]).Trim();
								}
								if (Convert.ToString(dr["二级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME2 = Convert.ToString(dr["二级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME2 = Convert.ToString(dr["二级部门"]).Trim();
								}
								if (Convert.ToString(dr["三级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME3 = Convert.ToString(dr["三级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME3 = Convert.ToString(dr["三级部门"]).Trim();
								}
								if (Convert.ToString(dr["四级部门"]).Trim().Length>15)
								{
									fltDeptInfo.DPNAME4 = Convert.ToString(dr["四级部门"]).Trim().Substring(0,15);
								}
								else
								{
									fltDeptInfo.DPNAME4 = Convert.ToString(dr["四级部门"]).Trim();
								}
							
								fltDeptInfo.BATNUM = Convert.ToDecimal(BatNum);
								fltDeptInfo.SERVERID = Convert.ToDecimal(ServerID);

								fltDeptInfo.NOUSEDATE = DateTime.Today.AddYears(ValidMode); 
								fltDeptInfo.ISUSE =1;

								fltDept.Insert(fltDeptInfo);
							}
						}
					}
		
					// Reached once every row is processed. Rows inserted before a failure are not
					// undone by this method.
					return true;
				}
				catch (Exception ex)
				{
					// The exception is rethrown as a plain Exception with only its message, so
					// callers see texts such as the level-full or parent-missing errors without
					// the original exception type.
					throw new Exception(ex.Message); 
				}

		}
		#endregion

		#region "公共参数读取"
		#region 国家
		/// <summary>
		/// 获取国家信息
		/// </summary>
		public ArrayList GetCountry()
		{
			ArrayList fltArr = new ArrayList();
			BASE_COUNTRY fltCOUNTRY = new BASE_COUNTRY();
			// Each reference-list getter in this region returns the data layer's GetAll result
			// directly, replacing the empty list created first.
			fltArr = fltCOUNTRY.GetAll();
			return fltArr;
		}
		
		#endregion

		#region 民族代码

		/// <summary>
		/// 获取民族代码信息
		/// </summary>
		public ArrayList GetNation()
		{
			ArrayList fltArr = new ArrayList();
			BASE_NATION fltNATION = new BASE_NATION();
			fltArr = fltNATION.GetAll();
			return fltArr;
		}
		#endregion

		#region"读取证件类型信息"

		/// <summary>
		/// 读取证件类型信息
		/// </summary>
		public ArrayList GetCardType()
		{
			ArrayList fltArr = new ArrayList();
			BASE_CARDTYPE fltTYPE = new BASE_CARDTYPE();
			fltArr = fltTYPE.GetAll();
			return fltArr;
		}
		#endregion

		#region "读取客户身份信息"

		/// <summary>
		/// 读取客户身份类别信息
		/// </summary>
		public ArrayList GetCardFunc()
		{
			ArrayList fltArr = new ArrayList();
			BASE_CARDFUNC fltFUNC = new BASE_CARDFUNC();
			fltArr = fltFUNC.GetAll();
			return fltArr;
		}
		#endregion

		#region "读取计费方式"

		/// <summary>
		/// 读取计费方式信息
		/// </summary>
		public ArrayList GetCardSF()
		{
			ArrayList fltArr = new ArrayList();
			BASE_CARDSF fltSF = new BASE_CARDSF();
			fltArr = fltSF.GetAll();
			return fltArr;
		}
		#endregion

		#region "身份证号批次代码"

		/// <summary>
		/// 身份证号批次代码信息
		/// </summary>
		public ArrayList GetBatNum()
		{
			ArrayList fltArr = new ArrayList();
			BASE_BATNUM fltBATNUM = new BASE_BATNUM();
			fltArr = fltBATNUM.GetAll();
			return fltArr;
		}

		/// <summary>
		/// Looks up one batch record by number: sets the key, lets Load fill the same object, and
		/// returns it.
		/// </summary>
		public BASE_BATNUMInfo GetBatNumInfo(decimal decBatNum)
		{
			BASE_BATNUMInfo fltBATNUMInfo = new BASE_BATNUMInfo();
			BASE_BATNUM fltBATNUM = new BASE_BATNUM();
			fltBATNUMInfo.BATNUM = decBatNum;
			fltBATNUM.Load(fltBATNUMInfo);
			return fltBATNUMInfo;
		}

		#endregion

		#region "读取员工信息"
		/// <summary>
		/// Checks an operator login and returns 0 on success or a negative code. It returns -1 when
		/// the loaded password is null (taken as no such operator), -2 when the password differs,
		/// and -3 when EMPSTATE is not 1. CardNo is copied from the loaded record before any check,
		/// so it is set even on failure. IfNeedCard is true only on success with LOGINST 2 or 3.
		/// </summary>
		public int CheckEmpInfo(string EmpCode,string EmpPwd,out decimal CardNo,out bool IfNeedCard)
		{
			BASE_EMP fltEMP = new BASE_EMP();
			BASE_EMPInfo fltEMPInfo = new BASE_EMPInfo();
			fltEMPInfo.EMPCODE = EmpCode;
			fltEMP.Load(fltEMPInfo);
			IfNeedCard = false;
			CardNo = fltEMPInfo.EMPCARDNO;
			if (fltEMPInfo.EMPPWD == null)
			{
				return -1;			//没找到操作员
			}
			else
			{
				// This is an ordinary string comparison, so case and spacing must match exactly.
				if (fltEMPInfo.EMPPWD != EmpPwd)
				{
					return -2;		//操作员密码不对应
				}
				else
				{
					if(fltEMPInfo.EMPSTATE != 1)
					{
						return  -3;		//操作员状态不正常
					}
					else
					{
						if((fltEMPInfo.LOGINST == 2)||(fltEMPInfo.LOGINST == 3))
						{
							IfNeedCard = true;	
						}
					}
				}
				return 0;	//操作员校验成功
			}
		}
			
		/// <summary>
		/// 读取员工信息
		/// </summary>
		public ArrayList GetEmpInfo()
		{
			ArrayList fltEmpArr = new ArrayList();
			BASE_EMP fltEMPInfo = new BASE_EMP();
			fltEmpArr = fltEMPInfo.EMP_GetAll();
			return fltEmpArr;
		}

		/// <summary>
		/// 修改员工密码
		///电信公司工号：EmpCode,工号密码:EmpPwd
		/// </summary>
		public bool UpdateEmpPwd(string EmpCode,string EmpPwd)
		{
			BASE_EMP fltEMP = new BASE_EMP();
			BASE_EMPInfo fltEMPInfo = new BASE_EMPInfo();
			try
			{
				fltEMPInfo.EMPCODE = EmpCode;
				// Loading first fills the record's other fields, so Update receives their stored
				// values along with the new password.
				fltEMP.Load(fltEMPInfo);
				fltEMPInfo.EMPPWD = EmpPwd;
				fltEMP.Update(fltEMPInfo);
				return true;
			}
			catch
			{
				// Any exception from Load or Update becomes false, with no message passed on.
				return false;
			}
		}

		/// <summary>
		/// 修改员工状态
		///电信公司工号：EmpCode,工号状态类型:Type 状态类型之见如下枚举：
		///public enum EmpStatus
		///{
		///正常=1,做帐=2,锁定=3,删除=4
		///}
		/// </summary>
		public bool UpdateEmpStatus(string EmpCode,int Type)
		{
			BASE_EMP fltEMP = new BASE_EMP();
			BASE_EMPInfo fltEMPInfo = new BASE_EMPInfo();
			try
			{
				fltEMPInfo.EMPCODE = EmpCode;
				fltEMP.Load(fltEMPInfo);
				// Type is stored as given, with no range check; the summary above lists values 1
				// to 4.
				fltEMPInfo.EMPSTATE = Type;
				fltEMP.Update(fltEMPInfo);
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns the name and id of one employee by code. EMPID is cast from decimal to int,
		/// which drops any fraction and throws OverflowException outside the int range; that
		/// exception is rethrown with only its message.
		/// </summary>
		public void GetEmpInfo(string EmpCode,ref string EmpName,ref int empAccount)
		{
			BASE_EMP fltEMP = new BASE_EMP();
			BASE_EMPInfo fltEMPInfo = new BASE_EMPInfo();
			try
			{
				fltEMPInfo.EMPCODE = EmpCode;
				fltEMP.Load(fltEMPInfo);
				EmpName = fltEMPInfo.EMPNAME;
				empAccount = (int)fltEMPInfo.EMPID;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		#endregion

		#region "读取网站信息"

		public ArrayList GetStationInfo()
		{
			ArrayList fltArr = new ArrayList();
			BASE_STATION fltSTATION = new BASE_STATION();
			fltArr = fltSTATION.GetAll();
			return fltArr;
		}
		/// <summary>
		/// Uses the same set-key-then-Load pattern as GetBatNumInfo, keyed by STATIONID.
		/// </summary>
		public BASE_STATIONInfo GetStatInfoByID(decimal StationID)
		{
			BASE_STATION fltSTATION = new BASE_STATION();
			BASE_STATIONInfo fltSTATIONInfo = new BASE_STATIONInfo();
			fltSTATIONInfo.STATIONID =StationID;
			fltSTATION.Load(fltSTATIONInfo);
			return fltSTATIONInfo;
		}
		#endregion

		#region "读取终端信息"

		/// <summary>
		/// Filters terminals by station, port and terminal type in a single data-layer call and
		/// returns that list unchanged.
		/// </summary>
		public ArrayList GetTermInfo(decimal STATIONID,decimal PORT,string TERMTYPE)
		{
			ArrayList fltArr = new ArrayList();
			BASE_TERM fltTerm = new BASE_TERM();
			fltArr = fltTerm.GetByStationPortTerm(STATIONID,PORT,TERMTYPE);
			return fltArr;
		}
		

		#endregion
		#endregion
	}
}
