/*
 * Reads the year table T_ZTNFB to list years and answer per-year questions, creating a fresh
 * OleDataAcc for each call.
 */
using System;
using System.Data;
using DataAcc;

namespace BLL
{
	/// <summary>
	/// 对年份相关数据操作
	/// </summary>
	public class clsNianFen
	{
		public clsNianFen()
		{
		}

		#region 获取相关数据集
		/// <summary>
		/// 提取年份数据
		/// 年份数据--T_ZTNFB,PNF,为降序排列
		/// </summary>
		/// <returns>数据集合</returns>
		public static DataTable GetNianFen()
		{
			OleDataAcc oAcc=new OleDataAcc(ConstString.p_sConn);
			string[] sql=new string[]{"select PNF from T_ZTNFB ORDER BY PNF DESC"};
			string[] table=new string[]{"T_ZTNFB"};
			DataSet ds = oAcc.GetDataSet(sql,table);

			if(ds != null)
			{
				// With PNF sorted descending, the removed row is the smallest year, so that year
				// never appears in the returned list.
				ds.Tables[0].Rows.RemoveAt(ds.Tables[0].Rows.Count - 1);
				return ds.Tables[0];
			}
			return null;
		}
		#endregion 获取相关数据集

		#region 相关判断
		/// <summary>
		/// 认定某一年份是否为打开的状态
		/// </summary>
		/// <param name="sYear">年份值</param>
		/// <returns>True--打开    False--关闭</returns>
		public static bool IsYearAccountLocked(string sYear)
		{
			// Starts true and becomes false only when the year's row has PSFSD '0' or 'false' in
			// any letter case. A missing year, a null PSFSD or any other value leaves it true.
			bool b = true;

			//依据年份获取相关信息
			OleDataAcc oAcc=new OleDataAcc(ConstString.p_sConn);
			string[] sql=new string[]{"select * from T_ZTNFB ORDER BY PNF DESC"};
			string[] table=new string[]{"T_ZTNFB"};
			DataSet ds = oAcc.GetDataSet(sql,table);
			oAcc.Dispose();
			oAcc = null;

			if(ds != null)
			{
				DataTable tTemp = ds.Tables[0];
				// The year goes into a DataTable filter expression, where it is compared with PNF
				// as a number.
				DataRow[] drTemp = tTemp.Select("PNF = " + sYear);
				if(drTemp!= null && drTemp.Length > 0 && drTemp[0]["PSFSD"] != DBNull.Value)
				{
					string s = drTemp[0]["PSFSD"].ToString().Trim().ToLower();
					if(s == "0" || s == "false")
					{
						b = false;
					}
				}
			}

			return b;
		}

		public static bool YearExsist(string sYear)
		{
			bool b = false;
			int nYear;
			// A non-numeric year returns false without querying, and the SQL receives the parsed
			// integer rather than the raw string.
			if(!int.TryParse(sYear, out nYear))
			{
				return b;
			}
			OleDataAcc oAcc=new OleDataAcc(ConstString.p_sConn);
			string[] sql=new string[]{"select * from T_ZTNFB WHERE  PNF = " + nYear};
			string[] table=new string[]{"T_ZTNFB"};
			DataSet ds = oAcc.GetDataSet(sql,table);
			oAcc.Dispose();
			oAcc = null;

			if(ds != null && ds.Tables[0].Rows.Count > 0)
			{
				b = true;
			}
			return b;
		}
		#endregion 相关判断
	}
}
