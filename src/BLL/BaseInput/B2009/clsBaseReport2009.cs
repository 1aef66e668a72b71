/*
 * Deletes one unit's rows from the 2009 base tables, and passes deletes of statistic tables on to
 * the shared parent helper. The only difference from the 2008 layout is that JB1, JB2 and JB3 are
 * split into four tables each instead of three. The chosen statements all go to one data-access
 * call. Any error message it leaves is logged and reported as false.
 */
using System;
using CommonLib;
using DataAcc;

namespace BLL.BaseInput.B2009
{
    /// <summary>
    /// 基表2009报表
    /// </summary>
    public class clsBaseReport2009 : clsReportParent, IBaseReport
    {
        public clsBaseReport2009()
        {
        }

        /// <summary>
        /// 删除基表数据
        /// </summary>
        /// <param name="sYear"></param>
        /// <param name="sOID"></param>
        /// <param name="BaseType"></param>
        /// <returns></returns>
        public bool DeleteBaseReportData(string sYear, string sOID, BaseTabe BaseType)
        {
            string[] DelSqls;
            // Doubling quotes keeps an ID such as O'K inside its literal as O''K. A null ID turns
            // into an empty string, so it matches only rows whose POID is empty.
            sOID = (sOID ?? "").Replace("'", "''");

            // Three kinds fan out to four tables (_1 to _4). JB4 maps to one table. Any other
            // value, JB5 included, falls to default and deletes from T_JB5.
            switch (BaseType)
            {
                case BaseTabe.JB1:
                    // Example: sYear "2009" and sOID "B7" produce four statements, from
                    // T_JB1_1_2009 to T_JB1_4_2009, each with WHERE POID = 'B7'.
                    string[] DelSqls1 = { "DELETE FROM T_JB1_1_" + sYear + " WHERE POID = '" + sOID + "'", 
                                          "DELETE FROM T_JB1_2_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB1_3_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB1_4_" + sYear + " WHERE POID = '" + sOID + "'"};
                    DelSqls = DelSqls1;
                    break;
                case BaseTabe.JB2:
                    string[] DelSqls2 = { "DELETE FROM T_JB2_1_" + sYear + " WHERE POID = '" + sOID + "'", 
                                          "DELETE FROM T_JB2_2_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB2_3_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB2_4_" + sYear + " WHERE POID = '" + sOID + "'"};
                    DelSqls = DelSqls2;
                    break;
                case BaseTabe.JB3:
                    string[] DelSqls3 = { "DELETE FROM T_JB3_1_" + sYear + " WHERE POID = '" + sOID + "'", 
                                          "DELETE FROM T_JB3_2_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB3_3_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB3_4_" + sYear + " WHERE POID = '" + sOID + "'"};
                    DelSqls = DelSqls3;
                    break;
                case BaseTabe.JB4:
                    string[] DelSqls4 = { "DELETE FROM T_JB4_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls4;
                    break;
                default:
                    string[] DelSqls5 = { "DELETE FROM T_JB5_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls5;
                    break;
            }

            // A new data-access object is built from the shared connection string on every call.
            // Nothing here keeps it between calls.
            OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);
            
            dataAcc.ExecuteNonQuery(DelSqls);

            // Only the error text decides the result. Zero deleted rows still counts as success.
            if (dataAcc.ErroMessage.Trim() != "")
            {
                // The whole data-access object is handed to the logger, not just its message.
                clsLog.WriteLog(dataAcc);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 删除统计数据
        /// </summary>
        /// <param name="sYear"></param>
        /// <param name="sDQDM"></param>
        /// <param name="sTableName"></param>
        /// <returns></returns>
        public bool DeleteAnalyseReportData(string sYear, string sDQDM, string sTableName)
        {
            // Statistic data is deleted by region code through the parent class. sYear is passed
            // along, but the parent does not use it.
            return DeleteReportData(sYear, sDQDM, sTableName);
        }
    }
}
