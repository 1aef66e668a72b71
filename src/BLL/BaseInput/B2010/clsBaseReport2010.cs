/*
 * Deletes one unit's rows from the 2010 base tables, and passes deletes of statistic tables on to
 * the shared parent helper. Compared with 2009, JB5 has its own case and a new kind JBBC1 maps to
 * a single T_JBBC1 table. Any kind without a case raises an exception instead of falling back to
 * T_JB5. The statements for the chosen kind run in one data-access call. An error message left
 * behind is logged and reported as false.
 */
using System;
using CommonLib;
using DataAcc;
using System.Windows.Forms;

namespace BLL.BaseInput.B2010
{
    /// <summary>
    /// 基表2010报表
    /// </summary>
    public class clsBaseReport2010 : clsReportParent, IBaseReport
    {
        public clsBaseReport2010()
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
            // Null becomes empty and single quotes are doubled, so an ID like O'K is sent as O''K.
            sOID = (sOID ?? "").Replace("'", "''");

            // JB1 to JB3 clear four tables each (_1 to _4). JB4, JB5 and JBBC1 clear one table
            // each.
            switch (BaseType)
            {
                case BaseTabe.JB1:
                    // Example: sYear "2010" and sOID "C3" give DELETE statements for T_JB1_1_2010
                    // through T_JB1_4_2010, each with WHERE POID = 'C3'.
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
                                          "DELETE FROM T_JB2_4_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls2;
                    break;
                case BaseTabe.JB3:
                    string[] DelSqls3 = { "DELETE FROM T_JB3_1_" + sYear + " WHERE POID = '" + sOID + "'", 
                                          "DELETE FROM T_JB3_2_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB3_3_" + sYear + " WHERE POID = '" + sOID + "'",
                                          "DELETE FROM T_JB3_4_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls3;
                    break;
                case BaseTabe.JB4:
                    string[] DelSqls4 = { "DELETE FROM T_JB4_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls4;
                    break;
                case BaseTabe.JB5:
                    string[] DelSqls5 = { "DELETE FROM T_JB5_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls5;
                    break;
                case BaseTabe.JBBC1:
                    // JBBC1 uses the name T_JBBC1_<year>, with no numeric split.
                    string[] DelSqls6 = { "DELETE FROM T_JBBC1_" + sYear + " WHERE POID = '" + sOID + "'" };
                    DelSqls = DelSqls6;
                    break;
                default:
                    // An unlisted kind raises an exception before any connection is opened, so
                    // nothing is deleted. The caller gets the exception rather than a false
                    // result.
                    throw new ApplicationException("提示：不支持的基表类型，不能删除。");
            }

            OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);
            
            // All chosen statements are sent together, and one error check covers them.
            dataAcc.ExecuteNonQuery(DelSqls);

            // A non-empty ErroMessage means failure. It is logged and turned into false.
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
            // Statistic data is deleted by region code through the parent, which ignores sYear.
            return DeleteReportData(sYear, sDQDM, sTableName);
        }
    }
}
