/*
 * Finds and adjusts per-school statistics in year-suffixed tables through OleDataAcc.
 * GetNotSplitSchool builds one SQL Server union query over the junior and senior basic-info tables
 * and returns the schools whose subtype rows look incomplete. SetNongchunGaozhongSYSR selects
 * candidate schools from t_jb2_2. For each school it loads four related tables, passes them to
 * clsAutoSplit.SplitData, recomputes three averages, writes the tables back and reports progress
 * through its ref counters. Both public methods first pass the year through CheckYear, because the
 * year is spliced straight into table names.
 */
using System;
using DataAcc;
using System.Data;
using CommonLib;

namespace BLL.Common
{
	/// <summary>
	/// 对表格进行的一系列数据操作
	/// </summary>
	public class clsModifyData
	{
		public clsModifyData()
		{
		}

		/// <summary>
		/// 获取分项数据不符合 '3 + 7' '3 + 5' 的普通初中， '4 + X '的普通高中的记录
		/// </summary>
		/// <param name="sYear">数据年度</param>
		/// <returns>符合条件的记录集</returns>
		public DataSet GetNotSplitSchool(string sYear)
		{
			if(OleDataAcc.dbType != DataAcc.DBConnInfo.enumConnType.MICROSOFT_SQL)
			{
				throw new Exception("该功能目前只支持SQL Server数据库类型。");
			}

			CheckYear(sYear);
			string tableName="t_jb2_1_"+sYear;//初中基本情况表

			// For each POID that has at least one row with a 412 or 414 prefix, the middle query
			// counts all of that POID's rows, not only the matching ones. POIDs with fewer than
			// three rows are returned with every row; a POID with rows 4121 and 4111 counts 2, so
			// both rows are listed.
			string sql="select poid,pdqdm,pxxdm,plsgxdm,pxxlbdm from " + tableName + " where poid in (select poid from " + tableName + " where  poid in (select poid from " + tableName + 
				" where pxxlbdm like '412%' or pxxlbdm like '414%') group by poid having count(poid) < 3 ) " + 
				" union select poid,pdqdm,pxxdm,plsgxdm,pxxlbdm from " + tableName + " where poid in (select poid from " + tableName + " where  poid in (select poid from " + tableName + 
				" where pxxlbdm like '415%') group by poid having count(poid) < 4 ) ";

			// The same two-part check is repeated on the senior table. The DataSet table returned
			// below is named after this table although it holds rows from both.
			tableName="t_jb3_1_"+sYear; //高中
			sql+= " union select poid,pdqdm,pxxdm,plsgxdm,pxxlbdm from " + tableName + " where poid in (select poid from " + tableName + " where  poid in (select poid from " + tableName + 
				" where pxxlbdm like '412%' or pxxlbdm like '414%') group by poid having count(poid) < 3 ) " + 
				" union select poid,pdqdm,pxxdm,plsgxdm,pxxlbdm from " + tableName + " where poid in (select poid from " + tableName + " where  poid in (select poid from " + tableName + 
				" where pxxlbdm like '415%') group by poid having count(poid) < 4 ) ";

			sql = sql + " order by pdqdm,pxxdm";

			OleDataAcc oAcc=new OleDataAcc(ConstString.p_sConn);
			return oAcc.GetDataSet(sql,tableName);
		}

