/*
 * Computes one revenue figure per region for a revenue-category report and passes it to a report
 * object through SetupRD. SetupRD first calls FillIndex, which reads the region list from the
 * year's T_DQ table, or uses the root region alone when the depth is zero, and crosses it with the
 * category keys. It then calls FillExtro, which queries the year's summary tables, sums column f1
 * per region through the nested MyXTable helper and records whether any value was found. The
 * region filter is built once in the constructor and shared by both queries, and _listType
 * switches between a three-table and a two-table layout.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using CommonLib;
using DataAcc;
using BLL.RangeCalc.Explain;
using System.Text;
namespace BLL.RangeCalc
{
	/// <summary>
	///分收人作为指标
	/// </summary>
	public class clsSuperRangeCalc_Z5 : ISuperRangeCalc
	{
		private string _bName = string.Empty;
		private string _year = string.Empty;
		private string _dqdm = string.Empty;
		/// <summary>
		/// Depth below the root region: zero means the root region alone, and a positive value
		/// admits codes up to that many extra two-character levels.
		/// </summary>
		private int _gljc = 0;
		private enumListType _listType = enumListType.ShouRuLeiBie_Main; 
		public string[] _repNames = null;

		private clsReportData[] _rds = null;
		private string _dqdmFilter = string.Empty;//用于GLJC=1时指标多个地区的过滤条件

		public clsSuperRangeCalc_Z5(string aBName ,string aYear ,string aRootDQDM, enumListType aListType, int aGLJC, enumQSLX aQSLX,clsReportData[] rds ,string[] repNames)
		{
			_bName = aBName;
			_year = aYear;
			_dqdm = aRootDQDM.Trim();
			_gljc = aGLJC;
			_listType = aListType;
			_rds = rds;
			_repNames = repNames;

			// Builds a SQL condition on PDQDM that keeps codes no longer than the root plus _gljc
			// levels, or codes padded with trailing zeros.
			if(_dqdm == "00")
			{
				StringBuilder sb2 = new StringBuilder();
				// Example: _gljc = 1 appends 8 zeros, so the filter keeps codes of at most 2
				// characters or codes ending in eight zeros; _gljc = 2 gives 6 zeros and length at
				// most 4.
				sb2.Append('0', 8 - (_gljc - 1) * 2);
				_dqdmFilter = " (LEN(RTRIM(PDQDM))<=" + (_gljc * 2).ToString() + " OR PDQDM LIKE '%" + sb2.ToString() + "') ";
			}
			else
			{
				StringBuilder sb = new StringBuilder();
				// Example: root "11" with _gljc = 1 gives 6 zeros, keeping codes that start with
				// 11 and are at most 4 characters long, or that end in six zeros. A negative
				// count, such as an 8-character root with _gljc = 2, makes Append throw
				// ArgumentOutOfRangeException.
				sb.Append('0', 8 - (_dqdm.Length + (_gljc - 1) * 2));
				// Single quotes in the root code are doubled so it stays inside the SQL literal.
				_dqdmFilter = " PDQDM LIKE '" + _dqdm.Replace("'", "''") + "%' AND (LEN(RTRIM(PDQDM))<=" + (_dqdm.Length + _gljc * 2).ToString() + " OR PDQDM LIKE '%" + sb.ToString() + "') ";
			}
		}

		
		/// <summary>
		/// 根据SQL语句 得到关键字和关键字描述
		/// </summary>
		/// <param name="strSql">SQL语句</param>
		/// <param name="aKey">存储关键字ID的数组</param>
		/// <param name="aCaption">存储关键字描述的数组</param>
		private void ReadIndexToArray(string strSql ,ArrayList aKey,ArrayList aCaption,ArrayList aDQDM)
		{
            // Columns are read by position: 0 is the trimmed key, 1 the caption and 2 the
            // untrimmed code, so the three lists grow together with one entry per row.
            OleDataAcc myDa = null;
            IDataReader dr = null;
			string odqdm = string.Empty;
			try
			{
				myDa = new OleDataAcc(ConstString.GetConnectString());
                dr = myDa.GetDataReader(strSql);
				while(dr.Read())
				{
					odqdm = dr.GetString(0).Trim();
					aKey.Add(odqdm);
					// The root code "00" gets a fixed caption instead of the one in column 1.
					if(odqdm.Length == 2  && odqdm == "00")
					{
						aCaption.Add("全国");
					}
					else
					{
						aCaption.Add(dr.GetString(1));
					}
					aDQDM.Add(dr.GetString(2));
					
				}
        		
			}
			catch(Exception error)
			{
				// The error is handled here and not rethrown, so the caller continues with
				// whatever rows were read before the failure, possibly none.
				clsManageException.ManageException(error);
			}
			finally
			{
				if(dr!=null)
				{
					dr.Close();
					dr.Dispose();
					dr = null;
				}
				if(myDa != null)
				{
					myDa.Dispose();
					myDa = null;
				}
			}


		}
		/// <summary>
		/// 生成横纵坐标上的栏目
		/// </summary>
		private void FillIndex(out string[] key ,out string[] caption ,out int[] index ,out string[] dqdm)
		{
			// strSql stays empty when _gljc is zero or negative, so no query runs and the else
			// branch below builds the entries from the root region alone.
			string strSql = string.Empty;
			key = null;
			caption = null;
			index = null;
			dqdm = null;
			if(_gljc > 0)
			{
				strSql = "SELECT PDQDM,PMC,PDQDM FROM T_DQ_" + _year + " WHERE (" + _dqdmFilter + ") ORDER BY PDQDM";
			}

			ArrayList keyList = new ArrayList();
			ArrayList captionList = new ArrayList();
			ArrayList dqdmList = new ArrayList();
			if(strSql.Length > 0) ReadIndexToArray(strSql,keyList,captionList,dqdmList);
            
			ArrayList newKeyList = new ArrayList();
			ArrayList newCaptionList = new ArrayList();
            ArrayList newdqdmList = new ArrayList();
            bool bZhuBiao = false;
            bZhuBiao = (_listType == enumListType.ShouRuLeiBie_Main);
			clsSRLBListInfo  srlbListInfo = clsSRLBListInfo.GetSRLBListInfo(bZhuBiao);
			if(_gljc > 0)
			{
				// Entries are ordered by key and then by region. With 3 keys and 2 regions there
				// are 6 entries, and key 1 with region 1 lands at 1*2+1 = 3.
				index = new int[srlbListInfo.GetKeyCount()* keyList.Count];
				for(int i=0;i<srlbListInfo.GetKeyCount() ;i++)
				{
					for(int j=0;j<keyList.Count;j++)
					{
						newKeyList.Add(srlbListInfo.GetKeyAt(i).Index.ToString());
						newCaptionList.Add(captionList[j].ToString());
                        // The region code comes from the trimmed column 0 in keyList, not from
                        // dqdmList.
                        newdqdmList.Add(keyList[j].ToString());
						index[i*keyList.Count + j] = srlbListInfo.GetKeyAt(i).Index;
					}
				}
			}
			else
			{
                // One entry per key, each carrying the root region's caption and code.
                index = new int[srlbListInfo.GetKeyCount()];
                clsDQExplain dqTemp = new clsDQExplain(_year);
                string strTemp = dqTemp.GetExplainByCode(_dqdm);
                for (int i = 0; i < srlbListInfo.GetKeyCount(); i++)
                {
                    newKeyList.Add(srlbListInfo.GetKeyAt(i).Index.ToString());
                    newCaptionList.Add(strTemp);
                    newdqdmList.Add(_dqdm);
                    index[i] = srlbListInfo.GetKeyAt(i).Index;
                }
			}
			
			// The three arrays and index are parallel and have the same length.
			key = (string[])newKeyList.ToArray(typeof(string));
			caption = (string[])newCaptionList.ToArray(typeof(string));
            dqdm    = (string[])newdqdmList.ToArray(typeof(string));
	
		}
        /// <summary>
        /// 根据表名称，构造新的SQL语句字符串
        /// </summary>
        /// <param name="aTableName"></param>
        /// <returns></returns>
        private string BuildSumField(string aTableName)
        {
            // Produces a fragment starting with a comma, such as ",SUM(A) AS x,SUM(B) AS y", so it
            // can be appended directly after the grouping columns of a SELECT.
            clsJBExplain jbExp = new clsJBExplain(_year);

            StringBuilder aReturn = new StringBuilder();
            string[] filterFieldNames = jbExp.GetFieldsByTableName(aTableName);
            foreach(string fieldName in filterFieldNames )
            {
                aReturn.Append(",SUM(").Append(fieldName).Append(") AS ");
                aReturn.Append(jbExp.GetIntroNameByFieldName(aTableName, fieldName ));
                
            }
            // The first two summary tables also sum PJYSR_ZC.
            if( aTableName == "T_JB1_2" || aTableName =="T_JB2_2") aReturn.Append(",SUM(PJYSR_ZC) AS PJYSR_ZC");

            return aReturn.ToString();
        }

		/// <summary>
		/// 填值和判断单元格是否有意义
		/// </summary>
		private void FillExtro(string[] key ,string[] dqdm ,out ArrayList extra ,out ArrayList notIsNull)
		{
			extra = new ArrayList();
			notIsNull = new ArrayList();
			int size = 1;

			// mySize is the number of key entries assumed per region for each list type.
			int mySize = 0;
			if(_listType == enumListType.ShouRuLeiBie_Main)
			{
				mySize = 18;
			}
			else
			{
				mySize = 16;
			}
			// Example: 54 entries in the main list give 54 / 18 = 3. When each region carries
			// exactly mySize keys, dqdm[0..size-1] are the region codes of the first key block.
			size = key.Length / mySize;

			string strFilter = string.Empty;
			string[] sqls;
			string[] tableNames;
			DataSet ds = null;
			clsSRLBListInfo srlbListInfo = clsSRLBListInfo.GetSRLBListInfo(_listType == enumListType.ShouRuLeiBie_Main);
            if (_gljc == 0)
            {
                // With depth zero only the root code is matched exactly; otherwise the
                // constructor's filter selects the same regions that FillIndex listed.
                strFilter = " WHERE PDQDM = '" + _dqdm.Trim().Replace("'", "''") + "' ";
            }
            else
            {
                strFilter = " WHERE (" + _dqdmFilter + ")";
            }
            
			if(_listType == enumListType.ShouRuLeiBie_Main)
			{	
				// In the main list the first two queries group by the first character of PLSGXDM
				// and the third by the full code. This is why the level-3 filters in MyXTable
				// compare two-character values.
				sqls = new string[]
					{
						   "SELECT PDQDM AS DQDM,PFL AS FL,LEFT(PLSGXDM,1) AS LSGX" 
                                + this.BuildSumField("T_JB1_2") 
                                + " FROM T_JB1_2S_" + _year
						+ strFilter + " GROUP BY PDQDM,PFL,LEFT(PLSGXDM,1)"
						,"SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" 
                                 + this.BuildSumField("T_JB2_2") 
                                 +" FROM T_JB2_2S_" + _year
						+ strFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)"
						,"SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" 
                                 + this.BuildSumField("T_JB3_2") 
                                 + " FROM T_JB3_2S_" + _year
						+ strFilter + " GROUP BY PDQDM,PLSGXDM"
					};
				tableNames = new string[]
					{
						"a"
						,"b"
						,"c"
					};
			}
			else
			{
				sqls = new string[]
					{
						"SELECT PDQDM AS DQDM,PFL AS FL,PLSGXDM AS LSGX" 
						+ this.BuildSumField("T_JB1_2")
						 + " FROM T_JB1_2S_" + _year
						 + strFilter + " GROUP BY PDQDM,PFL,PLSGXDM"
						,"SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" 
						+ this.BuildSumField("T_JB2_2")
						+ " FROM T_JB2_2S_" + _year
						+ strFilter + " GROUP BY PDQDM,PLSGXDM"
					};
				tableNames = new string[]
					{
						"a"
						,"b"
					};
			}

			// Tables come back in the order of sqls, so Tables[0], [1] and [2] are the level 1, 2
			// and 3 summaries.
			ds = GetDataSet(sqls ,tableNames);

			// The level number passed here selects which filter branch each MyXTable method uses.
			MyXTable tb11 = new MyXTable(ds.Tables[0] ,1);
			MyXTable tb12 = new MyXTable(ds.Tables[1] ,2);
			
			decimal[ ,] ex = new decimal[size ,1];
			bool[ ,] bl = new bool[size ,1];
			if(_listType == enumListType.ShouRuLeiBie_Main)
			{
				MyXTable tb13 = new MyXTable(ds.Tables[2] ,3);
				for(int k=0;k<size;k++)
				{
					tb11.SetDQDM(dqdm[k]);
					tb12.SetDQDM(dqdm[k]);
					tb13.SetDQDM(dqdm[k]);

					bool aBool1 = false;
					bool aBool2 = false;
					bool aBool3 = false;
					// Each region's value is the sum over all levels, and the cell counts as
					// filled if any level had a non-null sum.
					ex[k ,0] = tb11.ex_1("f1",ref aBool1) + tb12.ex_1("f1",ref aBool2) + tb13.ex_1("f1",ref aBool3);
					bl[k ,0] = (aBool1 ||aBool2 ||aBool3);
				}

		}
		else
		{
			for(int k=0;k<size;k++)
			{
				tb11.SetDQDM(dqdm[k]);
				tb12.SetDQDM(dqdm[k]);

				bool aBool1 = false;
				bool aBool2 = false;
				// The subsidiary list adds only the two levels, using the codes 11 and 21 on the
				// full PLSGXDM.
				ex[k ,0] = tb11.ex_2("f1",ref aBool1) + tb12.ex_2("f1",ref aBool2);
				bl[k ,0] = (aBool1 || aBool2);
			}
		}
			// Each list receives a single size-by-1 matrix.
			extra.Add(ex);	
			notIsNull.Add(bl);
			ds.Dispose();
			ds = null;
		}
		/// <summary>
		/// 执行运算
		/// </summary>
		/// <returns>运算结果</returns>
		public clsReportData Calc()
		{
			return null;
		}
		/// <summary>
		/// 执行运算（报表数据取 rds）
		/// </summary>
		public clsReportData Calc(clsReportData[] rds)
		{
			// The given report data replaces the array stored by the constructor before Calc()
			// runs.
			_rds = rds;
			return Calc();
		}
		/// <summary>
		/// 使两个arraylist长度相同
		/// </summary>
		private void SetArrayEqual(ArrayList list1 ,ArrayList list2)
		{
			// Pads the shorter list with nulls. For counts 3 and 5, two nulls are added to list1.
			if(list1.Count == list2.Count)
			{
				return;
			}
			if(list1.Count < list2.Count)
			{
				int diff = list2.Count - list1.Count;
				for(int i=0;i<diff;i++)
				{
					list1.Add(null);
				}
			}
			else
			{
				int diff = list1.Count - list2.Count;
				for(int i=0;i<diff;i++)
				{
					list2.Add(null);
				}
			}
		}
		/// <summary>
		/// 填充报表数据
		/// </summary>
		/// <param name="rd"></param>
		public void SetupRD(clsReportData rd)
		{
			string[] key,caption;
			int[] index;
			string[] dqdm;
			// FillIndex must run first, because FillExtro sizes its output from key and reads
			// region codes from dqdm.
			FillIndex(out key ,out caption ,out index ,out dqdm);
			ArrayList extra ,nit;
			FillExtro(key,dqdm,out extra ,out nit);
			// Only the extra values and their presence flags are supplied; the first two arguments
			// are null and the last two are empty lists.
			rd.SetInfo(null ,null ,extra ,nit ,new ArrayList() ,new ArrayList());
		}
		/// <summary>
		/// 是否运算
		/// </summary>
		/// <returns></returns>
		public bool IsYunSuan()
		{
			return true;
		}

        public string[] GetRepNames()
        {
            return _repNames;
        }
		/// <summary>
		/// 获得数据集
		/// </summary>
		/// <param name="strSQLs">SQL语句字符串数组</param>
		/// <param name="strTableNames">表名称</param>
		/// <returns>数据集</returns>
		private DataSet GetDataSet(string[] strSQLs,string[] strTableNames)
		{
			DataSet ds = null;
			OleDataAcc myDA = null;
			try
			{
				myDA = new OleDataAcc(ConstString.GetConnectString());
				ds = myDA.GetDataSet(strSQLs,strTableNames);
				// The data access layer reports failures through ErroMessage, which is turned into
				// an exception here.
				if(myDA.ErroMessage.Trim()  != "")
				{
					throw new Exception("获取数据信息失败。\n" + myDA.ErroMessage);
				}
			}
			catch(Exception error)
			{
				// Unlike ReadIndexToArray, failures reach the caller, and the finally block still
				// disposes the connection object.
				throw error;
			}
			finally
			{
				if(myDA !=null)
				{
					myDA.Dispose();
					myDA = null;
				}
			}
			return ds;
		}
		/// <summary>
		/// 按地区对汇总数据进行计算的辅助类
		/// </summary>
		class MyXTable
		{
			private DataTable _dt = null;			//DataTable
			private int _jbh = 0;					//级别号
			private string _dqdm = string.Empty;	//地区代码

			public MyXTable(DataTable dt ,int JBH)
			{
				_dt = dt;
				_jbh = JBH;
			}
			
			public void SetDQDM(string dqdm)
			{
				// Stored as a ready-made suffix beginning with " and", which every filter below
				// appends. It must be set before each region's calls, or the sums cover every row.
				_dqdm = " and trim(dqdm)='" + dqdm.Trim().Replace("'", "''") + "'";
			}
			private decimal ToDecimal(object o ,ref bool notIsNull)
			{
				// DataTable.Compute returns DBNull for a SUM over no matching rows, so the value
				// becomes 0 and the flag false.
				if(o == null || o == DBNull.Value)
				{
					notIsNull = false;
					return 0;
				}
				notIsNull = true;
				
				return Convert.ToDecimal(o);
			}
			//财政供款收入
			//200501
			public decimal r2(string aFieldName ,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				if(_jbh == 1)
				{
					// In DataTable expressions "*" is a wildcard, so "like '*1'" matches LSGX
					// values ending in 1.
					return ToDecimal(_dt.Compute(exp ,"fl='2' and lsgx like '*1'" + _dqdm) ,ref notIsNull);
				}
				else
				{
					return ToDecimal(_dt.Compute(exp ,"lsgx='11'"+ _dqdm) ,ref notIsNull);
				}
			}

			//行政管理单位收入
			//200602
			public decimal r3(string aFieldName ,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				if(_jbh == 1)
				{
					return ToDecimal(_dt.Compute(exp ,"fl='3' and lsgx like '*1'" + _dqdm) ,ref notIsNull);
				}
				else
				{
					return ToDecimal(_dt.Compute(exp ,"lsgx='21'"+ _dqdm) ,ref notIsNull);
					
				}
			}

			//行政管理单位补助+财政供款
			//200603
			public decimal ex_2(string aFieldName ,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				if(_jbh == 1)
				{
					// fl is compared with the number 1 rather than the string '1'.
					return ToDecimal(_dt.Compute(exp ,"(lsgx='11' or lsgx='21') and fl=1" + _dqdm) ,ref notIsNull);
				}
				else
				{
					return ToDecimal(_dt.Compute(exp ,"(lsgx='11' or lsgx='21')" + _dqdm) ,ref notIsNull);
				}
			}

			//行政管理单位补助
			//20060501
			public decimal r5(string aFieldName ,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				
				if(_jbh == 1)
				{
					return ToDecimal(_dt.Compute(exp ,"fl='2'"+ _dqdm) ,ref notIsNull);
				}
				else
				{
					return ToDecimal(_dt.Compute(exp ,"lsgx='1'"+ _dqdm) ,ref notIsNull);
				}				
			}

			//事业单位补助
			//20060502
			public decimal r6(string aFieldName ,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				if(_jbh == 1)
				{
					return ToDecimal(_dt.Compute(exp ,"fl='3'"+ _dqdm) ,ref notIsNull);
				}
				else
				{
					return ToDecimal(_dt.Compute(exp ,"lsgx='2'"+ _dqdm) ,ref notIsNull);
				}
			}

			//收支相抵差额
			//20050514
			public decimal r8(string aFieldName ,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				return ToDecimal(_dt.Compute(exp ,"lsgx='14'"+ _dqdm) ,ref notIsNull);
			}

			//本年结余补亏(A)
			//20050515
			public decimal r9(string aFieldName,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				return ToDecimal(_dt.Compute(exp ,"lsgx='24'"+ _dqdm) ,ref notIsNull);
			}

			//上年结转补亏(A)
			//20050516
			public decimal r10(string aFieldName ,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				return ToDecimal(_dt.Compute(exp ,"lsgx='25'"+ _dqdm) ,ref notIsNull);
			}				
		
			//行补(B) 
			//20050707
			public decimal ex_1(string aFieldName,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				if(_jbh == 1)
				{
					// Level 1 uses the first character of the code plus FL = 1, level 2 uses the
					// first character alone, and level 3 uses the full codes 14, 24 and 25.
					return ToDecimal(_dt.Compute(exp ,"(lsgx='1' or lsgx='2') and fl=1"+ _dqdm) ,ref notIsNull);
				}
				else if(_jbh ==2)
				{
					return ToDecimal(_dt.Compute(exp ,"(lsgx='1' or lsgx='2')"+ _dqdm) ,ref notIsNull);
				}
				else
				{
					
					return ToDecimal(_dt.Compute(exp ,"(lsgx='14' or lsgx='24' or lsgx='25')"+ _dqdm) ,ref notIsNull);
				}	
			}

			public decimal ex(string aFieldName,string filter,ref bool notIsNull)
			{
				string exp = "SUM(" + aFieldName+ ")";
				// The caller's filter must be a non-empty expression, because the region suffix
				// begins with " and".
				return ToDecimal(_dt.Compute(exp ,filter+ _dqdm) ,ref notIsNull);
			}
		}
	}
}
