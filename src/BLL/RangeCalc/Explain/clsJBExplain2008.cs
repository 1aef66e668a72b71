/*
 * Gives static field-name, P_GSFH-name and explanation lookups for the 2008 base tables, with the
 * table list fixed in code. Rows are loaded on first use from T_JBZDDY_2008 into a shared array,
 * sorted by P_JBMC. While reading, the load records each table's row range in static position
 * arrays. Every lookup that reads rows calls LoadInfo first, so a load happens again after FreeMem
 * or after a failed load.
 */
using System;
using CommonLib;
using DataAcc;
using System.Windows.Forms;
using System.Data;
namespace BLL.RangeCalc.Explain
{
	/// <summary>
	/// 基表代码开始解释
	/// </summary>
	public class clsJBExplain2008
	{

		#region 构造函数

		/// <summary>
		/// A private constructor, since every member is static and callers use the class without an
		/// instance.
		/// </summary>
		private clsJBExplain2008()
		{
		}

		#endregion

		#region 静态变量

		/// <summary>
		/// 保存项目的完整解释
		/// </summary>
		private static string[,] _info = null;

		/// <summary>
		/// 各个基表的名称
		/// </summary>
		private static string[] _tableName = {"T_JB1_1", "T_JB1_2", "T_JB1_3", "T_JB2_1", "T_JB2_2", "T_JB2_3", "T_JB3_1", "T_JB3_2", "T_JB3_3", "T_JB4", "T_JB5"};


		/// <summary>
		/// 各个基表名称的代码
		/// </summary>
		private static string[] _tableCode = {"J1_1", "J1_2", "J1_3", "J2_1", "J2_2", "J2_3", "J3_1", "J3_2", "J3_3", "J4", "J5"};


		/// <summary>
		/// 基表的名称全称，用来界面显示
		/// </summary>
		private static string[] _tableNameStr = {"基表1_1", "基表1_2", "基表1_3", "基表2_1", "基表2_2", "基表2_3", "基表3_1", "基表3_2", "基表3_3", "基表4", "基表5"};

		/// <summary>
		/// 记录每个基表开始位置
		/// </summary>
		private static int[] _beginPosition = {0,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};

		/// <summary>
		/// 记录每个基表结束位置
		/// </summary>
		private static int[] _endPosition = {-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
		#endregion

		#region 私有函数

		/// <summary>
		/// Returns at once while _info is loaded, so only the first lookup, or the first one after
		/// FreeMem or a failure, queries the database.
		/// </summary>
		private static void LoadInfo()
		{
			OleDataAcc oda = null;
			IDataReader idr = null;
			string aYear = "2008";

			//检查内存是否释放，如果没有释放直接返回。

			if (_info != null)
			{
				return;
			}
			try
			{

				int i = 0;
				int j = 0;
				int k = 0;
				object o = null;
				
				oda = new OleDataAcc(ConstString.GetConnectString());
				
				o = oda.GetOnlyOneValue("SELECT COUNT(0) FROM T_JBZDDY_" + aYear + " WHERE P_JBMC LIKE 'J%'");

				if (o==null)
				{
					return;
				}

				i = Convert.ToInt32(o);

				_info = new string[i,4];
				// The last table always ends at the final row, because no later change of code
				// closes its run.
				_endPosition[_endPosition.Length-1] = i-1;

				// Sorting by P_JBMC groups each table's rows. Group k fills position k, which must
				// match the order of _tableName.
				idr = oda.GetDataReader("SELECT P_JBMC,P_ZDMC,P_ZDDM,P_GSFH FROM T_JBZDDY_" + aYear + "  WHERE P_JBMC LIKE 'J%' ORDER BY P_JBMC");

				while (idr.Read())
				{
					_info[j,0] = idr.GetString(0).Trim();
					_info[j,1] = idr.GetString(1).Trim();
					_info[j,2] = idr.GetString(2).Trim();
					_info[j,3] = idr.GetString(3).Trim();
					if (j!= 0)
					{
						// Example: codes J1_1, J1_1, J1_2 set _endPosition[0]=1 and
						// _beginPosition[1]=2.
						if (_info[j,0] != _info[j-1,0])
						{
							_endPosition[k] = j - 1;
							_beginPosition[k+1] = j;
							k++;
						}
					}
					j ++;
				}
			}
			catch (Exception ex)
			{
				clsManageException.ManageException(ex);
				// Clearing _info after a failure makes the next lookup try the load again instead
				// of using a partly filled array.
				_info = null;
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
		public static void FreeMem()
		{
			// The next lookup that calls LoadInfo reads the table again.
			_info = null;
		}

		/// <summary>
		/// 根据基表名和指标进表拼音查找对应的位置
		/// </summary>
		/// <param name="aJBName"></param>
		/// <returns></returns>
		private static int GetTableIndex(string aJBName)
		{
			int i = 0;

			for(i=0;i<_tableName.Length;i++)
			{
				if (_tableName[i].ToLower() == aJBName.ToLower())
				{
					return i;
				}
			}

			return -1;

		}


		/// <summary>
		/// 获得该基表名称全称，用于显示
		/// </summary>
		/// <param name="aJBName"></param>
		/// <returns></returns>
		public static string GetTableNameStr(string aJBName)
		{
			// Needs no LoadInfo, since the display names come from the static arrays.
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
		public static string GetFieldNameByIntroName(string aJBName,string aIntroName)
		{
			LoadInfo();

			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return "";
			}

			// Scans only the table's inclusive row range. The P_GSFH name is compared exactly,
			// including case.
			for(int i= _beginPosition[t];i<=_endPosition[t];i++)
			{
				if (_info[i,3] == aIntroName)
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
		public static string GetIntroNameByFieldName(string aJBName,string aFieldName)
		{
			LoadInfo();

			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return "";
			}

			for(int i= _beginPosition[t];i<=_endPosition[t];i++)
			{
				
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
		public static string GetExplainByIntroName(string aJBName,string aIntroName)
		{
			LoadInfo();

			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return "";
			}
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
		public static int GetIndexByIntorName(string aJBName,string aIntroName)
		{
			LoadInfo();

			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return -1;
			}

			// The result is an absolute row in _info, meant for GetFieldNameByIndex and
			// GetExplainByIndex.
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
		public static string GetFieldNameByIndex(int aIndex)
		{
			LoadInfo();

			// If the load failed, _info is still null here, so the index must come from a
			// successful GetIndexByIntorName.
			return _info[aIndex,2];
		}


		/// <summary>
		/// 根据位置查找解释
		/// </summary>
		/// <param name="aIndex"></param>
		/// <returns></returns>
		public static string GetExplainByIndex(int aIndex)
		{
			LoadInfo();

			return _info[aIndex,1];
		}


		/// <summary>
		/// 根据表名获得表的字段list
		/// </summary>
		/// <param name="aJBName"></param>
		/// <returns></returns>
		public static string[] GetFieldsByTableName(string aJBName)
		{
			LoadInfo();

			int t = GetTableIndex(aJBName);

			if (t==-1 || _info==null)
			{
				return null;
			}

			// Begin and end are inclusive. Example: rows 4 to 6 give an array of 3 field names.
			int count = _endPosition[t] - _beginPosition[t] + 1;

			string[] fields = new string[count];

			for (int i=_beginPosition[t];i<_endPosition[t]+1;i++)
			{
				fields[i - _beginPosition[t]] = _info[i,2];
			}

			return fields;
		}

		#endregion


	}
}
