/*
 * Maps the base-table fields of one year between field names, P_GSFH names and explanation text.
 * The constructor first builds that year's list of table names and then loads every row whose
 * P_JBMC starts with J, sorted by P_JBMC, into one shared array. While reading, it records where
 * each table's run of rows begins and ends. Every lookup resolves a table name to an index, then
 * scans only that table's row range, so the row order and the table arrays must agree.
 */
using System;
using System.Text.RegularExpressions;
using CommonLib;
using DataAcc;
using System.Windows.Forms;
using System.Data;
namespace BLL.RangeCalc.Explain
{
	/// <summary>
	/// 基表代码开始解释
	/// </summary>
	public class clsJBExplain
	{

		#region 构造函数

		/// <param name="aYear">数据库名</param>
		public clsJBExplain(string aYear)
		{
			// InitArrayList must run first, because LoadInfo writes into the position arrays it
			// allocates and sizes for the year.
			InitArrayList(aYear);
			LoadInfo(aYear);
		}

		#endregion

		#region 私有变量


		/// <summary>
		/// 保存项目的完整解释
		/// </summary>
		private string[,] _info = null;

		/// <summary>
		/// 各个基表的名称
		/// </summary>
		private string[] _tableName = null;


		/// <summary>
		/// 各个基表名称的代码
		/// </summary>
		private string[] _tableCode = null;


		/// <summary>
		/// 基表的名称全称，用来界面显示
		/// </summary>
		private string[] _tableNameStr = null;

		/// <summary>
		/// 记录每个基表开始位置
		/// </summary>
		private int[] _beginPosition = null;

		/// <summary>
		/// 记录每个基表结束位置
		/// </summary>
		private int[] _endPosition = null;
		#endregion

		#region 私有函数

		/// <param name="aYear">数据库名</param>
		private void LoadInfo(string aYear)
		{
			OleDataAcc oda = null;
			IDataReader idr = null;


			//检查内存是否释放，如果没有释放直接返回。

			if (_info != null)
			{
				return;
			}

			// The year is joined into table names, so a value with characters other than letters,
			// digits or underscores leaves _info null and every table empty.
			if (aYear != null && !Regex.IsMatch(aYear, "^[A-Za-z0-9_]*$"))
			{
				return;
			}

			int i = 0;
			int j = 0;
			int k = 0;

			try
			{
				object o = null;
				
				oda = new OleDataAcc(ConstString.GetConnectString());
				
				// The count uses the same J% filter as the read query, so the array is sized for
				// exactly the rows that will be read.
				o = oda.GetOnlyOneValue("SELECT COUNT(0) FROM T_JBZDDY_" + aYear + " WHERE P_JBMC LIKE 'J%'");

				// A null count leaves _info allocated as null, and the table lookups then find nothing.
				if (o==null)
				{
					return;
				}

				i = Convert.ToInt32(o);

				// Column 0 is the P_JBMC table code and column 1 the P_ZDMC explanation text.
				// Column 2 is the P_ZDDM field name and column 3 the P_GSFH name.
				_info = new string[i,4];
				// The last table always ends at the final row, since no later change of table code
				// can close its run.
				_endPosition[_endPosition.Length-1] = i-1;

				// ORDER BY P_JBMC keeps each table's rows together. The k-th group is stored at
				// table index k, so lookups line up only when the sorted groups follow the order
				// of _tableName with no table absent.
				string sql = "SELECT P_JBMC,P_ZDMC,P_ZDDM,P_GSFH FROM T_JBZDDY_" + aYear + "  WHERE P_JBMC LIKE 'J%' ORDER BY P_JBMC";

				idr = oda.GetDataReader(sql);

				bool bb = idr.Read();


				while (bb)
				{
					_info[j,0] = idr.GetString(0).Trim();
					_info[j,1] = idr.GetString(1).Trim();
					_info[j,2] = idr.GetString(2).Trim();
					_info[j,3] = idr.GetString(3).Trim();
					// A change of table code closes the previous run at j-1 and opens the next
					// table at j. Example: codes J1_1, J1_1, J1_2 set _endPosition[0]=1,
					// _beginPosition[1]=2 and k=1.
					if (j!= 0)
					{
						if (_info[j,0] != _info[j-1,0])
						{
							_endPosition[k] = j - 1;
							_beginPosition[k+1] = j;
							k++;
						}
					}
					j ++;
					bb = idr.Read();
				}
			}
			catch (Exception ex)
			{
				// Errors are handed to clsManageException and the method returns normally, so a
				// failed load shows up later as empty lookup results.
				clsManageException.ManageException(ex);
			}
			finally
			{
				if (idr!=null)
				{
					idr.Close();
					idr.Dispose();
					idr = null;
				}
				if (oda != null)
				{
					oda.Dispose();
					oda = null;
				}
			}
		}

