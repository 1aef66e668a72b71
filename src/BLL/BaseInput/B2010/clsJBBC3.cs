/*
 * Builds, fills and queries the per-year table T_JBBC3_<year>, which holds one numeric amount per
 * region code (PDQDM) and affiliation code (PLSGXDM). The year, set by the constructor and
 * defaulting to 2010, is the only state and supplies the table suffix in every method. ImportData
 * drops and recreates the table without a key, runs the caller's statements, and checks for
 * duplicate (PDQDM, PLSGXDM) pairs before adding the primary key. CheckAndCreateJBBC3 instead
 * creates the table with its key only when it is missing. GetData lists rows with region names
 * from T_DQ_<year>, and GetDataWithGL adds summed rows at several region levels.
 */
using System;
using CommonLib;
using DataAcc;
using System.Data;
using System.Windows.Forms;
namespace BLL.BaseInput.B2010
{
    /// <summary>
    /// 基表补充3
    /// </summary>
    public class clsJBBC3
    {
        /// <summary>
        /// 记录年度
        /// </summary>
        private int m_nYear = 2010;

        /// <summary>
        /// Keeps the default year of 2010.
        /// </summary>
        public clsJBBC3()
        {
        }

        /// <summary>
        /// 重载构造
        /// </summary>
        public clsJBBC3(int nYear)
        {
            // Every table name this instance builds uses this year as its suffix.
            m_nYear = nYear;
        }

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="DataSqls"></param>
        /// <returns></returns>
        public bool ImportData(string[] DataSqls)
        {
            // Stays false on every failure path. It becomes true only after the duplicate check
            // passes and the key statement is issued.
            bool bReturn = false;

            string delsql = "";
            OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);
            // The drop statement depends on the database type. SQL Server checks sysobjects for a
            // user table, and MySQL uses IF EXISTS.
            if (OleDataAcc.dbType == DBConnInfo.enumConnType.SqlServer)
            { 
                delsql = "\r\nIF EXISTS (SELECT 1 FROM  SYSOBJECTS WHERE  ID = OBJECT_ID('T_JBBC3{year}') AND   TYPE = 'U') \r\nDROP TABLE T_JBBC3{year}";
            }
            else if (OleDataAcc.dbType == DBConnInfo.enumConnType.MySql)
            {
                delsql = "DROP TABLE IF EXISTS T_JBBC3{year}";
            }
            else if (dataAcc.TableExist("T_JBBC3_" + this.m_nYear.ToString()))
            {
                delsql = "DROP TABLE T_JBBC3{year}";
            }         
            // The table is created without a primary key so duplicate rows can be imported and
            // reported before the key is added.
            string createsql = "\r\nCREATE TABLE T_JBBC3{year} (  \r\nPDQDM                CHAR(8)              NOT NULL,\r\nPXXDM                CHAR(5)              NOT NULL,\r\nPLSGXDM              CHAR(2)              NOT NULL,\r\nPXXLBDM              CHAR(4)              NOT NULL,\r\nPSJLX                CHAR(2)              NOT NULL, \r\nPQTPXJGCZBK          NUMERIC(18,0)        NULL)";
            
            // {year} becomes "_" plus the year, e.g. T_JBBC3{year} becomes T_JBBC3_2010. This
            // matches the name passed to TableExist above.
            string[] DelSqls = { delsql.Replace("{year}", "_" + this.m_nYear.ToString()), createsql.Replace("{year}", "_" + this.m_nYear.ToString()) };

            // If the drop or create reports an error, it is logged and the caller's statements
            // never run.
            dataAcc.ExecuteNonQueryNoTrans(DelSqls);

