/*
 * Returns the rows of one template code from the year's table, leaving out rows with SFXS equal to
 * 0 and ordering the rest by zldm.
 */
using System;
using System.Data;
using DataAcc;
using CommonLib;
using System.Windows.Forms;

namespace BLL
{
    /// <summary>
    /// clsDataGLBBCZL 的摘要说明。
    /// </summary>
    public class clsDataGLBBCZL
    {
        public clsDataGLBBCZL()
        {
        }


        /// <summary>
        /// 根据模板代码获取表层指例库的相关操作
        /// </summary>
        /// <param name="GLBDM">模板代码</param>
        /// <param name="year">年份</param>
        /// <returns></returns>
        public DataSet Get_GLBBCZLbyGLBDM(string GLBDM, string year)
        {
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            // A null GLBDM concatenates as empty text, so the filter becomes GLBDM = ''.
            return da.GetDataSet("select * from T_GLBBCZL_" + year + " where GLBDM = '" + (GLBDM == null ? null : GLBDM.Replace("'", "''")) + "' and SFXS <> 0 order by zldm", "T_GLBBCZL");
        }


    }
}
