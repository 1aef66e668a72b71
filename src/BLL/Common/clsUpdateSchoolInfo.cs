/*
 * Writes one school's name details into the year table T_XX_{year}, and checks whether the school
 * has rows in that year's report tables. UpdateSchoolInfo finds the row by its four codes, creates
 * one if none matches, and writes the DataSet back through the same select. CheckSchoolHasData
 * unions three year tables. Both methods treat a non-blank ErroMessage from OleDataAcc as failure,
 * log it and return false.
 */
using System;
using DataAcc;
using System.Data;
using CommonLib;

namespace BLL.Common
{
    public class clsUpdateSchoolInfo
    {
        public clsUpdateSchoolInfo()
        {

        }

        /// <summary>
        /// 修改学校信息
        /// </summary>
        /// <param name="sNF">年份</param>
        /// <param name="sDQDM">地区代码</param>
        /// <param name="sLSGXDM">隶属关系代码</param>
        /// <param name="sXXLBDM">学校类别代码</param>
        /// <param name="sXXDM">学校代码</param>
        /// <param name="sXXMC">学校名称</param>
        /// <param name="sZGBMMC">主管部门名称</param>
        /// <param name="sXXOID">学校OID</param>
        /// <returns></returns>
        public bool UpdateSchoolInfo( string sNF , string sDQDM , string sLSGXDM , string sXXLBDM , string sXXDM , string sXXMC , string sZGBMMC , ref string sXXOID )
        {
            // Cleared first so that every false return leaves the caller with an empty OID.
            sXXOID = "";
            string strTableName = "T_XX_" + sNF;
            // The category code is trimmed and padded to four characters for the match, e.g. "12"
            // becomes "12" plus two spaces; a newly created row stores sXXLBDM as passed.
            string strSql = "select * from " + strTableName + " where PDQDM = '" + EscapeSql( sDQDM ) + "'  and PLSGXDM = '" + EscapeSql( sLSGXDM ) + "'  and PXXLBDM = '" + EscapeSql( sXXLBDM.Trim().PadRight( 4 , ' ' ) ) + "'  and PXXDM = '" + EscapeSql( sXXDM ) + "' ";
            string DQOID = "";
            // int.Parse throws FormatException for a non-numeric year. Both that and an unknown
            // region end the call with an exception rather than false, before any table is read.
            clsEntityDQ objDQ = clsEntityDQ.GetDqByDm( sDQDM , int.Parse( sNF ) );
            if( objDQ == null )
            {
                throw new Exception("不存在" + sDQDM + "地区代码");
            }
            DQOID = objDQ.P_OID;
            OleDataAcc oda = new OleDataAcc( ConstString.p_sConn );
            DataSet ds = oda.GetDataSet( strSql , strTableName );
            if( oda.ErroMessage.Trim() != "" )
            {
                clsLog.WriteLog( oda );
                return false;
            }
            DataRow dr;
            if( ds.Tables[0].Rows.Count == 0 )
            {
                // With no match, a new detached row gets a fresh GUID as POID, plus the four codes
                // and the region OID; it is attached to the table only further down.
                dr = ds.Tables[0].NewRow();
                dr["POID"] = Guid.NewGuid().ToString();
                dr["PDQDM"] = sDQDM;
                dr["PLSGXDM"] = sLSGXDM;
                dr["PXXLBDM"] = sXXLBDM;
                dr["PXXDM"] = sXXDM;
                dr["PDQOID"] = DQOID;
            }
            else
            {
                dr = ds.Tables[0].Rows[0];
            }
            // These fields are written for new and existing rows alike, so each save resets
            // PSFJYTG to 0.
            dr["PXXMC"] = sXXMC;
            dr["pZGBM"] = sZGBMMC;
            dr["PSFJYTG"] = 0;
            dr["PPYSZM"] = CommonLib.clsIME.GetSpellAbbr(sXXMC.Replace(" ",""));
            // NewRow leaves the row Detached, so only a new row is added here; an existing row is
            // already in the table and is updated in place.
            if( dr.RowState == System.Data.DataRowState.Detached )
            {
                ds.Tables[0].Rows.Add( dr );
            }
            oda.UpDateDataSet( ds , strSql , strTableName );
            if( oda.ErroMessage.Trim() != "" )
            {
                clsLog.WriteLog( oda );
                return false;
            }
            // POID is read from the row itself, so it is the existing OID on update and the new
            // GUID on insert.
            sXXOID = dr["POID"].ToString();
            return true;
        }

        /// <summary>
        /// 判断学校是否上报数据
        /// </summary>
        /// <param name="sYear">年份</param>
        /// <param name="sDQDM">地区代码</param>
        /// <param name="sLSGXDM">隶属关系代码</param>
        /// <param name="sXXLBDM">学校类别代码</param>
        /// <param name="sXXDM">学校代码</param>
        /// <returns></returns>
        public bool CheckSchoolHasData( string sYear , string sDQDM , string sLSGXDM , string sXXLBDM , string sXXDM )
        {
            sDQDM = EscapeSql( sDQDM );
            sLSGXDM = EscapeSql( sLSGXDM );
            sXXLBDM = EscapeSql( sXXLBDM );
            sXXDM = EscapeSql( sXXDM );
            // The year is appended to table names without escaping, so only non-empty all-digit
            // years pass: "2010" goes on, while "2010a" or "" returns false without querying.
            if( string.IsNullOrEmpty( sYear ) )
            {
                return false;
            }
            foreach( char c in sYear )
            {
                if( c < '0' || c > '9' )
                {
                    return false;
                }
            }
            string strSql = "SELECT POID FROM T_JB1_1_" + sYear + " WHERE PDQDM = '" + sDQDM + "' AND PLSGXDM = '" + sLSGXDM + "' AND PXXLBDM = '" + sXXLBDM + "' AND PXXDM = '" + sXXDM + "' " +
                               " UNION   SELECT POID FROM T_JB2_1_" + sYear + " WHERE PDQDM = '" + sDQDM + "' AND PLSGXDM = '" + sLSGXDM + "' AND PXXLBDM = '" + sXXLBDM + "' AND PXXDM = '" + sXXDM + "' " +
                               " UNION   SELECT POID FROM T_JB3_1_" + sYear + " WHERE PDQDM = '" + sDQDM + "' AND PLSGXDM = '" + sLSGXDM + "' AND PXXLBDM = '" + sXXLBDM + "' AND PXXDM = '" + sXXDM + "' ";
            OleDataAcc oda = new OleDataAcc( ConstString.p_sConn );
            DataSet ds = oda.GetDataSet( strSql , "TAB" );
            if( oda.ErroMessage.Trim() != "" )
            {
                clsLog.WriteLog( oda );
                return false;
            }
            return ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql( string value )
        {
            // Doubles each single quote, e.g. O'Neil becomes O''Neil; null stays null.
            return value == null ? null : value.Replace( "'" , "''" );
        }
    }
}
