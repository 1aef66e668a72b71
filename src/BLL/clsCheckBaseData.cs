/*
 * Clears a fixed set of spending columns in three year-suffixed tables, but only in rows whose pfl
 * is '2'. The three UPDATE statements are built from templates and have the year filled in. They
 * are then handed together to a single OleDataAcc call. Success is judged only by whether the data
 * access object reports blank error text afterwards.
 */
using System;
using DataAcc;
using CommonLib;

namespace BLL
{
	/// <summary>
	/// clsCheckBaseData 的摘要说明。
	/// </summary>
    public class clsCheckBaseData
	{
		public clsCheckBaseData()
		{
		}


        /// <summary>
        /// 生源内宣校获取函数
        /// </summary>
        /// <param name="sYear">年份</param>
        /// <returns></returns>
        public static bool SCYSNXX(string sYear)
        {
            string[] sSql = new string[3];
            sSql[0] = "";
            sSql[1] = "";
            sSql[2] = "";
            // Each statement sets every listed column to NULL only where pfl = '2', leaving other
            // rows untouched. The {year} placeholder in each table name is replaced below.
            sSql[0] = "UPDATE T_JB1_3_{year} SET\r\n   PSP_BGF = null,\r\n   PSP_SF = null,\r\n   PSP_DF = null,\r\n   PSP_YDF = null,\r\n   PSP_QNF = null,\r\n   PSP_CLF = null,\r\n   PSP_WXF = null,\r\n   PSP_PXF = null,\r\n   PSP_ZYCLF = null,\r\n   PSP_LWF = null,\r\n   PSP_FLF = null,\r\n   PSP_QT = null,\r\n   PZXGY_BGSB = null,\r\n   PZXGY_ZYSB = null,\r\n   PZXGY_JTGJ = null,\r\n   PZXGY_XXWL = null,\r\n   PZXGY_QTZBX = null,\r\n   PZXXM_FWJZ = null,\r\n   PZXXM_DXXS = null\r\n where pfl = '2'";
            sSql[1] = "UPDATE T_JB2_3_{year} SET\r\n   PSP_BGF = null,\r\n   PSPFW_SF = null,\r\n   PSPFW_DF = null,\r\n   PSPFW_YDF = null,\r\n   PSPFW_QNF = null,\r\n   PSPFW_CLF = null,\r\n   PSPFW_WXF = null,\r\n   PSPFW_PXF = null,\r\n   PSPFW_ZYCLF = null,\r\n   PSPFW_LWF = null,\r\n   PSPFW_FLF = null,\r\n   PSP_QT = null,  \r\n   PQTZB_ZXGYZC_BGSB = null,\r\n   PQTZB_ZXGYZC_ZYSB = null,\r\n   PQTZB_ZXGYZC_JTGJ = null,\r\n   PQTZB_ZXGYZC_XXWL = null,\r\n   PQTZB_ZXGYZC_QTZB = null,   \r\n   PQTZB_ZXXMZC_FWJZ = null,\r\n   PQTZB_ZXXMZC_DXXS = null\r\n where pfl = '2'";
            sSql[2] = "UPDATE T_JB3_3_{year} SET\r\n   PSYXJF_GZFL_JBGZ = NULL,\r\n   PSYXJF_GZFL_JTBT = NULL,\r\n   PSYXJF_GZFL_JJ = NULL,\r\n   PSYXJF_GZFL_BZJF = NULL,\r\n   PSYXJF_GZFL_QT = NULL,\r\n   PSYXJF_ZC_TXF = NULL,\r\n   PSYXJF_ZC_YLF = NULL,\r\n   PDGR_QT = NULL,\r\n   PSP_BGF = NULL,\r\n   PSYXJF_FWZC_SF = NULL,\r\n   PSYXJF_FWZC_DF = NULL,\r\n   PSYXJF_FWZC_YDF = NULL,\r\n   PSYXJF_FWZC_QNF = NULL,\r\n   PSYXJF_FWZC_CLF = NULL,\r\n   PSYXJF_FWZC_WXF = NULL,\r\n   PSYXJF_FWZC_BXF = NULL,\r\n   PSYXJF_FWZC_ZYCLF = NULL,\r\n   PSYXJF_FWZC_LWF = NULL,\r\n   PSYXJF_FWZC_FLF = NULL,\r\n   PSP_QT = NULL,\r\n   PSYXJF_ZBXZC_ZXGYZC_BGSB = NULL,\r\n   PSYXJF_ZBXZC_ZXGYZC_ZYSB = NULL,\r\n   PSYXJF_ZBXZC_ZXGYZC_JTGJ = NULL,\r\n   PSYXJF_ZBXZC_ZXGYZC_XXWL = NULL,\r\n   PSYXJF_ZBXZC_ZXGYZC_QTZBX = NULL,\r\n   PSYXJF_ZBXZC_ZXXM_FWJZ = NULL,\r\n   PSYXJF_ZBXZC_ZXXM_DXXS = NULL\r\n where pfl = '2' ";

            // sYear is spliced into the table names as plain text, so with "2011" T_JB1_3_{year}
            // becomes T_JB1_3_2011. It must therefore name tables that exist.
            sSql[0] = sSql[0].Replace("{year}", sYear);
            sSql[1] = sSql[1].Replace("{year}", sYear);
            sSql[2] = sSql[2].Replace("{year}", sYear);


            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);


            // The whole array goes to one call. How the three statements are run and reported is
            // left to OleDataAcc, and only its error text is read afterwards.
            da.ExecuteNonQuery(sSql);

            bool vret = true;
            // Any non-blank error text makes the result false. The error is not logged or passed
            // back here, so callers see only the boolean.
            if (da.ErroMessage.Trim() != "")
            {
                vret = false;
            }

            da.Dispose();
            da = null;
            return vret;

        }
    }
}
