/*
 * Builds a temporary table of per-region sums over 2010 report data. CreateTab drops and recreates
 * T_Z_NCYEY_2010Temp, and CreateNCYEY then fills it with one row per region code. The fill joins
 * T_JB2_1S_2010 to T_JB2_3S_2010 twice, once for PFL '1' and once for PFL '2', on the same region,
 * with PXXLBDM '83  ' in all three, and sums five columns per region. Which codes are included
 * depends on the given code's length and on nJC. CreateTab must run before each fill, because the
 * primary key on PDQDM rejects a region inserted twice.
 */
using System;
using System.Collections;
using DataAcc;
using CommonLib;

namespace BLL.RangeCalc.Y2010
{
	/// <summary>
	/// clsFX_NCYEY 的摘要说明。
	/// </summary>
	public class clsFX_NCYEY
	{		
		public const string m_sTableName = "T_Z_NCYEY_2010Temp";

		public clsFX_NCYEY()
		{
		}

        #region 创建表

        /// <summary>
        /// Any existing table is dropped first, so data from earlier runs is lost.
        /// </summary>
        public void CreateTab()
        {
            OleDataAcc acc = new OleDataAcc(ConstString.GetConnectString());
            if (acc.TableExist(m_sTableName))
                acc.ExecuteNonQuery("drop table " + m_sTableName);
            // Column order matters here. CreateNCYEY inserts with select aa.* and no column list,
            // so its select must yield PDQDM, X9, X17_3, X30_3, X17_4 and X30_4 in this order.
            string strSql = @"
						CREATE TABLE {tab} (
						PDQDM               CHAR(8)              NOT NULL,						
						X9					NUMERIC(18,0)        NULL,						
						X17_3				NUMERIC(18,0)        NULL,
						X30_3				NUMERIC(18,0)        NULL,
						X17_4				NUMERIC(18,0)        NULL,
						X30_4				NUMERIC(18,0)        NULL,
						CONSTRAINT PK_T_Z_NCYEY_2010Temp PRIMARY KEY  (PDQDM))";
            strSql = strSql.Replace("{tab}", m_sTableName);
            acc.ExecuteNonQuery(strSql);
            
        }

        #endregion

