/*
 * Checks whether any school code is recorded more than once under the same area code, within a
 * given area prefix, in a year's school table. A self-join finds rows that share area and school
 * code but differ in POID. The method returns true when there are none and otherwise logs each
 * clash. Query errors are reported through sMsg.
 */
using System;
using System.Data;
using DataAcc;
using CommonLib;
using System.Windows.Forms;

namespace BLL
{
	/// <summary>
	/// clsCheekSchoolCodeUnique 的摘要说明。
	/// </summary>
    public class clsCheekSchoolCodeUnique
	{
		public clsCheekSchoolCodeUnique()
		{
		}

        /// <summary>
        /// 校验同一地区高校代码是否唯一
        /// </summary>
        /// <param name="sYear">年份</param>
        /// <param name="sAreaCode">地区代码</param>
        /// <param name="sMsg">提示信息</param>
        /// <returns></returns>
        public static bool CheckShoolCodeUnique(string sYear, string sAreaCode, ref string sMsg)
        {
            sMsg = "";
            bool vRet = false;
            OleDataAcc da = null;

            try
            {
                // Two rows form a pair when PDQDM and PXXDM match but POID differs, so any row
                // returned means a duplicate. distinct collapses the mirrored pairs into one line
                // per area/school combination. Only school codes starting with 1 are examined.
                // sAreaCode is a prefix with quotes doubled, so an empty code covers every area.
                string sql = "select distinct a.pdqdm,a.pxxdm from T_XX_" + sYear +
                " a,T_XX_" + sYear + " b " +
                " where a.PDQDM like '" + sAreaCode.Trim().Replace("'", "''") + "%' and b.PDQDM like '" + sAreaCode.Trim().Replace("'", "''") + "%'" +
                " and a.PXXDM like '1%' and b.PXXDM like '1%'  and a.PXXDM = b.PXXDM and a.PDQDM = b.PDQDM " +
                " and a.POID <> b.POID ";

                da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(sql, "tab");
                // A query error fills sMsg and is logged but does not end the method. If reading
                // ds then throws, the handler returns false.
                if (da.ErroMessage.Trim() != "")
                {
                    sMsg = da.ErroMessage.Trim();
                    clsLog.WriteLog(da);
                }

                if (ds.Tables[0].Rows.Count == 0)
                {
                    vRet = true;
                }
                else
                {
                    // Duplicates are written only to the log. sMsg stays empty on this path and
                    // the method returns false.
                    string _sMsg = "同一地区高校代码不唯一：\r\n";
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        _sMsg += "地区代码（" + dr[0] + "） 学校代码（" + dr[1] + "）；\r\n";

                    }
                    clsLog.WriteLog(_sMsg);

                }


            }
            catch (Exception err)
            {
                clsLog.WriteLog(err);
                return false;
            }
            finally
            {
                if (da != null)
                {
                    da.Dispose();
                    da = null;
                }
            }

            return vRet;


        }
    }
}
