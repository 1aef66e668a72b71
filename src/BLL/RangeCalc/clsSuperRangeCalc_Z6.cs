/*
 * Builds and merges super range-list reports by income category. The constructor fixes year, root
 * region, management level and a PDQDM filter. SetupRD then calls FillIndex to lay out one header
 * entry per list key and region, and FillExtro to query the yearly JB summary tables and compute
 * one extra value per row through MyXTable's DataTable.Compute filters. Calc(rds) later merges two
 * or three already computed clsReportData objects cell by cell into the first one, and database
 * access goes through OleDataAcc in ReadIndexToArray and GetDataSet.
 */
using System;
using System.Collections;
using System.Data;

using CommonLib;
using DataAcc;
using BLL.RangeCalc.Explain;

namespace BLL.RangeCalc
{
	/// <summary>
	/// 清册超级计算
	/// </summary>
	public class clsSuperRangeCalc_Z6:ISuperRangeCalc
	{
		/// <summary>
		/// Wraps one grouped result table and sums a named column over rows chosen by a filter;
		/// _jbh picks which filter each method uses, and the region clause from SetDQDM is appended
		/// to every filter, so it must be set again before each row's sums.
		/// </summary>
		class MyXTable
		{
			DataTable _dt ;
			int _jbh=0;
			string _dqdm = string.Empty;
			public MyXTable(DataTable dt,int JBH)
			{
				_dt = dt;
				_jbh = JBH ;
			}

			public void SetDQDM(string dqdm)
			{
				// Replaces the previous region clause rather than adding to it; doubling single
				// quotes keeps a quote inside the string literal, so O'1 becomes 'O''1'.
				this._dqdm = " and trim(dqdm)='" + dqdm.Trim().Replace("'","''") + "'";
			}
			
			/// <summary>
			/// Compute returns DBNull when no row matches, which yields 0 with notIsNull false; any
			/// other value is converted and marks the sum as present.
			/// </summary>
			private decimal ToDecimal(object o,ref bool notIsNull)
			{
				if(o==null || o==System.DBNull.Value)
				{
					notIsNull = false;
					return 0;
				}
				notIsNull = true;				
				return Convert.ToDecimal(o);
			}

			public decimal r2(string aFieldName,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				// With _jbh 1 rows are chosen by fl and an lsgx ending in 1, the * being the
				// DataTable LIKE wildcard; otherwise by an exact lsgx code.
				if(_jbh==1)
				{
					return ToDecimal(_dt.Compute(ss,"fl='2' and lsgx like '*1'" + this._dqdm),ref notIsNull);
				}
				return ToDecimal(_dt.Compute(ss,"lsgx='11'" + this._dqdm),ref notIsNull);
			}

			public decimal r3(string aFieldName,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				if(_jbh==1)
				{
					return ToDecimal(_dt.Compute(ss,"fl='3' and lsgx like '*1'" + this._dqdm),ref notIsNull);
				}
				return ToDecimal(_dt.Compute(ss,"lsgx='21'" + this._dqdm),ref notIsNull);
			}

			public decimal ex_2(string aFieldName,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				if(_jbh==1)
				{
					return ToDecimal(_dt.Compute(ss,"(lsgx='11' or lsgx='21') and fl=1" + this._dqdm),ref notIsNull);
				}
				return ToDecimal(_dt.Compute(ss,"(lsgx='11' or lsgx='21')" + this._dqdm),ref notIsNull);
			}

			/// <summary>
			/// When _jbh is not 1, r5 and r6 match the one-character codes 1 and 2, unlike r2 and
			/// r3, which match 11 and 21.
			/// </summary>
			public decimal r5(string aFieldName,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				if(_jbh==1)
				{
					return ToDecimal(_dt.Compute(ss,"fl='2'" + this._dqdm),ref notIsNull);
				}
				return ToDecimal(_dt.Compute(ss,"lsgx='1'" + this._dqdm),ref notIsNull);
			}

			public decimal r6(string aFieldName,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				if(_jbh==1)
				{
					return ToDecimal(_dt.Compute(ss,"fl='3'" + this._dqdm),ref notIsNull);
				}
				return ToDecimal(_dt.Compute(ss,"lsgx='2'" + this._dqdm),ref notIsNull);
			}