		#endregion

		#region 公共函数


		/// <summary>
		/// 释放内存
		/// </summary>
		public void FreeMem()
		{
			// LoadInfo is called only from the constructor, so after this the lookups that read
			// _info return "", -1 or null, and the index getters cannot be used. GetTableNameStr
			// still works.
			_info = null;
		}

		/// <summary>
		/// 根据基表名和指标进表拼音查找对应的位置
		/// </summary>
		/// <param name="aJBName"></param>
		/// <returns></returns>
		private int GetTableIndex(string aJBName)
		{
			int i = 0;

			// Matches full table names such as T_JB1_1, ignoring case. The J codes stored in
			// column 0 are not accepted here.
			for(i=0;i<_tableName.Length;i++)
			{
				if (_tableName[i].ToLower() == aJBName.ToLower())
				{
					return i;
				}
			}

			// -1 tells every caller that the table name is unknown for this year.
			return -1;

		}


		/// <summary>
		/// 获得该基表名称全称，用于显示
		/// </summary>
		/// <param name="aJBName"></param>
		/// <returns></returns>
		public string GetTableNameStr(string aJBName)
		{
			int i = GetTableIndex(aJBName);
			if (i== -1)
			{
				return "";
			}
			else
			{
				return _tableNameStr[i];
			}
		}


		/// <summary>
		/// 根据指标进表拼音查找字段名
		/// </summary>
		/// <param name="aJBName"></param>
		/// <param name="aIntroName"></param>
		/// <returns></returns>
		public string GetFieldNameByIntroName(string aJBName,string aIntroName)
		{
			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return "";
			}

			// Matches the P_GSFH name ignoring case, while the other name lookups compare exactly.
			// The first matching row wins.
			for(int i= _beginPosition[t];i<=_endPosition[t];i++)
			{
				if (_info[i,3].ToUpper() == aIntroName.ToUpper())
				{
					return _info[i,2];
				}
			}
			return "";		
		}


		/// <summary>
		/// 根据字段名查找指标进表拼音
		/// </summary>
		/// <param name="aJBName"></param>
		/// <param name="aFieldName"></param>
		/// <returns></returns>
		public string GetIntroNameByFieldName(string aJBName,string aFieldName)
		{
			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return "";
			}

			for(int i= _beginPosition[t];i<=_endPosition[t];i++)
			{
				
				// Exact, case-sensitive compare. If two rows in the table share a field name, the
				// first one wins.
				if (_info[i,2] == aFieldName)
				{

					return _info[i,3];
				}
			}
			
