/*
 * Reads print-directory data from T_PRINTDIRECTORY_{year} for one year, fixed at construction.
 * GetPrintShow joins the directory with t_jfbxx_{year} for a list of table codes and returns the
 * rows in directory order. GetStartPageNum returns the starting page recorded for one report. Each
 * call opens its own OleDataAcc and disposes it; errors are logged, and GetStartPageNum falls back
 * to -1.
 */
using System;
using System.Data;
using DataAcc;
using CommonLib;

namespace BLL
{
    /// <summary>
    /// 点击打印预览时 类
    /// </summary>
    public class clsPrintShow
    {
        #region 变量
        /// <summary>
        /// The year is appended as given to both table names used by this class.
        /// </summary>
        string _year = string.Empty;
        #endregion

        #region 构造函数
        public clsPrintShow( string year )
        {
            _year = year;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 查询要打印表
        /// <param name="arr">打印表名</param>
        /// <param name="type">1学校 2地区</param>
        /// </summary>
        public DataTable GetPrintShow( System.Collections.ArrayList arr , int type )
        {           
            // Builds the body of an IN list by joining the escaped names with ','; the outer
            // quotes come from the SQL text below. An empty list throws on arr[0].
            string pBeginTable = EscapeSql( arr[0].ToString() );
            if( arr.Count > 1 )
            {
                for( int i = 0;i<arr.Count; i++ )
                {
                    pBeginTable = pBeginTable + "','" + EscapeSql( arr[i].ToString() );
                }
            }

            string SQLMX = "";
            // The static type set through ConstString.SetDbType picks the concatenation syntax:
            // CONCAT for Oracle and + otherwise. Both put three spaces between PBJC and PBMC.
            if( OleDataAcc.dbType == DBConnInfo.enumConnType.Oracle )
            {
                SQLMX = "select CONCAT(b.PBJC,'   ',b.PBMC) as PBJC,a.PBEGINPAGE,a.PPAGECOUNT,a.PTABLENAME,a.pTableLabel from T_PRINTDIRECTORY_" + _year + " a ,t_jfbxx_" + _year
                                + " b where a.ptablename = b.pbdm and a.ptabletype = " + type + " and b.pbdm in ('" + pBeginTable + "') order by a.parraynum";
            }
            else
            {
                SQLMX = "select b.PBJC+'   '+b.PBMC as PBJC,a.PBEGINPAGE,a.PPAGECOUNT,a.PTABLENAME,a.pTableLabel from T_PRINTDIRECTORY_" + _year + " a ,t_jfbxx_" + _year
                                + " b where a.ptablename = b.pbdm and a.ptabletype = " + type + " and b.pbdm in ('" + pBeginTable + "') order by a.parraynum";
            }
            string tableNameMX = "T_PRINTDIRECTORY";

            OleDataAcc dataaccMX = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = dataaccMX.GetDataSet( SQLMX , tableNameMX );
            if( dataaccMX.ErroMessage.Trim() != "" )
            {
                // A query error is only logged; the method still returns the first table whenever
                // a DataSet came back.
                clsLog.WriteLog( dataaccMX );
            }
            dataaccMX.Dispose();
            dataaccMX = null;
            if( ds != null )
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 获取打印起始页数
        /// </summary>
        /// <param name="sReportCode">报表编号</param>
        /// <param name="sType">0：院校报表，1：地区报表</param>
        /// <returns>起始页数（-1：未查询到起始页数，及查询失败。）</returns>
        public int GetStartPageNum( string sReportCode , string sType )
        {
            int nPageNum = -1;
            OleDataAcc oda = null;
            try
            {
                // An empty type defaults to 0. A non-numeric type makes Convert.ToInt32 throw,
                // which the catch below handles, leaving -1; null converts to 0.
                if( sType == "" )
                {
                    sType = "0";
                }
                // This filters on pTableLabel, while GetPrintShow applies its type to ptabletype.
                string strSql = "select PBEGINPAGE from T_PRINTDIRECTORY_" + _year + " where pTableName = '" + EscapeSql( sReportCode ) + "' and pTableLabel = " + Convert.ToInt32( sType );
                string strTableName = "T_PRINTDIRECTORY";
                oda = new OleDataAcc( ConstString.p_sConn );
                DataSet ds = oda.GetDataSet( strSql , strTableName );
                if( oda.ErroMessage.Trim() != "" )
                {
                    clsLog.WriteLog( oda );
                }
                // A missing row, a NULL PBEGINPAGE and a failed query all keep the -1 default.
                if( ds != null && ds.Tables[0].Rows.Count > 0 && !Convert.IsDBNull( ds.Tables[0].Rows[0][0] ) )
                {
                    nPageNum = Convert.ToInt32( ds.Tables[0].Rows[0][0] );
                }
            }
            catch( Exception ex )
            {
                clsManageException.ManageException( ex );
            }
            finally
            {
                if( oda != null )
                {
                    oda.Dispose();
                }
                oda = null;
            }
            return nPageNum;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql( string value )
        {
            return value == null ? null : value.Replace( "'" , "''" );
        }
        #endregion
    }
}
