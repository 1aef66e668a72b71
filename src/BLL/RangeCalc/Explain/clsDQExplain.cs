/*
 * Loads every region code and name from the year's T_DQ_ table into a code-sorted array when
 * constructed. Lookups then answer from memory: a full code returns its name, and a shorter code
 * returns the names of all longer codes that begin with it.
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
	/// 地区代码开始解释
	/// </summary>
	public class clsDQExplain
	{
		#region 构造函数

		/// <param name="aYear">数据库年份</param>
		public clsDQExplain(string aYear)
		{
			LoadInfo(aYear);
		}

		#endregion


		#region 私有变量
		/// <summary>
		/// Column 0 holds the trimmed code and column 1 the trimmed name, in code order. It is null
		/// until loaded and again after FreeMem, and GetExplainByCode needs it non-null.
		/// </summary>
		private string[,] _info = null;
		#endregion
		

		#region 私有函数

		/// <param name="aYear">数据库年份</param>
		private void LoadInfo(string aYear)
		{
			OleDataAcc oda = null;
			IDataReader idr = null;

			if (_info != null)
			{
				return;
			}
			// aYear is joined into the table name, so a year with any character other than a
			// letter, digit or underscore returns with nothing loaded.
			if (aYear != null && !Regex.IsMatch(aYear, "^[A-Za-z0-9_]*$"))
			{
				return;
			}
			try
			{
				int i = 0;
				int k = 0;
				oda = new OleDataAcc(ConstString.GetConnectString());

				i = Convert.ToInt32(oda.GetOnlyOneValue("select count(0) from T_DQ_"+aYear));

				_info = new string[i,2];

				idr = oda.GetDataReader("select PDQDM,PMC from T_DQ_" + aYear + " order by PDQDM");
				while (idr.Read())
				{
					_info[k,0] = idr.GetString(0).Trim();
					_info[k,1] = idr.GetString(1).Trim();
					k ++;
				}
			}
			catch (Exception ex)
			{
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
			_info = null;
		}


		/// <summary>
		/// 根据地区代码返回地区名称
		/// </summary>
		/// <param name="aCode"></param>
		/// <returns></returns>
		public string GetExplainByCode(string aCode)
		{
			int i = 0;
			#region 精确匹配地区代码
			// Comparing lengths first skips the string compare for codes that cannot be equal.
			for (i = 0;i<_info.GetLength(0);i++)
			{
				if (_info[i,0].Length == aCode.Length)
				{
					if (_info[i,0] == aCode)
					{
						return _info[i,1];
					}
				}
			}

			#endregion

			#region 非精确匹配

			string str = string.Empty;
			for (i = 0;i<_info.GetLength(0);i++)
			{
				// Because rows are sorted by code, codes extending aCode sit together, so the
				// search stops at the first non-matching row after a match. Example: with no exact
				// 11 and rows 1101, 1102, 12, the result is both names, each followed by a space,
				// and 12 ends the loop.
				if (_info[i,0].Length > aCode.Length)
				{
					if (_info[i,0].Substring(0,aCode.Length) == aCode)
					{
						str = str + _info[i,1]+" ";
					}
					else if (str.Length > 0 )
						break;
				}
				else if (str.Length > 0)
					break;
			}
			return str;
			#endregion
		}

		#endregion

	}
}