			/// <summary>
			/// r8, r9 and r10 ignore _jbh and match lsgx 14, 24 and 25 respectively.
			/// </summary>
			public decimal r8(string aFieldName,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				return ToDecimal(_dt.Compute(ss,"lsgx='14'" + this._dqdm),ref notIsNull);
			}

			public decimal r9(string aFieldName,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				return ToDecimal(_dt.Compute(ss,"lsgx='24'" + this._dqdm),ref notIsNull);
			}

			public decimal r10(string aFieldName,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				return ToDecimal(_dt.Compute(ss,"lsgx='25'" + this._dqdm),ref notIsNull);
			}

			/// <summary>
			/// FillExtro calls ex_1 with one table per _jbh value: 1 adds fl=1 to lsgx 1 or 2, 2
			/// takes lsgx 1 or 2 alone, any other value takes 14, 24 or 25; a region whose f1 sums
			/// are 3, 4 and 5 across the three tables gets extra 12.
			/// </summary>
			public decimal ex_1(string aFieldName,ref bool notIsNull)
			{

				string ss = "SUM(" + aFieldName + ")";
				if(_jbh==1)
				{
					return ToDecimal(_dt.Compute(ss,"(lsgx='1' or lsgx='2') and fl=1" + this._dqdm),ref notIsNull);
				}
				else if(_jbh==2)
				{
					return ToDecimal(_dt.Compute(ss,"(lsgx='1' or lsgx='2')" + this._dqdm),ref notIsNull);
				}
				else
				{
					return ToDecimal(_dt.Compute(ss,"(lsgx='14' or lsgx='24' or lsgx='25')" + this._dqdm),ref notIsNull);
				}
			}
			
			/// <summary>
			/// The caller's filter must be a complete DataTable expression, since the region clause
			/// is joined after it beginning with and.
			/// </summary>
			public decimal ex(string aFieldName,string filter,ref bool notIsNull)
			{
				string ss = "SUM(" + aFieldName + ")";
				return ToDecimal(_dt.Compute(ss,filter+this._dqdm),ref notIsNull);
			}
		}

		//报表名
		private string _bName = string.Empty;
		//年份
		private string _year = string.Empty;
		//管理级次
		private int _gljc = 0;
		//当前地区代码
		private string _dqdm = string.Empty;
		//清册种类
		private enumListType _listType = enumListType.ShouRuLeiBie_Main;
		//报表标题项
		public string[] _repNames = null;
		//计算对象数组
		private clsReportData[] _rds = null;
		//汇总方式
		private string _dqdmFilter = string.Empty;
		/// <summary>
		/// Stores the settings and builds _dqdmFilter, the PDQDM condition shared by FillIndex and
		/// FillExtro. With root 00 and aGLJC 1 it pads 8 zeros, keeping codes of length up to 2 or
		/// ending in eight zeros; with root 11 and aGLJC 1 it keeps codes starting with 11 that
		/// have length up to 4 or end in six zeros.
		/// </summary>
		public clsSuperRangeCalc_Z6(string aBName,string aYear,string aRootDQDM,	enumListType aListType,int aGLJC,enumQSLX aQSLX,clsReportData[] rds,string[] repname)
		{
			this._bName = aBName;
			this._year = aYear;
			// Trimmed once here because _dqdm.Length below counts the root's characters; trailing
			// spaces would shift the lengths and zero counts.
			this._dqdm = aRootDQDM.Trim();
			this._gljc = aGLJC;
			this._listType = aListType;
			this._rds = rds;
			this._repNames = repname;

			if(this._dqdm == "00")
			{
				System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
				// The zero count is 8 - (gljc - 1) * 2; a gljc above 4 makes it negative, and
				// Append then throws ArgumentOutOfRangeException.
				sb2.Append('0', 8 - (this._gljc - 1) * 2);
				this._dqdmFilter = " (LEN(RTRIM(PDQDM))<=" + (this._gljc * 2).ToString() + " OR PDQDM LIKE '%" + sb2.ToString() + "') ";
			}
			else
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append('0', 8 - (this._dqdm.Length + (this._gljc - 1) * 2));
				this._dqdmFilter = " PDQDM LIKE '" + this._dqdm.Replace("'", "''") + "%' AND (LEN(RTRIM(PDQDM))<=" + (this._dqdm.Length + this._gljc * 2).ToString() + " OR PDQDM LIKE '%" + sb.ToString() + "') ";
			}
		}

