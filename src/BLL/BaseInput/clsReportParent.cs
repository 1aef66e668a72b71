/*
 * Shared base for the yearly report classes. DeleteReportData deletes, from a table the caller
 * names, every row whose region code equals the given code. The data-access object's error message
 * is logged and turned into false.
 */
using System;
using CommonLib;
using DataAcc;

namespace BLL.BaseInput
{
    /// <summary>
    /// 基表报表父类
    /// </summary>
    public class clsReportParent
    {
        public clsReportParent()
        {
        }

        /// <summary>
        /// 删除基础数据
        /// </summary>
        /// <param name="sYear"></param>
        /// <param name="sDQDM"></param>
        /// <param name="sTableName"></param>
        /// <returns></returns>
        public bool DeleteReportData(string sYear, string sDQDM, string sTableName)
        {
            // The code is padded to eight characters, matching CHAR(8) storage; e.g. "11" becomes
            // "11" plus six spaces. Quotes are then doubled. The table name is inserted as given.
            string[] DelSqls = { "DELETE FROM " + sTableName + " WHERE PDQDM = '" + sDQDM.PadRight(8, ' ').Replace("'", "''") + "'" };
            OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);
            
            dataAcc.ExecuteNonQuery(DelSqls);

            // Success means an empty error message. Deleting zero rows still returns true.
            if (dataAcc.ErroMessage.Trim() != "")
            {
                clsLog.WriteLog(dataAcc);
                return false;
            }

            return true;
        }      
    }
}