        /// <summary>
        /// 小计的计算
        /// </summary>
        /// <param name="sDQDM">地区</param>
        /// <param name="nJC">计算的极差值</param>
        /// <returns></returns>
        public bool CreateNCYEY(string sDQDM, int nJC)
        {
            bool bResult = false;
            OleDataAcc acc = new OleDataAcc(ConstString.GetConnectString());

            // A code of "00" becomes an empty code covering the whole province. The length is
            // measured before quotes are doubled, and it chooses the branch below. A null code
            // makes Trim throw.
            sDQDM = sDQDM.Trim();
            if (sDQDM == "00") sDQDM = "";
            int length = sDQDM.Trim().Length;
            sDQDM = sDQDM.Replace("'", "''");

            ArrayList arrSQL = new ArrayList();

            string sSelectSQLBase = "";

            // nJC sets how far below the given code the regions reach, from 1 to 3. Any other
            // value throws ApplicationException before any SQL runs.
            switch (nJC)
            {
                case 1:                    
                    #region 1级过录

                    // At province level, only regions whose trimmed code has 2 characters are
                    // kept.
                    if (length == 0)
                    {
                        //省级
                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND len(RTRIM(a.PDQDM)) = 2 AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase + ") aa");

                    }
                    else if (length == 2)
                    {
                        //一级

                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND a.PDQDM LIKE '{dqdm}%' AND (len(RTRIM(a.PDQDM)) <= 4 OR a.PDQDM = '{dqdm}000000') AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        // For code 11 this keeps codes starting with 11 whose trimmed length is at
                        // most 4, plus 11000000.
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");
                        
                    }
                    else if (length == 4)
                    {
                        //2级

                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND a.PDQDM LIKE '{dqdm}%' AND (len(RTRIM(a.PDQDM)) <= 6 OR a.PDQDM = '{dqdm}0000') AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        // For code 1101 this keeps codes under 1101 of up to 6 characters, plus
                        // 11010000.
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");
                        
                    }
                    else if (length == 6)
                    {
                        //3级

                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND a.PDQDM LIKE '{dqdm}%' AND len(RTRIM(a.PDQDM)) <= 8 AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        // Keeps codes under the given 6-character code, up to 8 characters long.
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");
                        
                    }
                    else
                    {
                        //其它级别，暂未放开，放开前需修改汇总SQL。
                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND a.PDQDM = '{dqdm}' AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        // Any other length sums only the exact code.
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");
                    }

                    break;
                    #endregion
                // At two levels only code lengths 0, 2 and 4 add a statement; any other length
                // leaves arrSQL empty.
                case 2:
                    #region 2级过录

                    if (length == 0)
                    {
                        //省级
                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND (len(RTRIM(a.PDQDM)) <= 4 OR a.PDQDM LIKE '{dqdm}__0000') AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        // With an empty code the pattern becomes '__0000', so codes of up to 4
                        // characters, or codes matching that pattern, are kept.
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");
                    }
                    else if (length == 2)
                    {
                        //一级

                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND a.PDQDM LIKE '{dqdm}%' AND (len(RTRIM(a.PDQDM)) <= 6 OR a.PDQDM LIKE '{dqdm}____00') AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        // For code 11 this keeps codes under 11 of up to 6 characters, or codes
                        // matching 11____00.
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");

                    }
                    else if (length == 4)
                    {
                        //2级

                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND a.PDQDM LIKE '{dqdm}%' AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        // With a 4-character code, every code under it is kept, whatever its
                        // length.
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");

                    }


                    break;
                    #endregion
                // At three levels only lengths 0 and 2 add a statement; with an empty code the
                // pattern becomes '____00'.
                case 3:
                    #region 3级过录

                    if (length == 0)
                    {
                        //省级
                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND (len(RTRIM(a.PDQDM)) <= 6 OR a.PDQDM LIKE '{dqdm}____00') AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");
                    }
                    else if (length == 2)
                    {
                        //一级
                        sSelectSQLBase = @"select a.PDQDM,sum(a.PFZ_NPJXSS) as X9,sum(b.PSPFW_XJ) as X17_3,sum(b.PQTZB_ZXGYZC_XJ) as X30_3,sum(c.PSPFW_XJ) as X17_4,sum(c.PQTZB_ZXGYZC_XJ) as X30_4 
							FROM T_JB2_1S_2010 a,T_JB2_3S_2010 b,T_JB2_3S_2010 c 
							WHERE a.PXXLBDM = '83  ' AND b.PXXLBDM = '83  ' AND c.PXXLBDM = '83  ' AND b.PFL = '1' AND c.PFL = '2'
							AND a.PDQDM LIKE '{dqdm}%' AND a.PDQDM = b.PDQDM AND a.PDQDM = c.PDQDM
							GROUP BY a.PDQDM";
                        // With a 2-character code, all codes under it are kept.
                        arrSQL.Add("insert into " + m_sTableName + " select aa.* from (" + sSelectSQLBase.Replace("{dqdm}", sDQDM) + ") aa");

                    }                    

                    #endregion
                    break;
                default:
                    throw (new ApplicationException("过录级次超过最大限度，最大只支持3级过录！"));
            }

            // All collected statements run through one ExecuteNonQuery call; an empty list passes
            // an empty array.
            string[] arrVail = new string[arrSQL.Count];
            arrSQL.CopyTo(arrVail);
            acc.ExecuteNonQuery(arrVail);
            // Success is judged by acc.ErroMessage, not by an exception. Any non-blank message is
            // written to the log and the method returns false.
            if (acc.ErroMessage.Trim() != "")
            {
                clsLog.WriteLog(acc);
                bResult = false;
            }
            else
            {
                bResult = true;
            }
            return bResult;
        }

    }
}
