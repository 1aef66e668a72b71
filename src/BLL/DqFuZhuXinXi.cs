/*
 * Holds two static helper classes. DqFuZhuXinXi turns a code into its display name by reading one
 * of four code tables and returning the name column of the first match, or an empty string when no
 * row comes back. clsCustomList loads T_ZDYSX_{year} and T_ZDYSX_DQ_{year} into one DataSet and
 * writes an edited DataSet back with the same queries. Its private GetDataSet and UpdateDataSet
 * open a connection per call, dispose it in finally, and turn any OleDataAcc error message into an
 * exception that includes the SQL text.
 */
using System;
using System.Data;
using DataAcc;

namespace BLL
{
    /// <summary>
    /// 地区辅助信息
    /// </summary>
    public class DqFuZhuXinXi
    {
        #region 公共方法
        /// <summary>
        /// 根据行政区划代码获取名称
        /// </summary>
        /// <param name="PXZQHDM">行政区划代码</param>
        /// <returns></returns>
        public static string GetZhengQuHua( string PXZQHDM )
        {
            // ErroMessage is not inspected here, so the result depends only on whether a DataSet
            // with rows came back; otherwise the empty string is returned.
            OleDataAcc oda = new OleDataAcc( ConstString.p_sConn );
            string strSql = "select * from T_XZQHDM where PXZQHDM = '" + EscapeSql( PXZQHDM ) + "'";
            string strTableName = "T_XZQHDM";
            DataSet ds = oda.GetDataSet( strSql , strTableName );
            if( ds != null && ds.Tables[0].Rows.Count > 0 )
            {
                // If the code occurs more than once, only the first matching row is used.
                return ds.Tables[0].Rows[0]["PXZQHMC"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 根据边境属性代码获取名称
        /// </summary>
        /// <param name="PBJSXDM">边境属性代码</param>
        /// <returns></returns>
        public static string GetBianJingShuXing( string PBJSXDM )
        {
            OleDataAcc oda = new OleDataAcc( ConstString.p_sConn );
            string strSql = "select * from T_BJSXDM where PBJSXDM = '" + EscapeSql( PBJSXDM ) + "'";
            string strTableName = "T_BJSXDM";
            DataSet ds = oda.GetDataSet( strSql , strTableName );
            if( ds != null && ds.Tables[0].Rows.Count > 0 )
            {
                // Same pattern as GetZhengQuHua, reading PBJSXMC from T_BJSXDM.
                return ds.Tables[0].Rows[0]["PBJSXMC"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 根据普及教育情况代码获取名称
        /// </summary>
        /// <param name="PPJJYQKDM">普及教育情况代码</param>
        /// <returns></returns>
        public static string GetPuJiJiaoYu( string PPJJYQKDM )
        {
            OleDataAcc oda = new OleDataAcc( ConstString.p_sConn );
            string strSql = "select * from T_JYQKDM where PPJJYQKDM = '" + EscapeSql( PPJJYQKDM ) + "'";
            string strTableName = "T_JYQKDM";
            DataSet ds = oda.GetDataSet( strSql , strTableName );
            if( ds != null && ds.Tables[0].Rows.Count > 0 )
            {
                return ds.Tables[0].Rows[0]["PPJJYQKMC"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 根据属性代码获取名称
        /// </summary>
        /// <param name="PJJSXDM">属性代码</param>
        /// <returns></returns>
        public static string GetJiJingShuXing( string PJJSXDM )
        {
            OleDataAcc oda = new OleDataAcc( ConstString.p_sConn );
            string strSql = "select * from T_JJSXDM where PJJSXDM = '" + EscapeSql( PJJSXDM ) + "'";
            string strTableName = "T_JJSXDM";
            DataSet ds = oda.GetDataSet( strSql , strTableName );
            if( ds != null && ds.Tables[0].Rows.Count > 0 )
            {
                return ds.Tables[0].Rows[0]["PJJSXMC"].ToString();
            }
            return string.Empty;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql( string value )
        {
            // Doubles single quotes, e.g. a'b becomes a''b, and passes null through.
            return value == null ? null : value.Replace( "'" , "''" );
        }
        #endregion
    }
}

namespace BLL.CustomList
{
    public class clsCustomList
    {
        #region 公共方法
        /// <summary>
        /// 获取自定义指令数据
        /// </summary>
        /// <param name="aYear">年份</param>
        /// <returns></returns>
        public static DataSet GetData( string aYear )
        {
            // The year is appended directly to both names, e.g. "2010" reads T_ZDYSX_2010 and
            // T_ZDYSX_DQ_2010.
            string[] sSql = {
                                 "SELECT * FROM T_ZDYSX_" + aYear ,
                                 "SELECT * FROM T_ZDYSX_DQ_" + aYear
                             };
            // The DataSet tables are named "1" and "2" and paired with the queries by index;
            // SaveData uses the same names.
            string[] sTable = { "1" , "2" };
            return GetDataSet( sSql , sTable );
        }

        /// <summary>
        /// 保存自定义指令数据
        /// </summary>
        /// <param name="aYear">年份</param>
        /// <param name="ds">数据集</param>
        /// <returns></returns>
        public static bool SaveData( string aYear , DataSet ds )
        {
            // Uses the same two queries and names as GetData, so the DataSet passed in is expected
            // to hold tables "1" and "2" as GetData produced them, with the select text driving
            // the write.
            string[] sSql = {
                                 "SELECT * FROM T_ZDYSX_" + aYear ,
                                 "SELECT * FROM T_ZDYSX_DQ_" + aYear
                             };
            string[] sTable = { "1" , "2" };
            return UpdateDataSet( ds , sSql , sTable );
        }


        #endregion

        #region 私有方法
        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <param name="strSQLs">查询语句</param>
        /// <param name="strTableNames">填充DATASET表名</param>
        /// <returns></returns>
        private static DataSet GetDataSet( string[] strSQLs , string[] strTableNames )
        {
            DataSet ds = null;
            OleDataAcc curDataAcc = null;
            try
            {
                curDataAcc = new OleDataAcc( ConstString.GetConnectString() );
                ds = curDataAcc.GetDataSet( strSQLs , strTableNames );
                if( curDataAcc.ErroMessage.Trim() != "" )
                {
                    string sSQL = string.Empty;
                    for( int i = 0;i<strSQLs.Length;i++ )
                    {
                        // Each query goes on its own line, so the thrown message lists every
                        // statement after OleDataAcc's error text.
                        sSQL += "\r\n" + strSQLs[i];
                    }
                    throw ( new Exception( "获取数据信息失败。\n" + curDataAcc.ErroMessage + sSQL ) );
                }
            }
            catch( Exception e )
            {
                // Rethrows the exception, including the one built above; the finally block still
                // disposes the connection.
                throw e;
            }
            finally
            {
                if( curDataAcc != null )
                {
                    // Disposal runs on both success and failure, before the DataSet or the
                    // exception leaves the method.
                    curDataAcc.Dispose();
                    curDataAcc = null;
                }
            }
            return ds;
        }

        /// <summary>
        /// 更新数据集
        /// </summary>
        /// <param name="ds">数据集</param>
        /// <returns>是否更新成功</returns>
        private static bool UpdateDataSet( DataSet ds , string[] selSQL , string[] sTableName )
        {
            bool bRet = false;
            OleDataAcc curDataAcc = null;
            try
            {
                curDataAcc = new OleDataAcc( ConstString.GetConnectString() );
                // The result is whatever UpDateDataSet returns. A non-blank error message replaces
                // that result with an exception, so false comes back only when the adapter reports
                // false with no error text.
                bRet = curDataAcc.UpDateDataSet( ds , selSQL , sTableName );
                if( curDataAcc.ErroMessage.Trim() != "" )
                {
                    string sSQL = string.Empty;
                    for( int i = 0;i<selSQL.Length;i++ )
                    {
                        sSQL += "\r\n" + selSQL[i];
                    }
                    throw ( new Exception( "获取数据信息失败。\n" + curDataAcc.ErroMessage + sSQL ) );
                }
            }
            catch( Exception e )
            {
                throw e;
            }
            finally
            {
                if( curDataAcc != null )
                {
                    curDataAcc.Dispose();
                    curDataAcc = null;
                }
            }
            return bRet;
        }
        #endregion
    }
}
