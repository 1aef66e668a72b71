/*
 * Compares the school table t_xx_{year} with a copy whose name carries the prefix sPre, matching
 * rows by poid, and deletes schools from the prefixed tables. GetMoreSchool returns the unmatched
 * rows from both sides as two DataSet tables. IsHaveMoreSchool runs the same comparison as counts
 * and reports whether either count is non-zero. deleteSchool removes the given OIDs from the
 * prefixed report and school tables in one batch. Query errors are logged in GetMoreSchool and
 * deleteSchool but thrown by IsHaveMoreSchool.
 */
using System;
using DataAcc;
using System.Data;

namespace BLL.DataTransfers
{
    public class clsMoreData
    {
        public clsMoreData()
        {

        }

        /// <summary>
        /// 查询机器和修改库学校不一至
        /// </summary>
        public DataSet GetMoreSchool( string sYear, string sPre, string sDQDM )
        {
            // Index 0 is the main table and index 1 the prefixed copy, e.g. year "2010" with
            // prefix "x_" gives t_xx_2010 and x_t_xx_2010. The two arrays are passed together,
            // query i with name i.
            string[] strTableName = new string[] { "t_xx_" + sYear, sPre + "t_xx_" + sYear };
            // The first query keeps only main-table rows whose region code starts with sDQDM, e.g.
            // "11" also matches "1101". The second has no region filter and returns every prefixed
            // row that has no poid match in the main table.
            string[] strSql = new string[] { "select * from "+strTableName[0]+" where (PDQDM LIKE '" + EscapeSql( sDQDM ) + "%') AND (NOT EXISTS (select * from " + strTableName[1] + " where " + strTableName[0] + ".poid = " + strTableName[1] + ".poid)) ",
                "select * from " + strTableName[1] + " where NOT EXISTS (select * from "+strTableName[0]+" where "+strTableName[0]+".poid = "+strTableName[1]+".poid) " };
            DataSet ds = null;
            OleDataAcc oda = null;
            try
            {
                oda = new OleDataAcc( ConstString.p_sConn );
                ds = oda.GetDataSet( strSql , strTableName );
                if( oda.ErroMessage.Trim() != "" )
                {
                    CommonLib.clsLog.WriteLog( oda );
                }
            }
            catch( Exception ex )
            {
                CommonLib.clsManageException.ManageException( ex );
            }
            finally
            {
                if( oda != null )
                {
                    oda.Dispose();
                }
                oda = null;
            }
            // ds stays null when an exception is caught before GetDataSet returns.
            return ds;
        }

        /// <summary>
        /// 是否有对不上的数据
        /// </summary>
        /// <param name="sYear"></param>
        /// <param name="sPre"></param>
        /// <param name="sDQDM"></param>
        /// <returns></returns>
        public bool IsHaveMoreSchool( string sYear, string sPre, string sDQDM )
        {
            string[] strTableName = new string[] { "t_xx_" + sYear, sPre + "t_xx_" + sYear };
            string[] strSql = new string[] { "select Count(*) from " + strTableName[0] + " where (PDQDM LIKE '" + EscapeSql( sDQDM ) + "%') AND  (NOT EXISTS (select * from " + strTableName[1] + " where " + strTableName[0] + ".poid = " + strTableName[1] + ".poid)) ",
                "select Count(*) from " + strTableName[1] + " where NOT EXISTS (select * from " + strTableName[0] + " where " + strTableName[0] + ".poid = " + strTableName[1] + ".poid) " };

            OleDataAcc oda = new OleDataAcc( ConstString.p_sConn );
            DataSet ds = oda.GetDataSet( strSql , strTableName );
            if( oda.ErroMessage.Trim() != "" )
            {
                // A query error is thrown to the caller here, unlike GetMoreSchool, which only
                // logs it.
                throw new Exception( oda.ErroMessage );
            }
            oda.Dispose();
            oda = null;

            // Each query returns one row holding one count, and the two counts are summed; e.g. 0
            // on one side and 2 on the other gives true.
            int nNum = Convert.ToInt32( ds.Tables[0].Rows[0][0] ) + Convert.ToInt32( ds.Tables[1].Rows[0][0] );
            return nNum > 0;
        }

        /// <summary>
        /// 删除学校
        /// </summary>
        /// <param name="sYear"></param>
        /// <param name="sPre"></param>
        /// <param name="sOIDs"></param>
        /// <returns></returns>
        public bool deleteSchool( string sYear, string sPre, string[] sOIDs )
        {
            // Stays false unless the batch finishes with a blank error message; a logged error and
            // a caught exception both return false.
            bool bRet = false;
            //删除学校基本信息，所有表都要该
            string[] sTables = new string[] { sPre + "t_jb1_1_" + sYear, sPre + "t_jb1_2_" + sYear, sPre + "t_jb1_3_" + sYear,
                sPre+"t_jb2_1_"+sYear,sPre+"t_jb2_2_"+sYear,sPre+"t_jb2_3_"+sYear,sPre+"t_jb3_1_"+sYear,sPre+"t_jb3_2_"+sYear,
                sPre+"t_jb3_3_"+sYear,sPre+"t_jb2_3_"+sYear,sPre+"t_xx_"+sYear};
            // Builds one statement per OID per table, OID first; e.g. 2 OIDs over the 11 table
            // names give 22 deletes. t_xx comes last in the table list, so each school row is
            // deleted after its report rows.
            string[] sSql = new string[sTables.Length * sOIDs.Length];
            int ncount = 0;
            for( int i = 0; i < sOIDs.Length; i++ )
            {
                for( int j = 0; j < sTables.Length; j++ )
                {
                    sSql[ncount] = ( "delete from " + sTables[j] + " where poid = '" + EscapeSql( sOIDs[i] ) + "'" );
                    ncount++;
                }
            }
            OleDataAcc oda = null;
            try
            {
                oda = new OleDataAcc( ConstString.p_sConn );
                oda.ExecuteNonQuery( sSql );
                if( oda.ErroMessage.Trim() != "" )
                {
                    CommonLib.clsLog.WriteLog( oda );
                }
                else
                {
                    bRet = true;
                }
            }
            catch( Exception ex )
            {
                CommonLib.clsManageException.ManageException( ex );
            }
            finally
            {
                if( oda != null )
                {
                    oda.Dispose();
                }
                oda = null;
            }
            return bRet;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql( string value )
        {
            return value == null ? null : value.Replace( "'" , "''" );
        }
    }
}
