/*
 * Runs read-only lookups over the year-suffixed T_XXLB_ and T_DMDZB_ tables and the unsuffixed
 * T_LSGX table. Each public method builds a SQL string and runs it through a new OleDataAcc on
 * ConstString.p_sConn. It returns the first result table, the first row's name column, or null or
 * an empty string. Caller strings in WHERE clauses go through EscapeSql before being quoted, while
 * the year is appended straight into table names. The methods share no state, so they can be
 * called in any order.
 */
#region

using System.Data;
using System.Windows.Forms;
using DataAcc;
using CommonLib;

#endregion

namespace BLL
{
    public class XXFuZhuXinXi
    {
        /// <summary>
        /// 查询代码项：学校中来源文字开头的代码
        /// </summary>
        /// <param name="firstChar">学校中代码名称开头的文字（大写）</param>
        /// <returns></returns>
        public static DataTable GetXXLBByFirstChar(string firstChar, string year)
        {
            // The year becomes part of the table name, so a year value Y reads T_XXLB_Y.
            // PSTARTWITH must equal firstChar exactly.
            string sSql = "select * from T_XXLB_" + year + " where PSTARTWITH = '" + EscapeSql(firstChar) + "'";
            OleDataAcc DataAcc = new OleDataAcc(ConstString.p_sConn);
            DataSet dataSet = DataAcc.GetDataSet(sSql, "T_XXLB");
            // An empty result becomes null rather than an empty table, so callers must test for
            // null before reading rows.
            if (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count != 0)
            {
                return dataSet.Tables[0];
            }
            return null;
        }
        /// <summary>
        ///  查询代码项：学校中来源文字开头的代码
        /// </summary>
        /// <param name="firstChar">学校名称开头的文字（大写）</param>
        /// <returns></returns>
        public static DataTable GetXXLBByFirstChar(string firstChar, string sLSGXDM, string year)
        {
            // The join keeps only categories that are linked through T_DMDZB_.PXXLBDM to the given
            // PLSGXDM and also start with firstChar. A category appears once for each matching
            // mapping row.
            string strSql = "select a.* from T_XXLB_" + year + " a,T_DMDZB_" + year + " b where a.PSTARTWITH = '" + EscapeSql(firstChar) + "' and b.PLSGXDM = '" + EscapeSql(sLSGXDM) + "' and a.PLBDM = b.PXXLBDM";
            OleDataAcc Oda = new OleDataAcc(ConstString.p_sConn);
            DataSet dataSet = Oda.GetDataSet(strSql, "T_XXLB");
            // The data access object is disposed once the data set is fetched. Only the returned
            // DataSet is read after this point.
            Oda.Dispose();
            Oda = null;
            if (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count != 0)
            {
                return dataSet.Tables[0];
            }
            return null;
        }
        /// <summary>
        /// 查询 学校代码关系代码（每个学校里可选到的）
        /// </summary>
        /// <param name="sFirstChar">学校中代码名称开头的文字（大写）</param>
        /// <returns></returns>
        public static DataTable GetXXLSGXDMByFirstChar(string sFirstChar, string year)
        {
            // Returns only the PLSGXDM column of mapping rows whose PXXDMSW equals sFirstChar. The
            // table is named T_LSGXDM inside the data set.
            string strSql = "select PLSGXDM from T_DMDZB_" + year + "  where PXXDMSW = '" + EscapeSql(sFirstChar) + "'";
            OleDataAcc Oda = new OleDataAcc(ConstString.p_sConn);
            DataSet dataSet = Oda.GetDataSet(strSql, "T_LSGXDM");
            Oda.Dispose();
            Oda = null;
            if (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count != 0)
            {
                return dataSet.Tables[0];
            }
            return null;
        }
        /// <summary>
        /// 查询所有代码项：学校中来源类别
        /// </summary>
        /// <returns>tableResult</returns>
        public static DataTable GetALLXXLBB(string year)
        {
            // This has no filter, so it runs the same query as GetXXlbdm, but this overload maps
            // an empty result to null.
            string sSql = "select * from T_XXLB_" + year;
            OleDataAcc DataAcc = new OleDataAcc(ConstString.p_sConn);
            DataSet dataSet = DataAcc.GetDataSet(sSql, "T_XXLB");
            if (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count != 0)
            {
                return dataSet.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 根据学校类别代码，查出学校类别的名称
        /// </summary>
        /// <param name="xxlbdm">学校类别代码</param>
        /// <param name="year">年份</param>
        /// <returns>名称</returns>
        public static string GetXXLBMCBYDM(string xxlbdm,string year)
        {
            OleDataAcc DataAcc = new OleDataAcc(ConstString.p_sConn);
            string sSql = "select * from T_XXLB_" + year + " where PLBDM = '" + EscapeSql(xxlbdm) + "'";
            string tName = "T_XXLB";
            DataSet ds = DataAcc.GetDataSet(sSql, tName);
            // Only the first row's PLBMC is used when several rows match. When no row matches, an
            // empty string is returned, so callers cannot tell a missing code from a blank name.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["PLBMC"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 根据来生关系代码查出来生关系里的名称
        /// </summary>
        /// <param name="lsgxdm">来生关系代码</param>
        /// <returns>名称</returns>
        public static string GetLSGXMCBYDM(string lsgxdm)
        {
            OleDataAcc DataAcc = new OleDataAcc(ConstString.p_sConn);
            string sSql = "select * from T_LSGX where PLSGXDM = '" + EscapeSql(lsgxdm) + "'";
            string tName = "T_LSGX";
            DataSet ds = DataAcc.GetDataSet(sSql, tName);
            // As with the category name, no match gives an empty string and only the first
            // matching row counts.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["PLSGXMC"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 取得来源关系表的数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetLsgxdm()
        {
            OleDataAcc DataAcc = new OleDataAcc(ConstString.p_sConn);
            string sSql = "select * from T_LSGX ";
            string tName = "T_LSGX";
            DataSet ds = DataAcc.GetDataSet(sSql, tName);
            // Unlike the first-character lookups, an empty table is returned as it is. Null is
            // returned only when the data set itself is null.
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 查出学校类别的数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetXXlbdm(string year)
        {
            OleDataAcc DataAcc = new OleDataAcc(ConstString.p_sConn);
            string sSql = "select * from T_XXLB_" + year;
            string tName = "T_XXLB";
            DataSet ds = DataAcc.GetDataSet(sSql, tName);
            // An empty table is passed through unchanged. Compare GetALLXXLBB, which turns the
            // same empty result into null.
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取学校内代码和类别代码的匹配关系
        /// </summary>
        /// <param name="sYear">年度</param>
        /// <returns>DataTable：
        /// PLSGXDM-来生关系代码
        /// PXXLBDM-学校类别代码
        /// PLSGXMC-来生关系名称
        /// PLBMC-类别名称
        /// PXXDMSW-学校内代码第一个字
        /// </returns>
        public static DataTable GetPiPeiGuanXiInnerLSGXAndLBDM(string sYear)
        {
            // A T_DMDZB_ row is kept only when its PLSGXDM exists in T_LSGX and its PXXLBDM exists
            // in that year's T_XXLB_. The columns are aliased to the names listed in the returns
            // comment.
            string strSql = "select b.PLSGXDM as PLSGXDM,b.PXXLBDM as PXXLBDM ,c.PLSGXMC as PLSGXMC,a.PLBMC as PLBMC,b.PXXDMSW as PXXDMSW from T_XXLB_" + sYear + " a,T_DMDZB_" + sYear + " b,T_LSGX c where b.PLSGXDM = c.PLSGXDM and a.PLBDM = b.PXXLBDM";
            OleDataAcc Oda = new OleDataAcc(ConstString.p_sConn);
            DataSet dataSet = Oda.GetDataSet(strSql, "T_PiPeiGuanXi");
            Oda.Dispose();
            Oda = null;
            if (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count != 0)
            {
                return dataSet.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Each single quote is doubled, so a'b becomes a''b. Null passes through unchanged,
            // and C# concatenation adds nothing for null, so a null argument compares against an
            // empty quoted literal.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
