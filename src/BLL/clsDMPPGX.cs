/*
 * Decides whether a school code, affiliation code and school category code form an allowed
 * combination for a given year. It first queries the year's mapping table for matching rows. For
 * affiliation codes ending in 4 or 5 it then applies year-specific rules that can only reject. It
 * returns true only when at least one mapping row matched.
 */
using System;
using System.Data;
using CommonLib;
using System.Windows.Forms;
using DataAcc;

namespace BLL
{
	/// <summary>
	/// Summary description for clsDMPPGX.
	/// </summary>
	public class clsDMPPGX
	{
		public clsDMPPGX()
		{
		}

        /// <summary>
        /// 校验代码匹配关系
        /// </summary>
        /// <param name="sYear">年份</param>
        /// <param name="sXXDM">学校代码</param>
        /// <param name="sLSGXDM">隶属关系代码</param>
        /// <param name="sXXLBDM">学校类别代码</param>
        /// <param name="sDQDM">地区代码</param>
        /// <returns></returns>
        public static bool JCPPGXDM(string sYear, string sXXDM, string sLSGXDM, string sXXLBDM,string sDQDM)
        {

            OleDataAcc da = null;
            
            try
            {
                // A blank school code, affiliation, category or year returns false at once. sDQDM
                // is not tested here; if it is null when the year rules read it, the handler
                // returns false.
                if (sXXDM.Trim() == "" || sLSGXDM.Trim() == "" || sXXLBDM.Trim() == "" || sYear.Trim() == "")
                {
                    return false;
                }

                // Only the first character of the school code is compared, against PXXDMSW. The
                // affiliation and category codes are prefix matches, so category "9" matches both
                // "91" and "92" rows.
                string sXXDMSW = sXXDM.Trim().Substring(0, 1);

                string sSql = "select * from T_DMDZB_" + sYear + " where PLSGXDM like '" + sLSGXDM.Trim().Replace("'", "''") +
                    "%' and PXXLBDM like '" + sXXLBDM.Trim().Replace("'", "''") + "%' and PXXDMSW = '" + sXXDMSW.Replace("'", "''") + "'";

                da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(sSql,"T_DMDZB");
                // A query error is logged and yields false.
                if (da.ErroMessage.Trim() != "")
                {
                    clsLog.WriteLog(da);
                    return false;
                }

                // EndsWith is applied to the untrimmed affiliation code. The rules below can
                // reject a combination but never accept one on their own.
                if (sLSGXDM.EndsWith("4") || sLSGXDM.EndsWith("5"))
                {
                    switch (sYear)
                    {
                        // In each year, a listed category fails unless the affiliation is exactly
                        // "14" and the area code starts with a listed prefix or equals 23270000.
                        // For example, in 2011, category 91 with affiliation 14 and area 65530100
                        // goes on to the row check, while affiliation 24 fails.
                        case "2011":

                            if ((sXXLBDM.Trim() == "91" || sXXLBDM.Trim() == "92") &&
                                (!(sLSGXDM == "14" && (sDQDM.StartsWith("6553") || sDQDM.StartsWith("232722") || sDQDM.StartsWith("232723") || sDQDM == "23270000"))))
                            {
                                return false;
                            }

                            break;

                        case "2010":

                            if ((sXXLBDM.Trim() == "91" || sXXLBDM.Trim() == "92") &&
                                (!(sLSGXDM == "14" && (sDQDM.StartsWith("6553") || sDQDM.StartsWith("232722") || sDQDM.StartsWith("232723") || sDQDM == "23270000"))))
                            {
                                return false;
                            }
                            break;

                        // In 2009 category 8 is added, and prefix 232701 replaces 232722 and
                        // 232723.
                        case "2009":

                            if ((sXXLBDM.Trim() == "8" || sXXLBDM.Trim() == "91" || sXXLBDM.Trim() == "92") &&
                                (!(sLSGXDM == "14" && (sDQDM.StartsWith("6553") || sDQDM.StartsWith("232701") || sDQDM == "23270000"))))
                            {
                                return false;
                            }

                            break;

                        // 2007 and 2008 share the 2009 area exceptions. Their two branches differ
                        // only in the category codes listed, so categories 212, 81, 82, 83, 91, 92
                        // and 931 are all treated alike.
                        case "2008":
                        case "2007":

                            if ((sXXLBDM.Trim() == "212") &&
                                (!(sLSGXDM == "14" && (sDQDM.StartsWith("6553") || sDQDM.StartsWith("232701") || sDQDM == "23270000"))))
                            {
                                return false;
                            }
                            else if ((sXXLBDM.Trim() == "81" || sXXLBDM.Trim() == "82" || sXXLBDM.Trim() == "83" || sXXLBDM.Trim() == "91" || sXXLBDM.Trim() == "92" || sXXLBDM.Trim() == "931") &&
                                (!(sLSGXDM == "14" && (sDQDM.StartsWith("6553") || sDQDM.StartsWith("232701") || sDQDM == "23270000"))))
                            {
                                return false;
                            }

                            break;

                        // Any other year string applies the same test as 2010 and 2011.
                        default:

                            if ((sXXLBDM.Trim() == "91" || sXXLBDM.Trim() == "92") &&
                                (!(sLSGXDM == "14" && (sDQDM.StartsWith("6553") || sDQDM.StartsWith("232722") || sDQDM.StartsWith("232723") || sDQDM == "23270000"))))
                            {
                                return false;
                            }

                            break;

                    }

                }

                // Passing the year rules is not enough: at least one mapping row must match.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;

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
        }

	}
}
