/*
 * Looks up field metadata and reports data-entry status for schools and regions, using SQL built
 * from strings and run with OleDataAcc. The two field lookups share GetDataByTableNameAndCode,
 * which validates the year, converts a base table name to its short code with GetCodeTableName and
 * reads that year's T_JBZDDY table. The status methods each build one three-branch union that
 * labels rows as passed with data, failed with data or failed without data. IsHasJiBiaoData checks
 * one table for a POID. Years and table names are checked character by character before being
 * spliced into table names.
 */
using System;
using System.Data;
using DataAcc;

namespace BLL
{
	public class clsJiBiaoField
	{
		private const string DUIYINGBIAO="T_JBZDDY";

		public clsJiBiaoField()
		{
		}
		#region 获取对应表相关字段和名称
		/// <summary>
		/// Returns the trimmed P_ZDDM of the first matching row, or an empty string when nothing
		/// matches.
		/// </summary>
		public static string GetFieldByTableNameAndCode(string tableName,string code,string year)
		{
			DataTable dt=GetDataByTableNameAndCode(tableName,code,year);
			if(dt!=null && dt.Rows.Count>0)
			{
				return dt.Rows[0]["P_ZDDM"].ToString().Trim();
			}
			else
			{
				return string.Empty;
			}
		}

		public static string GetMessageByTableNameAndCode(string tableName,string code,string year)
		{
			DataTable dt=GetDataByTableNameAndCode(tableName,code,year);
			if(dt!=null && dt.Rows.Count>0)
			{
				return dt.Rows[0]["P_ZDMC"].ToString().Trim();
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// A null code stays null, and string concatenation turns it into an empty literal, so it
		/// matches P_GSFH = ''. A table name outside GetCodeTableName's cases also becomes empty
		/// and matches P_JBMC = ''.
		/// </summary>
		private static DataTable GetDataByTableNameAndCode(string tableName,string code,string year)
		{
			CheckYear(year);
			tableName=GetCodeTableName(tableName);
			string safeCode=code==null ? null : code.Replace("'","''");
			string sql="select * from T_JBZDDY_"+year+" where P_GSFH='"+safeCode+"' and P_JBMC ='"+tableName+"'";
			OleDataAcc acc=new OleDataAcc(ConstString.p_sConn);

			// The DataSet table is named T_JBZDDY while the query reads the year's table, for
			// example T_JBZDDY_2009.
			DataSet ds=acc.GetDataSet(sql,DUIYINGBIAO);
			if(ds.Tables.Count>0)
			{
				return ds.Tables[0];
			}
			else
			{
				return null;
			}

		}

		/// <summary>
		/// Uses an exact, case-sensitive match: 'T_JB2_1' gives 'J2_1', while 't_jb2_1' or any
		/// unlisted name gives an empty string. Every name returned by clsNFConfig has a case here.
		/// </summary>
		private static string GetCodeTableName(string tableName)
		{
			string newTableName=string.Empty;

			switch(tableName)
			{
				case "T_JB1_1":
					newTableName="J1_1";
					break;
				case "T_JB1_2":
					newTableName="J1_2";
					break;
				case "T_JB1_3":
					newTableName="J1_3";
					break;
				case "T_JB2_1":
					newTableName="J2_1";
					break;
				case "T_JB2_2":
					newTableName="J2_2";
					break;
				case "T_JB2_3":
					newTableName="J2_3";
					break;
				case "T_JB3_1":
					newTableName="J3_1";
					break;
				case "T_JB3_2":
					newTableName="J3_2";
					break;
				case "T_JB3_3":
					newTableName="J3_3";
					break;
				case "T_JB4":
					newTableName="J4";
					break;
				case "T_JB5":
					newTableName="J5";
					break;
				case "T_JB1_4":
					newTableName="J1_4";
					break;
				case "T_JB2_4":
					newTableName="J2_4";
					break;
				case "T_JB3_4":
					newTableName="J3_4";
					break;
				default:
					break;
			}

			return newTableName;
		}	
	
		#endregion 获取对应表相关字段和名称

		#region 获取学校和地区基表录入状况
		public static DataTable GetXXJiBiaoLuRuState(int year,string dq)
		{
			string sql=GetXXLuRuStateSql(year,dq);
			OleDataAcc acc=new OleDataAcc(ConstString.p_sConn);

			DataSet ds=acc.GetDataSet(sql,"jibiao");
			if(ds.Tables.Count>0)
			{
				return ds.Tables[0];
			}
			else
			{
				return null;
			}
		}

		public static DataTable GetDQJiBiaoLuRuState(int year,string dq)
		{
			string sql=GetDqLuRuStateSql(year,dq);
			OleDataAcc acc=new OleDataAcc(ConstString.p_sConn);

			DataSet ds=acc.GetDataSet(sql,"jibiao");
			if(ds.Tables.Count>0)
			{
				return ds.Tables[0];
			}
			else
			{
				return null;
			}		
		}

		/// <summary>
		/// dq must be non-null, since its Length is read. An empty dq or '00' keeps the always-true
		/// filter, so each later ' and ...' still parses. Otherwise regions are matched by code
		/// prefix, and the same filter is repeated inside each subquery.
		/// </summary>
		private static string GetDqLuRuStateSql(int year,string dq)
		{
			string sql="";

			string wherestr=" where 1 = 1 ";

			if (dq.Length > 0 && dq.Trim() != "00")
			{
				wherestr=" where pdqdm like '"+dq.Replace("'","''")+"%' ";
			}

			// A region with PSJLX '11' rows in T_JB4 or T_JB5 is labelled passed, and one with
			// '00' rows failed. A region with both appears twice because the labels differ. One
			// with no rows at all gets the no-data branch, and one with only other PSJLX values
			// appears in none.
			sql="select '通过' as JYTG,'有数据' as ShuJu,T_DQ_" + year + ".* from T_DQ_" + year + wherestr+
				" and EXISTS(SELECT a.* FROM (SELECT PDQDM FROM T_JB4_" + year + wherestr+" and PSJLX = '11' union SELECT PDQDM FROM T_JB5_" + year + wherestr+" and PSJLX = '11') a where a.pdqdm = T_DQ_" + year + ".pdqdm)" +
				" union select '未通过' as JYTG,'有数据' as ShuJu,T_DQ_" + year + ".* from T_DQ_" + year + wherestr+
				" and EXISTS(SELECT a.* FROM (SELECT PDQDM FROM T_JB4_" + year + wherestr+" and PSJLX = '00' union SELECT PDQDM FROM T_JB5_" + year + wherestr+" and PSJLX = '00') a where a.pdqdm = T_DQ_" + year + ".pdqdm)" +
				" union select '未通过' as JYTG, '无数据' as ShuJu,T_DQ_"+year+ ".* from T_DQ_"+year+ wherestr+
				" and not EXISTS(SELECT a.* FROM (SELECT PDQDM FROM T_JB4_"+year+ wherestr+" union SELECT PDQDM FROM T_JB5_"+year+ wherestr+") a where a.pdqdm = T_DQ_"+year+".pdqdm)";



			return sql;
		}

		private static string GetXXLuRuStateSql(int year,string dq)
		{
			string sql="";

			string wherestr=" where 1 = 1 ";

			if (dq.Length > 0 && dq.Trim() != "00")
			{
				wherestr=" where pdqdm like '"+dq.Replace("'","''")+"%' ";
			}

			// Schools pass with PSJLX '01' or '11' in any of the three first sub-tables and fail
			// with '00'. As with regions, a school can appear in both branches or in none.
			sql="select '通过' as JYTG,'有数据' as ShuJu,T_XX_" + year + ".* from T_XX_" + year + wherestr+
				" and EXISTS(SELECT a.* FROM (SELECT POID FROM T_JB1_1_" + year + wherestr+" and PSJLX in('01','11') union SELECT POID FROM T_JB2_1_" + year + wherestr+" and PSJLX in('01','11') union SELECT POID FROM T_JB3_1_" + year + wherestr+" and PSJLX in('01','11')) a where a.POID = T_XX_" + year + ".POID)" +
				" union select '未通过' as JYTG,'有数据' as ShuJu,T_XX_" + year + ".* from T_XX_" + year + wherestr+
				" and EXISTS(SELECT a.* FROM (SELECT POID FROM T_JB1_1_" + year + wherestr+" and PSJLX = '00' union SELECT POID FROM T_JB2_1_" + year + wherestr+" and PSJLX = '00' union SELECT POID FROM T_JB3_1_" + year + wherestr+" and PSJLX = '00') a where a.POID = T_XX_" + year + ".POID)" +
				" union select '未通过' as JYTG, '无数据' as ShuJu,T_XX_"+year+ ".* from T_XX_"+year+ wherestr+
				" and not EXISTS(SELECT a.* FROM (SELECT POID FROM T_JB1_1_"+year+ wherestr+" union SELECT POID FROM T_JB2_1_"+year+ wherestr+" union SELECT POID FROM T_JB3_1_"+year+ wherestr+") a where a.POID = T_XX_"+year+".POID)";

			// From 2010 on, the query built above is replaced by one that also searches T_JBBC1
			// and T_JBBC2.
			if(year >= 2010)
			{				
				sql="select '通过' as JYTG,'有数据' as ShuJu,T_XX_" + year + ".* from T_XX_" + year + wherestr+
				    " and EXISTS(SELECT a.* FROM (SELECT POID FROM T_JB1_1_" + year + wherestr+" and PSJLX in('01','11') union SELECT POID FROM T_JB2_1_" + year + wherestr+" and PSJLX in('01','11') union SELECT POID FROM T_JB3_1_" + year + wherestr+" and PSJLX in('01','11')" +
					            " union SELECT POID FROM T_JBBC1_" + year + wherestr+" and PSJLX in('01','11') union SELECT POID FROM T_JBBC2_" + year + wherestr+" and PSJLX in('01','11')) a where a.POID = T_XX_" + year + ".POID)" +
					" union select '未通过' as JYTG,'有数据' as ShuJu,T_XX_" + year + ".* from T_XX_" + year + wherestr+
					" and EXISTS(SELECT a.* FROM (SELECT POID FROM T_JB1_1_" + year + wherestr+" and PSJLX = '00' union SELECT POID FROM T_JB2_1_" + year + wherestr+" and PSJLX = '00' union SELECT POID FROM T_JB3_1_" + year + wherestr+" and PSJLX = '00' " +
					            " union SELECT POID FROM T_JBBC1_" + year + wherestr+" and PSJLX = '00' union SELECT POID FROM T_JBBC2_" + year + wherestr+" and PSJLX = '00') a where a.POID = T_XX_" + year + ".POID)" +
					" union select '未通过' as JYTG, '无数据' as ShuJu,T_XX_"+year+ ".* from T_XX_"+year+ wherestr+
					" and not EXISTS(SELECT a.* FROM (SELECT POID FROM T_JB1_1_"+year+ wherestr+" union SELECT POID FROM T_JB2_1_"+year+ wherestr+" union SELECT POID FROM T_JB3_1_"+year+ wherestr+
						            " union SELECT POID FROM T_JBBC1_" + year + wherestr+" union SELECT POID FROM T_JBBC2_" + year +wherestr+ ") a where a.POID = T_XX_"+year+".POID)";
			}
			return sql;
		}


		/// <summary>
		/// Table name and year are validated separately and then joined, so 'T_JB2_1' and '2009'
		/// read T_JB2_1_2009. The result is true when any row has the POID, and a null POID
		/// searches for ''.
		/// </summary>
		public static bool IsHasJiBiaoData(string tableName,string POID,string year)
		{
			CheckTableName(tableName);
			CheckYear(year);
			string tableName1=tableName+"_"+year;
			string safePoid=POID==null ? null : POID.Replace("'","''");
			string sql="select * from "+tableName1+" where POID ='"+safePoid+"'";

			OleDataAcc acc=new OleDataAcc(ConstString.p_sConn);
			DataSet ds=acc.GetDataSet(sql,tableName1);

			if(ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		#endregion 获取学校和地区基表录入状况

		private static void CheckYear(string year)
		{
			if(year==null || year.Length==0)
			{
				throw new ArgumentException("年份格式不正确。","year");
			}
			foreach(char c in year)
			{
				if(c<'0' || c>'9')
				{
					throw new ArgumentException("年份格式不正确。","year");
				}
			}
		}

		/// <summary>
		/// Allows only ASCII letters, digits and underscores: 'T_JB2_1' passes, while 'T_JB2_1;x'
		/// or an empty name throws.
		/// </summary>
		private static void CheckTableName(string tableName)
		{
			if(tableName==null || tableName.Length==0)
			{
				throw new ArgumentException("表名格式不正确。","tableName");
			}
			foreach(char c in tableName)
			{
				if(!((c>='A' && c<='Z') || (c>='a' && c<='z') || (c>='0' && c<='9') || c=='_'))
				{
					throw new ArgumentException("表名格式不正确。","tableName");
				}
			}
		}
	}
}