			return "";
		}


		/// <summary>
		/// 根据指标进表拼音查找指标解释
		/// </summary>
		/// <param name="aJBName"></param>
		/// <param name="aIntroName"></param>
		/// <returns></returns>
		public string GetExplainByIntroName(string aJBName,string aIntroName)
		{
			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return "";
			}
			// Case-sensitive match on the P_GSFH name, returning the explanation column.
			for(int i= _beginPosition[t];i<=_endPosition[t];i++)
			{
				if (_info[i,3] == aIntroName)
				{

					return _info[i,1];
				}
			}
			return "";
		}


		/// <summary>
		/// 根据指标进表拼音查找所在位置,用作保存到结构中调用
		/// </summary>
		/// <param name="aJBName"></param>
		/// <param name="aIntroName"></param>
		/// <returns></returns>
		public int GetIndexByIntorName(string aJBName,string aIntroName)
		{
			// Returns the absolute row in _info, not an offset within the table, so the result can
			// go straight to GetFieldNameByIndex or GetExplainByIndex.
			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return -1;
			}

			for(int i= _beginPosition[t];i<=_endPosition[t];i++)
			{
				if (_info[i,3] == aIntroName)
				{
					return i;
				}
			}
			return -1;
		}


		/// <summary>
		/// 根据位置查找字段名
		/// </summary>
		/// <param name="aIndex"></param>
		/// <returns></returns>
		public string GetFieldNameByIndex(int aIndex)
		{
			// There is no bounds or null check: the index should come from GetIndexByIntorName,
			// not be -1, and _info must be loaded.
			return _info[aIndex,2];
		}


		/// <summary>
		/// 根据位置查找解释
		/// </summary>
		/// <param name="aIndex"></param>
		/// <returns></returns>
		public string GetExplainByIndex(int aIndex)
		{
			return _info[aIndex,1];
		}


		/// <summary>
		/// 根据表名获得表的字段list
		/// </summary>
		/// <param name="aJBName"></param>
		/// <returns></returns>
		public string[] GetFieldsByTableName(string aJBName)
		{
			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return null;
			}

			// Both positions are inclusive. Example: begin 3 and end 7 give 5 fields, copied from
			// rows 3 to 7 into slots 0 to 4.
			int count = _endPosition[t] - _beginPosition[t] + 1;

			string[] fields = new string[count];

			for (int i=_beginPosition[t];i<_endPosition[t]+1;i++)
			{
				fields[i - _beginPosition[t]] = _info[i,2];
			}

			return fields;
		}

		#endregion

		/// <summary>
		/// 初始化基表结构
		/// </summary>
		/// <param name="aYear"></param>
		private void InitArrayList(string aYear)
		{
			// Each year gets its own table list: 2008 has 11 tables, 2009 adds the four _4 tables
			// for 14, and 2010, 2011 and any other value add three supplementary tables for 17.
			// Every list is in the same order as its code and display-name arrays. Positions start
			// with the first table at row 0 and every other entry at -1 until LoadInfo fills them.
			switch(aYear)
			{
				case "2011":
					_tableName = new string[17]
						{
							"T_JB1_1", 
							"T_JB1_2", 
							"T_JB1_3", 
							"T_JB1_4", 
							"T_JB2_1", 
							"T_JB2_2", 
							"T_JB2_3", 
							"T_JB2_4", 
							"T_JB3_1", 
							"T_JB3_2", 
							"T_JB3_3", 
							"T_JB3_4", 
							"T_JB4", 
							"T_JB5",
							"T_JBBC1", 
							"T_JBBC2", 
							"T_JBBC3"};

					_tableCode = new string[17]
						{
							"J1_1", 
							"J1_2", 
							"J1_3", 
							"J1_4", 
							"J2_1", 
							"J2_2", 
							"J2_3", 
							"J2_4", 
							"J3_1", 
							"J3_2", 
							"J3_3", 
							"J3_4", 
							"J4", 
							"J5",
							"JBBC1", 
							"JBBC2", 
							"JBBC3"};

					_tableNameStr = new string[17]
						{
							"基表1_1", 
							"基表1_2", 
							"基表1_3", 
							"基表1_4", 
							"基表2_1", 
							"基表2_2", 
							"基表2_3", 
							"基表2_4", 
							"基表3_1", 
							"基表3_2", 
							"基表3_3", 
							"基表3_4", 
							"基表4", 
							"基表5",
							"基补1", 
							"基补2", 
							"基补3"};
					_beginPosition = new int[17]{0,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					_endPosition = new int[17]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					break;
				case "2010":
					_tableName = new string[17]
						{
							"T_JB1_1", 
							"T_JB1_2", 
							"T_JB1_3", 
							"T_JB1_4", 
							"T_JB2_1", 
							"T_JB2_2", 
							"T_JB2_3", 
							"T_JB2_4", 
							"T_JB3_1", 
							"T_JB3_2", 
							"T_JB3_3", 
							"T_JB3_4", 
							"T_JB4", 
							"T_JB5",
							"T_JBBC1", 
							"T_JBBC2", 
							"T_JBBC3"};

					_tableCode = new string[17]
						{
							"J1_1", 
							"J1_2", 
							"J1_3", 
							"J1_4", 
							"J2_1", 
							"J2_2", 
							"J2_3", 
							"J2_4", 
							"J3_1", 
							"J3_2", 
							"J3_3", 
							"J3_4", 
							"J4", 
							"J5",
							"JBBC1", 
							"JBBC2", 
							"JBBC3"};

					_tableNameStr = new string[17]
						{
							"基表1_1", 
							"基表1_2", 
							"基表1_3", 
							"基表1_4", 
							"基表2_1", 
							"基表2_2", 
							"基表2_3", 
							"基表2_4", 
							"基表3_1", 
							"基表3_2", 
							"基表3_3", 
							"基表3_4", 
							"基表4", 
							"基表5",
							"基补1", 
							"基补2", 
							"基补3"};
					_beginPosition = new int[17]{0,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					_endPosition = new int[17]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					break;
				case "2009":
					_tableName = new string[14]
						{
							"T_JB1_1", 
							"T_JB1_2", 
							"T_JB1_3", 
							"T_JB1_4", 
							"T_JB2_1", 
							"T_JB2_2", 
							"T_JB2_3", 
							"T_JB2_4", 
							"T_JB3_1", 
							"T_JB3_2", 
							"T_JB3_3", 
							"T_JB3_4", 
							"T_JB4", 
							"T_JB5"};

					_tableCode = new string[14]
						{
							"J1_1", 
							"J1_2", 
							"J1_3", 
							"J1_4", 
							"J2_1", 
							"J2_2", 
							"J2_3", 
							"J2_4", 
							"J3_1", 
							"J3_2", 
							"J3_3", 
							"J3_4", 
							"J4", 
							"J5"};

					_tableNameStr = new string[14]
						{
							"基表1_1", 
							"基表1_2", 
							"基表1_3", 
							"基表1_4", 
							"基表2_1", 
							"基表2_2", 
							"基表2_3", 
							"基表2_4", 
							"基表3_1", 
							"基表3_2", 
							"基表3_3", 
							"基表3_4", 
							"基表4", 
							"基表5"};
					_beginPosition = new int[14]{0,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					_endPosition = new int[14]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					break;
				// 2008 has no _4 tables and no supplementary tables, so its arrays are shorter and
				// the table indexes shift.
				case "2008":
					_tableName = new string[11]
						{
							"T_JB1_1", 
							"T_JB1_2", 
							"T_JB1_3", 
							"T_JB2_1", 
							"T_JB2_2", 
							"T_JB2_3", 
							"T_JB3_1", 
							"T_JB3_2", 
							"T_JB3_3", 
							"T_JB4", 
							"T_JB5"};

					_tableCode = new string[11]
						{
							"J1_1", 
							"J1_2", 
							"J1_3", 
							"J2_1", 
							"J2_2", 
							"J2_3", 
							"J3_1", 
							"J3_2", 
							"J3_3", 
							"J4", 
							"J5"};

					_tableNameStr = new string[11]
						{
							"基表1_1", 
							"基表1_2", 
							"基表1_3", 
							"基表2_1", 
							"基表2_2", 
							"基表2_3", 
							"基表3_1", 
							"基表3_2", 
							"基表3_3", 
							"基表4", 
							"基表5"};
					_beginPosition = new int[11]{0,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					_endPosition = new int[11]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					break;
				// Any year not listed, including null, uses the same 17-table layout as 2010 and
				// 2011.
				default:
					_tableName = new string[17]
						{
							"T_JB1_1", 
							"T_JB1_2", 
							"T_JB1_3", 
							"T_JB1_4", 
							"T_JB2_1", 
							"T_JB2_2", 
							"T_JB2_3", 
							"T_JB2_4", 
							"T_JB3_1", 
							"T_JB3_2", 
							"T_JB3_3", 
							"T_JB3_4", 
							"T_JB4", 
							"T_JB5",
							"T_JBBC1", 
							"T_JBBC2", 
							"T_JBBC3"};

					_tableCode = new string[17]
						{
							"J1_1", 
							"J1_2", 
							"J1_3", 
							"J1_4", 
							"J2_1", 
							"J2_2", 
							"J2_3", 
							"J2_4", 
							"J3_1", 
							"J3_2", 
							"J3_3", 
							"J3_4", 
							"J4", 
							"J5",
							"JBBC1", 
							"JBBC2", 
							"JBBC3"};
							
					_tableNameStr = new string[17]
						{
							"基表1_1", 
							"基表1_2", 
							"基表1_3", 
							"基表1_4", 
							"基表2_1", 
							"基表2_2", 
							"基表2_3", 
							"基表2_4", 
							"基表3_1", 
							"基表3_2", 
							"基表3_3", 
							"基表3_4", 
							"基表4", 
							"基表5",
							"基补1", 
							"基补2", 
							"基补3"};
					_beginPosition = new int[17]{0,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					_endPosition = new int[17]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
					break;
			}
		}
	}
}