		/// <summary>
		/// 将查询结果添加到strKeyAry、strCaptionAry、strSuperLinkAry
		/// </summary>
		/// <param name="strSql">SQL</param>
		/// <param name="aKey"></param>
		/// <param name="aCaption"></param>
		/// <param name="aDQDM"></param>
		private void ReadIndexToArray(string strSql,ArrayList aKey,ArrayList aCaption,ArrayList aDQDM)
		{
			// Each row adds its first column to aKey, its second to aCaption (or 全国 when the key
			// is 00) and its third to aDQDM, so the three lists stay aligned by position; an error
			// goes to clsManageException and keeps the rows read so far.
			OleDataAcc odda = null;
			System.Data.IDataReader dr = null;
			string temp = string.Empty;
			try
			{
				
				odda = new OleDataAcc(ConstString.GetConnectString());
				dr = odda.GetDataReader(strSql);
				while(dr.Read())
				{
					temp = dr.GetString(0).Trim();
					aKey.Add(temp);
					if(temp.Length==2 && temp=="00")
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
			catch(Exception e)
			{
				clsManageException.ManageException(e);
			}
			finally
			{
				if(dr!=null)
				{
					dr.Close();
					dr.Dispose();
					dr = null;
				}
				if(odda != null)
				{
					odda.Dispose();
					odda = null;
				}
			}
		}

		/// <summary>
		/// 填充报表头
		/// </summary>
		/// <param name="key"></param>
		/// <param name="caption"></param>
		/// <param name="index"></param>
		private void FillIndex(out string[] key ,out string[] caption,out int[] index,out string[] dqdm)
		{
			string strAll = string.Empty;
			key = null;
			caption = null;
			index = null;
			dqdm = null;

			// Level 0 runs no query and lists only the root region, captioned through
			// clsDQExplain.
			if(this._gljc >0)
			{
				strAll = "SELECT PDQDM,PMC,PDQDM FROM T_DQ_" + this._year + " WHERE (" + this._dqdmFilter + ") ORDER BY PDQDM";
			}
			ArrayList l_DQ = new ArrayList();
			ArrayList l_Name = new ArrayList();
			ArrayList l_DQDM = new ArrayList();
			if(strAll.Length>0)
			{
				ReadIndexToArray(strAll,l_DQ,l_Name,l_DQDM);
			}
			ArrayList l_Key = new ArrayList();
			ArrayList l_Caption = new ArrayList();
			ArrayList l_Dqdm = new ArrayList();

			//计算前面的项
			bool isMain = (this._listType == enumListType.ShouRuLeiBie_Main);

			// Only ShouRuLeiBie_Main selects the main key list; every other list type uses the
			// attached one.
			clsSRLBListInfo listInfo = clsSRLBListInfo.GetSRLBListInfo(isMain);

			// Entries are key-major: entry i * regionCount + j pairs key i with region j, so 2
			// keys and 3 regions give 6 entries, and entry 4 is the second key with the second
			// region.
			if(this._gljc>0)
			{
				index = new int[listInfo.GetKeyCount() * l_DQ.Count];
				for(int i = 0; i< listInfo.GetKeyCount();i++)
				{
					for(int j=0;j<l_DQ.Count;j++)
					{
						l_Key.Add(listInfo.GetKeyAt(i).Index.ToString());
						l_Caption.Add(l_Name[j].ToString());
						l_Dqdm.Add(l_DQ[j].ToString());

						index[i*l_DQ.Count + j ] = listInfo.GetKeyAt(i).Index;
					}
				}
			}
			else
			{
				index = new int[listInfo.GetKeyCount()];
				clsDQExplain dqExplain = new clsDQExplain(this._year);
				string dqMC = dqExplain.GetExplainByCode(this._dqdm);

				for(int i = 0; i< listInfo.GetKeyCount();i++)
				{
					l_Key.Add(listInfo.GetKeyAt(i).Index.ToString());
					l_Caption.Add(dqMC);
					l_Dqdm .Add(this._dqdm);
					index[i] = listInfo.GetKeyAt(i).Index;
				}
			}

			key = (string[])l_Key.ToArray(typeof(string));
			caption = (string[])l_Caption.ToArray(typeof(string));
			dqdm = (string[])l_Dqdm.ToArray(typeof(string));
		}

		/// <summary>
		/// Returns one ",SUM(field) AS introName" term for each field clsJBExplain lists for the
		/// table, each starting with a comma so it can follow the grouping columns directly;
		/// T_JB1_2 and T_JB2_2 also get a PJYSR_ZC sum.
		/// </summary>
		private string BuildSumField(string aTableName)
		{
			clsJBExplain expl = new clsJBExplain(this._year);
			System.Text.StringBuilder strSql = new System.Text.StringBuilder();
			string[] fields = expl.GetFieldsByTableName(aTableName);
			foreach(string field in fields)
			{
				strSql.Append(",SUM(").Append(field).Append(") AS ");
				strSql.Append(expl.GetIntroNameByFieldName(aTableName,field));
			}
			if(aTableName=="T_JB1_2" || aTableName=="T_JB2_2")
			{
				strSql.Append(",SUM(PJYSR_ZC) AS PJYSR_ZC");
			}
			return strSql.ToString();
		}

		/// <summary>
		/// For each header row, sums column f1 from every source table under that row's region and
		/// records whether any sum was non-null; extra and notIsNull each receive a single
		/// two-dimensional array of i rows and one column.
		/// </summary>
		private void FillExtro(string[] key,string[] dqdm,out ArrayList extra,out ArrayList notIsNull)
		{
			extra = new ArrayList();
			notIsNull = new System.Collections.ArrayList();
			int i = 1;
			int colCount = 0;
			if(this._listType == enumListType.ShouRuLeiBie_Main)
			{
				colCount = 18;
			}
			else
			{
				colCount = 16;
			}
			// i is the header length divided by 18 for the main list or 16 otherwise; with 18 keys
			// and 2 regions, 36 / 18 gives 2, and because FillIndex orders entries key-major,
			// dqdm[0] and dqdm[1] are the two regions of the first key block.
			i = key.Length / colCount;
			string filter = string.Empty;
			// Level 0 reads only the root region's rows; otherwise the constructor's filter is
			// reused so the queried regions match the header.
			if(this._gljc==0)
			{
				filter = " WHERE PDQDM = '" + this._dqdm.Trim().Replace("'","''") + "' ";
			}
			else
			{
				filter = " WHERE (" + this._dqdmFilter + ")";
			}
			string[] strSQLs = null;
			string[] sourceTables ;
			DataSet ds = null;
			bool isMain = (this._listType == enumListType.ShouRuLeiBie_Main);
			clsSRLBListInfo listInfo = clsSRLBListInfo.GetSRLBListInfo(isMain);
			// The main list reads three tables, grouping a and b by the first lsgx character and c
			// by the full code; the other list reads two tables grouped by the full code. Results
			// are later taken by table position.
			if(this._listType == enumListType.ShouRuLeiBie_Main)
			{
				strSQLs = new string[3];
				sourceTables = new string[3];
				strSQLs[0] = "SELECT PDQDM AS DQDM,PFL AS FL,LEFT(PLSGXDM,1) AS LSGX" + 
					this.BuildSumField("T_JB1_2") + 
					" FROM T_JB1_2S_" + this._year + filter +
					" GROUP BY PDQDM,PFL,LEFT(PLSGXDM,1)";
				sourceTables[0] = "a";
				strSQLs[1] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + 
					this.BuildSumField("T_JB2_2") + 
					" FROM T_JB2_2S_" + this._year + filter +
					" GROUP BY PDQDM,LEFT(PLSGXDM,1)";
				sourceTables[1] = "b";
				strSQLs[2] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + 
					this.BuildSumField("T_JB3_2") + 
					" FROM T_JB3_2S_" + this._year + filter +
					" GROUP BY PDQDM,PLSGXDM";
				sourceTables[2] = "c";
			}
			else
			{
				strSQLs = new string[2];
				sourceTables = new string[2];
				strSQLs[0] = "SELECT PDQDM AS DQDM,PFL AS FL,PLSGXDM AS LSGX" + 
					this.BuildSumField("T_JB1_2") + 
					" FROM T_JB1_2S_" + this._year + filter +
					" GROUP BY PDQDM,PFL,PLSGXDM";
				sourceTables[0] = "a";
				strSQLs[1] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + 
					this.BuildSumField("T_JB2_2") + 
					" FROM T_JB2_2S_" + this._year + filter +
					" GROUP BY PDQDM,PLSGXDM";
				sourceTables[1] = "b";
			}
				
			bool notIsNull1 = false;
			bool notIsNull2 = false;
			bool notIsNull3 = false;		
			ds = this.GetDataSet(strSQLs,sourceTables);
			//除数
			MyXTable mtap = new MyXTable(ds.Tables[0],1);
			MyXTable mtab = new MyXTable(ds.Tables[1],2);
			decimal[,] extraDatas = new decimal[i,1];
			bool[,] notIsNullA = new bool[i,1];

			if(this._listType == enumListType.ShouRuLeiBie_Main)
			{
				MyXTable mtc = new MyXTable(ds.Tables[2],3);

				for(int j=0;j<i;j++)
				{
					mtap.SetDQDM(dqdm[j]);
					mtab.SetDQDM(dqdm[j]);
					mtc.SetDQDM(dqdm[j]);
					// Each call overwrites its flag, so the OR on the next line reflects only this
					// row's sums.
					extraDatas[j,0] = mtap.ex_1("f1",ref notIsNull1) + mtab.ex_1("f1",ref notIsNull2) + mtc.ex_1("f1",ref notIsNull3);
					notIsNullA[j,0] = notIsNull1 | notIsNull2 | notIsNull3;
				}
			}
			else
			{
				for(int j=0;j<i;j++)
				{
					mtap.SetDQDM(dqdm[j]);
					mtab.SetDQDM(dqdm[j]);

					// ex_2 treats only _jbh 1 specially, so table b uses the plain lsgx 11 or 21
					// filter.
					extraDatas[j,0] = mtap.ex_2("f1",ref notIsNull1) + mtab.ex_2("f1",ref notIsNull2);
					notIsNullA[j,0] = notIsNull1 | notIsNull2;
				}
			}
			extra.Add(extraDatas);
			notIsNull.Add(notIsNullA);
			ds.Dispose();
			ds = null;
		}

		/// <summary>
		/// 超级计算
		/// </summary>
		/// <returns></returns>
		public clsReportData Calc()
		{
			// Always returns null; merged results come from Calc(rds).
			return null;
		}
		/// <summary>
		/// 超级清册跨地区计算
		/// </summary>
		/// <param name="rds">共两个，依次为跨年地区及整个地区</param>
		/// <returns></returns>
		public clsReportData Calc(clsReportData[] rds)
		{
			// Dispatches on rds: a null or row-less first report gives null, exactly two reports
			// go to Calc_1, a null third report goes to Calc_2, and otherwise all three are summed
			// here. The other reports' arrays are indexed with rds[0]'s dimensions.
			this._rds = rds;
			if(rds[0]==null)
			{
				return null;
			}
			if(_rds[0].GetDataRowCount()==0)
			{
				return null;
			}
			if(_rds.Length==2)
			{
				return this.Calc_1();
			}
			if(_rds[2]==null)
			{
				return this.Calc_2();
			}
			object[,] rdData0 = _rds[0].TempDatas;
			object[,] extraData0 = _rds[0].GetExtraValues(0);
			object[,] rdData1 = _rds[1].TempDatas;
			object[,] extraData1 = _rds[1].GetExtraValues(0);
			object[,] rdData2 = _rds[2].TempDatas;
			object[,] extraData2 = _rds[2].GetExtraValues(0);
			object[] v0 = _rds[0].GetExtra();
			object[] v1 = _rds[1].GetExtra();
			object[] v2 = _rds[2].GetExtra();
			bool[,] notNull0 = _rds[0].GetIsNotNull();
			bool[,] notNull1 = _rds[1].GetIsNotNull();
			bool[,] notNull2 = _rds[2].GetIsNotNull();
			int rows= rdData0.GetLength(0);
			int cols = rdData0.GetLength(1);
			decimal[,] temp = new decimal[rdData0.GetLength(0),rdData0.GetLength(1)];
			for(int i=0;i<rows;i++)
			{
				for(int j=0;j<cols;j++)
				{
					temp[i,j] = 0;
					// A null cell counts as 0, so cells of 10, null and 5 give 15.
					if( rdData0[i,j] != null)
					{
						temp[i,j] += Convert.ToDecimal(rdData0[i,j]);
					}
					if( rdData1[i,j] != null)
					{						
						temp[i,j] += Convert.ToDecimal(rdData1[i,j]);
					}
					if( rdData2[i,j] != null)
					{						
						temp[i,j] += Convert.ToDecimal(rdData2[i,j]);
					}
				}
			}
			for(int i=0;i<notNull0.GetLength(0);i++)
			{
				for(int j=0;j<notNull0.GetLength(1);j++)
				{
					// A cell is flagged non-null when any input flags it, so a cell empty only in
					// rds[0] still shows as present.
					notNull0[i,j] = notNull0[i,j] | notNull1[i,j] | notNull2[i,j];
				}
			}
			// The sums go back into rds[0], whose extras are cleared and whose header info is
			// reset to this calculator's name, year, root region and level while its own QSLX is
			// kept; rds[0] itself is returned.
			_rds[0].SetDatas(temp);
			_rds[0].SetIsNotNull(notNull0);
			_rds[0].SetExtra(new ArrayList(),new ArrayList());
			_rds[0].SetReportDataInfo(_bName,_year,_dqdm,_gljc,_rds[0].QSLX);
			return _rds[0];
		}

		/// <summary>
		/// 只有一块数据计算方法
		/// </summary>
		/// <returns></returns>
		private clsReportData Calc_2()
		{
			// Merges rds[0] and rds[1] exactly as Calc_1 does; Calc(rds) uses it when a third
			// entry exists but is null.
			object[,] rdData0 = _rds[0].TempDatas;
			object[,] extraData0 = _rds[0].GetExtraValues(0);
			object[,] explain0 = _rds[0].GetExplain();
			object[,] explainEx0 = _rds[0].GetExplainEx();
			object[,] rdData1 = _rds[1].TempDatas;
			object[,] extraData1 = _rds[1].GetExtraValues(0);
			object[,] explain1 = _rds[1].GetExplain();
			object[,] explainEx1 = _rds[1].GetExplainEx();
			object[] v0 = _rds[0].GetExtra();
			object[] v1 = _rds[1].GetExtra();
			bool[,] notNull0 = _rds[0].GetIsNotNull();
			bool[,] notNull1 = _rds[1].GetIsNotNull();
			int rows= rdData0.GetLength(0);
			int cols = rdData0.GetLength(1);
			decimal[,] temp = new decimal[rdData0.GetLength(0),rdData0.GetLength(1)];
			for(int i=0;i<rows;i++)
			{
				for(int j=0;j<cols;j++)
				{
					temp[i,j] = 0;
					if( rdData0[i,j] != null)
					{
						temp[i,j] += Convert.ToDecimal(rdData0[i,j]);
					}
					if( rdData1[i,j] != null)
					{						
						temp[i,j] += Convert.ToDecimal(rdData1[i,j]);
					}
				}
			}
			for(int i=0;i<notNull0.GetLength(0);i++)
			{
				for(int j=0;j<notNull0.GetLength(1);j++)
				{
					notNull0[i,j] = notNull0[i,j] | notNull1[i,j];
				}
			}

			_rds[0].SetDatas(temp);
			_rds[0].SetIsNotNull(notNull0);
			_rds[0].SetExtra(new ArrayList(),new ArrayList());
			_rds[0].SetReportDataInfo(_bName,_year,_dqdm,_gljc,_rds[0].QSLX);
			return _rds[0];
		}
		/// <summary>
		/// 合并两块数据
		/// </summary>
		/// <returns></returns>
		public clsReportData Calc_1()
		{
			// Adds rds[1] into rds[0] cell by cell, treating null cells as 0 and ORing the
			// non-null flags, then stores the result in rds[0] and returns it.
			object[,] rdData0 = _rds[0].TempDatas;
			object[,] extraData0 = _rds[0].GetExtraValues(0);
			object[,] rdData1 = _rds[1].TempDatas;
			object[,] extraData1 = _rds[1].GetExtraValues(0);
			object[] v0 = _rds[0].GetExtra();
			object[] v1 = _rds[1].GetExtra();
			bool[,] notNull0 = _rds[0].GetIsNotNull();
			bool[,] notNull1 = _rds[1].GetIsNotNull();
			int rows= rdData0.GetLength(0);
			int cols = rdData0.GetLength(1);
			decimal[,] temp = new decimal[rdData0.GetLength(0),rdData0.GetLength(1)];
			for(int i=0;i<rows;i++)
			{
				for(int j=0;j<cols;j++)
				{
					temp[i,j] = 0;
					if( rdData0[i,j] != null)
					{
						temp[i,j] += Convert.ToDecimal(rdData0[i,j]);
					}
					if( rdData1[i,j] != null)
					{						
						temp[i,j] += Convert.ToDecimal(rdData1[i,j]);
					}
				}
			}
			for(int i=0;i<notNull0.GetLength(0);i++)
			{
				for(int j=0;j<notNull0.GetLength(1);j++)
				{
					notNull0[i,j] = notNull0[i,j] | notNull1[i,j];
				}
			}

			_rds[0].SetDatas(temp);
			_rds[0].SetIsNotNull(notNull0);
			_rds[0].SetExtra(new ArrayList(),new ArrayList());
			_rds[0].SetReportDataInfo(_bName,_year,_dqdm,_gljc,_rds[0].QSLX);
			return _rds[0];
		}

		/// <summary>
		/// 填充清册
		/// </summary>
		/// <param name="rd"></param>
		public void SetupRD(clsReportData rd)
		{
			// FillIndex must run first because FillExtro takes its row count and regions from the
			// key and dqdm arrays; rd receives null for the first two SetInfo arguments, then the
			// extra arrays and two empty lists.
			string[] key;
			string[] caption;
			int[] index ;
			string[] dqdm ;

			FillIndex(out key,out caption,out index ,out dqdm);
			ArrayList extra;
			ArrayList notIsNull ;	
			FillExtro(key,dqdm,out extra,out notIsNull);
			rd.SetInfo(null,null,extra,notIsNull,new ArrayList(),new ArrayList());
		}

		/// <summary>
		/// 是否要运算
		/// </summary>
		/// <returns></returns>
		public bool IsYunSuan()
		{
			// Always true, so this calculator is always run.
			return true;
		}

		/// <summary>
		/// 取报表头标题
		/// </summary>
		/// <returns></returns>
		public string[] GetRepNames()
		{
			// Returns the array given to the constructor itself, not a copy.
			return this._repNames;
		}

		#region 取数据源集
		/// <summary>
		/// 取数据源集
		/// </summary>
		/// <param name="strSQLs"></param>
		/// <param name="strTableNames"></param>
		/// <returns></returns>
		private DataSet GetDataSet(string[] strSQLs,string[] strTableNames)
		{
			// Runs all queries through one OleDataAcc and names the tables after strTableNames; a
			// non-blank ErroMessage is raised as an exception that reaches the caller, and the
			// OleDataAcc is disposed either way.
			DataSet aDataSet = null;
			OleDataAcc odda = null;
			try
			{
				odda = new OleDataAcc(ConstString.GetConnectString());
				aDataSet = odda.GetDataSet(strSQLs,strTableNames);
				if(odda.ErroMessage.Trim()!="")
				{
					throw new Exception("获取数据信息失败。\n" + odda.ErroMessage);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				if(odda!= null)
				{
					odda.Dispose();
					odda = null;
				}
			}
			return aDataSet;
		}
		#endregion

	}
}
