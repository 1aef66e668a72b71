/*
 * Deletes one unit's rows from the 2008 base tables, and passes deletes of statistic tables on to
 * the shared parent helper. DeleteBaseReportData uses the base-table kind to choose which
 * year-suffixed tables to clear. It builds one DELETE per table keyed on POID and hands the whole
 * array to a new data-access object in a single call. An error message left on that object is
 * logged and turned into a false result. DeleteAnalyseReportData only forwards its arguments to
 * clsReportParent.DeleteReportData.
 */
using System;
using CommonLib;
using DataAcc;

namespace BLL.BaseInput.B2008
{
    /// <summary>
    /// 基表2008报表类
    /// </summary>
    public class clsBaseReport2008 : clsReportParent, IBaseReport
    {
        public clsBaseReport2008()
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
            // Null becomes an empty string so Replace cannot fail. Each single quote is doubled so
            // it stays inside the SQL literal, e.g. O'K becomes O''K.
            sOID = (sOID ?? "").Replace("'", "''");

            // JB1 to JB3 each span three tables with suffixes _1 to _3. JB4 has a single table.
            // Every other value lands in default and clears T_JB5 for that year.
            switch (BaseType)
            {
                case BaseTabe.JB1:
                    // Example: sYear "2008" and sOID "A1" give "DELETE FROM T_JB1_1_2008 WHERE
                    // POID = 'A1'" and the same for _2 and _3. sYear is pasted in unchanged, so it
                    // must match the table suffix exactly.
                    string[] DelSqls1 = { "DELETE FROM T_JB1_1_" + sYear + " WHERE POID = '" + sOID + "'", 
                                          "DELETE FROM T_JB1_2_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB1_3_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls1;
                    break;
                case BaseTabe.JB2:
                    string[] DelSqls2 = { "DELETE FROM T_JB2_1_" + sYear + " WHERE POID = '" + sOID + "'", 
                                          "DELETE FROM T_JB2_2_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB2_3_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls2;
                    break;
                case BaseTabe.JB3:
                    string[] DelSqls3 = { "DELETE FROM T_JB3_1_" + sYear + " WHERE POID = '" + sOID + "'", 
                                          "DELETE FROM T_JB3_2_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB3_3_" + sYear + " WHERE POID = '" + sOID + "'" };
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

            OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);
            
            // All statements go to the data layer in one call. The error check below covers the
            // batch as a whole, not each table.
            dataAcc.ExecuteNonQuery(DelSqls);

            // Success is judged only by an empty ErroMessage. A delete that matches no rows still
            // returns true.
            if (dataAcc.ErroMessage.Trim() != "")
            {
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
            // Statistic tables are keyed by region code rather than POID, so this delegates to the
            // parent.
            return DeleteReportData(sYear, sDQDM, sTableName);
        }
    }
}
