/*
 * Reduces a template code to one of four item-group codes and returns that group's displayed rows
 * for the year, ordered by xh.
 */
using System;
using System.Data;
using DataAcc;
using CommonLib;
using System.Windows.Forms;

namespace BLL
{
    /// <summary>
    /// clsDataGLBXM 的摘要说明。
    /// </summary>
    public class clsDataGLBXM
    {
        public clsDataGLBXM()
        {
        }


        /// <summary>
        /// 根据相关的模板代码获取相关表层指令的基本信息
        /// </summary>
        /// <param name="GLBDM">模板代码</param>
        /// <param name="year">年份</param>
        /// <returns></returns>
        public DataSet Get_GLBXMbyGLBDM(string GLBDM, string year)
        {
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);

            // The suffixes _HJ, _ZY and _DF are removed wherever they occur, and the replacements
            // are case-sensitive. G1 and G1F in any case are kept, anything else ending in F
            // becomes G2F, and the rest become G2. So "G3F_HJ" gives G2F, while "g1_zy" keeps its
            // suffix and becomes G2.
            string sGLBDM = GLBDM.Replace("_HJ", "").Replace("_ZY", "").Replace("_DF", "").Trim();
            if (!sGLBDM.ToUpper().Equals("G1") && !sGLBDM.ToUpper().Equals("G1F"))
            {
                if (sGLBDM.ToUpper().EndsWith("F"))
                {
                    sGLBDM = "G2F";
                }
                else
                {
                    sGLBDM = "G2";
                }
            }

            return da.GetDataSet("select * from t_glbxm_" + year + " where glbdm = '" + sGLBDM.Replace("'", "''") + "' and SFXS <> 0 order by xh", "T_GLBXM");
        }


    }
}