		/// <summary>
		/// 设置农村高中的生源数
		/// 此处会修改数据的数值
		/// </summary>
		/// <param name="sYear">数据年份</param>
		/// <param name="nAll">预计察看总量</param>
		/// <param name="nValue">已扫描的量</param>
		/// <returns>成功与否</returns>
		public bool SetNongchunGaozhongSYSR(string sYear,ref int nAll,ref int nValue)
		{
			nAll = 100;
			nValue = 0;
			CheckYear(sYear);
			string tableName="t_jb2_2_"+sYear;

			//查询农村普通高中，生源数大于零的数据行
			string sql="select POID,PXXLBDM from " + tableName + " where PSYSR_XF > 0 AND PXXLBDM IN('4122','4123','4152','4153')   " + 
				"UNION select POID,PXXLBDM from " + tableName + " where PSYSR_XF > 0 AND PXXLBDM IN('4121','4151') AND POID IN(select POID from " + tableName +
				                                          " where PSJLX = '10' AND PXXLBDM = '4111')";

			OleDataAcc oAcc=new OleDataAcc(ConstString.p_sConn);
			DataSet dsTemp1=oAcc.GetDataSet(sql,tableName);

			if(dsTemp1 != null && dsTemp1.Tables[0].Rows.Count > 0)
			{
				// Set one above the row count, and nValue gains one per row, so on every path
				// nValue ends at nAll - 1. Example: 5 rows give nAll 6 and nValue 5; no rows keep
				// nAll at 100, and the final step sets nValue to 99.
				nAll = dsTemp1.Tables[0].Rows.Count + 1;

				string str2 = "";
				string[] stb=new string[]{"t_xx_"+sYear, "t_jb2_1_"+sYear,"t_jb2_2_"+sYear,"t_jb2_3_"+sYear};
				foreach(DataRow dr in dsTemp1.Tables[0].Rows)
				{
					nValue++;

					string sPoid = dr[0].ToString().Replace("'","''");
					string[] stb2 = new string[]{
												"select * from " + stb[0] + " where poid = '" + sPoid + "'",
												"select * from " + stb[1] + " where poid = '" + sPoid + "' order by PSJLX",
												"select * from " + stb[2] + " where poid = '" + sPoid + "' order by PSJLX",
												"select * from " + stb[3] + " where poid = '" + sPoid + "' order by PSJLX,PFL"
					};
					oAcc=new OleDataAcc(ConstString.p_sConn);
					// The code below reads these tables both by the names in stb and by position 0
					// to 3, so the two orders must line up.
					DataSet dsTemp2 = oAcc.GetDataSet(stb2,stb);

					if(dsTemp2 != null && dsTemp2.Tables[stb[0]].Rows.Count > 0)
					{
						//分组规则：POID, PXXLBDM, PSJLX
						dsTemp2.Tables[1].PrimaryKey = new DataColumn[]{dsTemp2.Tables[1].Columns["POID"],
																	  dsTemp2.Tables[1].Columns["PXXLBDM"],
																	  dsTemp2.Tables[1].Columns["PSJLX"]};
						// Rows.Find on t_jb2_2 below depends on this key, and the loaded rows must
						// be unique on POID, PXXLBDM and PSJLX or setting the key fails.
						dsTemp2.Tables[2].PrimaryKey = new DataColumn[]{dsTemp2.Tables[2].Columns["POID"],
																	  dsTemp2.Tables[2].Columns["PXXLBDM"],
																	  dsTemp2.Tables[2].Columns["PSJLX"]};
						//分组规则: POID, PFL, PXXDM, PSJLX
						dsTemp2.Tables[3].PrimaryKey = new DataColumn[]{dsTemp2.Tables[3].Columns["POID"],
																	  dsTemp2.Tables[3].Columns["PFL"],
																	  dsTemp2.Tables[3].Columns["PXXLBDM"],
																	  dsTemp2.Tables[3].Columns["PSJLX"]};

						str2 = dr[1].ToString();

						// bAll stays true for codes that do not end in 1. For codes ending in 1 it
						// becomes true again only when the 4131 / PSJLX '10' row exists with a
						// null or zero PSYSR_XF. Example: '4121' gives true when that value is 0,
						// false when it is 35, and false when the row is missing.
						bool bAll = true;
						if(str2.Trim().EndsWith("1"))
						{
							bAll = false;
							object[] obj = new object[]{dr[0].ToString(), "4131", "10"}; //高一年生数--上年度
							DataRow dr3 = dsTemp2.Tables[stb[2]].Rows.Find(obj);
							//如果上年度高一的生源数为空,则对本年和上年的数据同时进行数据的等分计算
							if(dr3 != null)
							{
								if(dr3["PSYSR_XF"] == DBNull.Value || Convert.ToInt32(dr3["PSYSR_XF"]) == 0)
									bAll = true;
							}
						}

						// dsTemp2 is passed whole, and it is also what UpDateDataSet saves below,
						// so any row changes made here reach the database.
						clsAutoSplit.SplitData(dsTemp2,BaseTabe.JB2_2_T,
							"1:1.1|1:1.2", str2,
							"POID,PFL,PDQDM,PXXDM,PLSGXDM,PXXLBDM,PSJLX,|,"+
							"PXSS_NCS,PXSS_NMS,PBCZL_WQZX_NCGZS,PBCZL_WQZX_NMGZS,"+
							"PBCZL_JNYGZ_NCCZS,PBCZL_JNYGZ_NMCZS,PBCZL_SENYGZ_NCXXSS,"+
							"PBCZL_SENYGZ_NMXXSS,PBCZL_SENYGZ_NCCZSS,PBCZL_SENYGZ_NMCZSS,"+
							"PWQZX_NC_GZXSS,PWQZX_NM_GZXSS,PJN_NC_CZXS,PJN_NM_CZXS,"+
							"PSE_NC_XXXS,PSE_NM_XXXS,PSE_NC_CZXS,PSE_NM_CZXS",sYear,bAll);

						//重算下列字段的平均值
						clsComputeAverage oAvg = new clsComputeAverage();

						// Runs over every t_jb2_1 row of this POID. Each average is recomputed
						// only when its target column exists in the loaded table, so a table
						// without that column is skipped instead of failing.
						for(int ip=0; ip<dsTemp2.Tables[stb[1]].Rows.Count; ip++)
						{
							DataRow di = dsTemp2.Tables[stb[1]].Rows[ip];

							if(dsTemp2.Tables[stb[1]].Columns.Contains("PFZ_NPJJZGS"))
							{
								oAvg.ComputeAverage(di, "PZZJZG_NCS","PZZJZG_NMS","PFZ_NPJJZGS");
							}

							if(dsTemp2.Tables[stb[1]].Columns.Contains("PFZ_NPJXSS"))
							{
								oAvg.ComputeAverage(di, "PXSS_NCS","PXSS_NMS","PFZ_NPJXSS");
							}

							if(dsTemp2.Tables[stb[1]].Columns.Contains("PFZ_NPJDKRY"))
							{
								oAvg.ComputeAverage(di, "PDKRY_NCS","PDKRY_NMS","PFZ_NPJDKRY");
							}
						}

						//将数据提交到数据库
						oAcc.UpDateDataSet(dsTemp2,stb2,stb);
					}
					oAcc.Dispose();
					oAcc = null;
				}
			}

			if(nAll - nValue > 1)
			{
				nValue = nAll -1;
			}

			return true;
		}

		/// <summary>
		/// Accepts only non-empty strings made of ASCII digits: '2009' passes, while '' or '09a'
		/// throws ArgumentException.
		/// </summary>
		private static void CheckYear(string sYear)
		{
			if(sYear==null || sYear.Length==0)
			{
				throw new ArgumentException("年份格式不正确。","sYear");
			}
			foreach(char c in sYear)
			{
				if(c<'0' || c>'9')
				{
					throw new ArgumentException("年份格式不正确。","sYear");
				}
			}
		}
	}
}