            if (dataAcc.ErroMessage.Trim() != "")
            {
                clsLog.WriteLog(dataAcc);
            }
            else
            {
                // The caller's statements run as given. Nothing here checks that they target this
                // year's table.
                dataAcc.ExecuteNonQuery(DataSqls);
                if (dataAcc.ErroMessage.Trim() != "")
                {
                    clsLog.WriteLog(dataAcc);
                }
                else
                {
                    // Grouping by region and affiliation with HAVING count(*) > 1 returns exactly
                    // the pairs that would break the primary key.
                    DataSet ds = dataAcc.GetDataSet("select pdqdm,PLSGXDM,count(*) from T_JBBC3_" + this.m_nYear.ToString() + " group by pdqdm,PLSGXDM having count(*) > 1", "temp");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string m_content = "";
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Each duplicate pair is appended as "region | affiliation、". For
                            // example, two pairs give "11000000 | 12、12000000 | 22、".
                            m_content = m_content + ds.Tables[0].Rows[i][0].ToString() + " | " + ds.Tables[0].Rows[i][1].ToString() + "、";
                        }
                        clsLog.WriteLog("以下地区代码和隶属关系匹配有重复：" + m_content);
                        // On duplicates, the imported rows stay in the table without a key, a
                        // message box is shown, and false is returned.
                        MessageBox.Show("提示：导入失败，地区代码和隶属关系匹配有重复，重复信息已写到日志中。", "提示信息");
                    }
                    else
                    {
                        // The key is added only after the data is known to be unique per (PDQDM,
                        // PLSGXDM), using the name PK_T_JBBC3_<year>.
                        dataAcc.ExecuteNonQuery("ALTER TABLE T_JBBC3_" + this.m_nYear.ToString() + " ADD CONSTRAINT PK_T_JBBC3_" + this.m_nYear.ToString() + " PRIMARY KEY(PDQDM,PLSGXDM)");
                        bReturn = true;
                    }
                }
            }

            return bReturn;
        }

        /// <summary>
        /// 检查当年的基表补充3表，不存在则创建
        /// </summary>
        /// <returns></returns>
        public bool CheckAndCreateJBBC3()
        {
            string sCurYear = this.m_nYear.ToString();

            bool bFlag = true;

            // Years before 2010 are skipped and reported as success. Parsing cannot fail because
            // the string came from an int.
            if (int.Parse(sCurYear) >= 2010)
            {
                OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);

                string sCurTableName = "T_JBBC3_" + sCurYear;

                // An existing table is left as it is, whatever its columns or key.
                if (!dataAcc.TableExist(sCurTableName))
                {
                    // Same columns as the table ImportData creates, but with the primary key
                    // declared inline.
                    string sql = "\r\nCREATE TABLE T_JBBC3{year} (  \r\nPDQDM                CHAR(8)              NOT NULL,\r\nPXXDM                CHAR(5)              NOT NULL,\r\nPLSGXDM              CHAR(2)              NOT NULL,\r\nPXXLBDM              CHAR(4)              NOT NULL,\r\nPSJLX                CHAR(2)              NOT NULL, \r\nPQTPXJGCZBK          NUMERIC(18,0)        NULL,\r\nconstraint PK_T_JBBC3{year} primary key (PDQDM,PLSGXDM))";
                    // As in ImportData, "{year}" becomes "_2010" for year 2010, giving
                    // T_JBBC3_2010.
                    sql = sql.Replace("{year}", "_" + sCurYear);
                    string[] sqlArr = { sql };
                    dataAcc.ExecuteNonQueryNoTrans(sqlArr);
                    // Only a failed create makes the result false.
                    if (dataAcc.ErroMessage.Trim() != "")
                    {
                        clsLog.WriteLog(dataAcc);
                        bFlag = false;
                    }
                }
                dataAcc.Dispose();
                dataAcc = null;
            }

            // True when the table already existed, was created, or the year is before 2010.
            return bFlag;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="sDQDM"></param>
        /// <returns></returns>
        public DataSet GetData(string sDQDM)
        {
            // The left join keeps rows whose region code has no entry in T_DQ_<year>. For those
            // rows PDQMC is null.
            string sql = "SELECT b.PMC AS PDQMC,a.PDQDM,a.PLSGXDM,a.PQTPXJGCZBK FROM T_JBBC3_" + this.m_nYear.ToString() + " a LEFT OUTER JOIN T_DQ_" + this.m_nYear.ToString() + " b ON a.PDQDM = b.PDQDM ";

            // "00" or a blank code means no filter. Otherwise the code is a prefix, e.g. "11"
            // selects PDQDM like '11%'. A null sDQDM would throw at Trim.
            if (sDQDM.Trim() != "00" && sDQDM.Trim() != "")
            {
                sql = sql + " where a.PDQDM like '" + sDQDM.Replace("'", "''") + "%' ";
            }
            sql = sql + " order by b.pdqdm ";

            OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);
            
            string m_tablename = "T_JBBC3_" + this.m_nYear.ToString() + "";
            // The result table is named after the source table. The DataSet is returned even after
            // an error has been logged.
            DataSet ds = dataAcc.GetDataSet(sql, m_tablename);

            if (dataAcc.ErroMessage.Trim() != "")
            {
                clsLog.WriteLog(dataAcc);

            }
            return ds;
        }


        public DataSet GetDataWithGL(string sDQDM, int nJC, RangeCalc.enumQSLX qslx)
        {
            string sql = "";
            string sqlCon = " ";
            // Without a ZhongYang or DiFang selection, the affiliation column is null on every row
            // and no affiliation filter is added.
            string sLSGX = " null as PLSGXDM ";
            if (qslx == BLL.RangeCalc.enumQSLX.ZhongYang)
            {
                // ZhongYang fixes the shown affiliation at '12' and keeps only rows stored with
                // '12'.
                sLSGX = " '12' as PLSGXDM ";
                sqlCon = " and plsgxdm = '12' ";
            }
            if (qslx == BLL.RangeCalc.enumQSLX.DiFang)
            {
                // DiFang does the same with '22'.
                sLSGX = " '22' as PLSGXDM ";
                sqlCon = " and plsgxdm = '22' ";
            }
            // Codes longer than four characters return detail rows, and four-character codes
            // return a total plus per-code sums. "00" returns national levels chosen by nJC. Any
            // other code, such as a two-character one, returns levels under that prefix.
            if (sDQDM.Length > 4)
            {
                // Rows are returned one per stored record without summing. PLSGXDM here is the
                // constant from sLSGX, not the stored value.
                sql = "SELECT b.PMC AS PDQMC,a.PDQDM,{lsgx},a.PQTPXJGCZBK FROM T_JBBC3_{year} a LEFT OUTER JOIN T_DQ_{year} b ON a.PDQDM = b.PDQDM  WHERE a.PDQDM like '" + sDQDM.Replace("'", "''") + "%' " + sqlCon;
            }
            else if (sDQDM.Length == 4)
            {
                // A four-character code yields a total row under its own code plus one sum per
                // stored region code under that prefix.
                sql = @"SELECT b.PMC AS PDQMC,a.PDQDM,{lsgx},a.PQTPXJGCZBK 
                        FROM (select '{dqdm}' as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE PDQDM LIKE '{dqdm}%' {qslx} 
                        union 
                        select pdqdm ,sum(pqtpxjgczbk) as pqtpxjgczbk  from t_jbbc3_{year} where PDQDM LIKE '{dqdm}%' {qslx} group by pdqdm) a LEFT OUTER JOIN T_DQ_{year} b ON a.PDQDM = b.PDQDM";
            }
            else if (sDQDM == "00")
            {
                // nJC 1 gives a grand total under the code '00' plus one sum per two-character
                // prefix.
                if (nJC == 1)
                {
                    sql = @"SELECT b.PMC AS PDQMC,a.PDQDM,{lsgx},a.PQTPXJGCZBK 
                        FROM (select '{dqdm}' as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE 1=1 {qslx} 
                        union 
                        select left(pdqdm,2) as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE 1=1 {qslx} 
                        group by left(pdqdm,2) 
                        ) a LEFT OUTER JOIN T_DQ_{year} b ON a.PDQDM = b.PDQDM";
                }
                else if (nJC == 2)
                {
                    // nJC 2 adds a row for each code of the form '__000000' under its own code,
                    // and sums all other codes by four-character prefix. For example, 11000000
                    // gets its own row and 11010000 counts toward '1101'.
                    sql = @"SELECT b.PMC AS PDQMC,a.PDQDM,{lsgx},a.PQTPXJGCZBK 
                        FROM (select '{dqdm}' as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE 1=1 {qslx} 
                        union 
                        select left(pdqdm,2) as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE 1=1 {qslx} group by left(pdqdm,2) 
                        union 
                        select pdqdm as dqdm,sum(pqtpxjgczbk) as pqtpxjgczbk  from t_jbbc3_{year} WHERE PDQDM LIKE '__000000' {qslx}  group by pdqdm  
                        union 
                        select left(pdqdm,4) as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE PDQDM NOT LIKE '__000000' {qslx} group by left(pdqdm,4) 
                        ) a LEFT OUTER JOIN T_DQ_{year} b ON a.PDQDM = b.PDQDM";
                }
                else
                {
                    // Any other nJC is like level 2, except the last part sums every stored code
                    // on its own, including the '__000000' codes.
                    sql = @"SELECT b.PMC AS PDQMC,a.PDQDM,{lsgx},a.PQTPXJGCZBK 
                        FROM (select '{dqdm}' as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE 1=1 {qslx} 
                        union 
                        select left(pdqdm,2) as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE 1=1 {qslx} group by left(pdqdm,2) 
                        union 
                        select left(pdqdm,4) as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE PDQDM NOT LIKE '__000000' {qslx} group by left(pdqdm,4) 
                        union 
                        select pdqdm as dqdm,sum(pqtpxjgczbk) as pqtpxjgczbk  from t_jbbc3_{year} WHERE 1=1 {qslx}  group by pdqdm  
                        ) a LEFT OUTER JOIN T_DQ_{year} b ON a.PDQDM = b.PDQDM";
                }
            }
            else
            {
                // For other codes the "total" row and the four-character groups cover only
                // regions under the given prefix.
                if (nJC == 1)
                {
                    // Example for "11" with nJC 1: a total row '11', the row for 11000000 if
                    // present, and four-character groups such as '1101' built from the other
                    // codes.
                    sql = @"SELECT b.PMC AS PDQMC,a.PDQDM,{lsgx},a.PQTPXJGCZBK 
                        FROM (select '{dqdm}' as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE PDQDM LIKE '{dqdm}%' {qslx} 
                        union 
                        select pdqdm as dqdm,sum(pqtpxjgczbk) as pqtpxjgczbk  from t_jbbc3_{year} WHERE PDQDM = '{dqdm}000000' {qslx}  group by pdqdm  
                        union 
                        select left(pdqdm,4) as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE PDQDM NOT LIKE '__000000' AND PDQDM LIKE '{dqdm}%' {qslx} group by left(pdqdm,4) 
                        ) a LEFT OUTER JOIN T_DQ_{year} b ON a.PDQDM = b.PDQDM";
                }
                else
                {
                    // Other nJC values list the prefix total, the four-character groups, and then
                    // every stored code under the prefix.
                    sql = @"SELECT b.PMC AS PDQMC,a.PDQDM,{lsgx},a.PQTPXJGCZBK 
                        FROM (select '{dqdm}' as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE PDQDM LIKE '{dqdm}%' {qslx} 
                        union 
                        select left(pdqdm,4) as PDQDM,sum(pqtpxjgczbk) as pqtpxjgczbk from t_jbbc3_{year} WHERE PDQDM NOT LIKE '__000000' AND PDQDM LIKE '{dqdm}%' {qslx} group by left(pdqdm,4) 
                        union 
                        select pdqdm as dqdm,sum(pqtpxjgczbk) as pqtpxjgczbk  from t_jbbc3_{year} WHERE PDQDM LIKE '{dqdm}%' {qslx}  group by pdqdm 
                        ) a LEFT OUTER JOIN T_DQ_{year} b ON a.PDQDM = b.PDQDM";
                }
            }
            // The ORDER BY is appended before the placeholders are filled, so it applies to every
            // branch.
            sql = sql + " order by b.pdqdm ";

            // {dqdm} gets the code with quotes doubled. {year} gets the bare year because these
            // templates already contain the underscore, e.g. t_jbbc3_2010.
            sql = sql.Replace("{dqdm}",sDQDM.Replace("'", "''"));
            sql = sql.Replace("{year}",this.m_nYear.ToString());
            // {qslx} is the affiliation condition. It is a single space when no affiliation is
            // selected, which leaves WHERE 1=1 harmless.
            sql = sql.Replace("{qslx}", sqlCon);
            sql = sql.Replace("{lsgx}", sLSGX);

            OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);
            
            string m_tablename = "T_JBBC3_" + this.m_nYear.ToString();
            // The DataSet is returned even when an error has been logged, so callers get whatever
            // GetDataSet produced.
            DataSet ds = dataAcc.GetDataSet(sql, m_tablename);

            if (dataAcc.ErroMessage.Trim() != "")
            {
                clsLog.WriteLog(dataAcc);
            }
            return ds;
        }
    }
}
