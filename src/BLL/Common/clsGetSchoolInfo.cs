/*
 * Looks up school rows for one year by joining the year-suffixed T_XX_ and T_XXLB_ tables with
 * T_LSGX. Only PXXLBDM values beginning with 1 and four fixed PLSGXDM codes are kept, and the
 * filter can be narrowed to one PXXDM.
 */
#region

using System.Data;
using DataAcc;
using CommonLib;

#endregion

namespace BLL.Common
{
    public class clsGetSchoolInfo
    {
        /// <summary>
        /// 查询本县高中的联招生信息
        /// </summary>
        /// <param name="sYear"></param>
        /// <param name="sXXDM"></param>
        /// <returns></returns>
        public DataSet GetGXDM(string sYear, string sXXDM)
        {
            string strSql = "SELECT a.*,b.PLSGXMC,c.PLBMC FROM T_XX_" + sYear + " a,T_LSGX b,T_XXLB_" + sYear + " c " +
                    " WHERE a.PXXLBDM LIKE '1%' and a.PLSGXDM IN( '11', '12','21','22')  and a.PLSGXDM = b.PLSGXDM and a.PXXLBDM = c.PLBDM";
            // sXXDM must not be null, because Trim is called on it. A blank or all-space value
            // adds no filter, so every matching school for the year is returned.
            if (sXXDM.Trim() != "")
            {
                strSql = strSql + " and a.PXXDM = '" + sXXDM.Trim().Replace("'", "''") + "'";
            }
 
            OleDataAcc DataAcc = new OleDataAcc(ConstString.p_sConn);
            DataSet ds2 = DataAcc.GetDataSet(strSql, "T_XX");
            DataAcc.Dispose();
            DataAcc = null;
            return ds2;
        }
    }
}
