/*
 * Reads rows from the year's JFBXX table, either for one JFBType or for all types, ordered by PXH.
 */
using System;
using System.Data;
using DataAcc;
using CommonLib;
using System.Windows.Forms;

namespace BLL
{
	/// <summary>
	/// clsDataJFBXX 的摘要说明。
	/// </summary>
	public class clsDataJFBXX
	{
		public clsDataJFBXX()
		{
		}

        /// <summary>
        /// 根据相关的表类型获取相关表指令的基本信息
        /// </summary>
        /// <param name="pblb">指令类型</param>
        /// <param name="year">年份</param>
        /// <returns></returns>
        public DataSet get_JFBXXbyPBLB(JFBType pblb, string year)
        {
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            // The enum is written as its integer value, so PBLB is matched numerically. The year
            // is spliced into the table name as given.
            return da.GetDataSet("select * from T_JFBXX_" + year + " where PBLB = "
                + Convert.ToInt32(pblb) + " order by PXH", "T_JFBXX");

        }

        /// <summary>
        /// 获取当前表指令的相关基本信息
        /// </summary>
        /// <param name="year">年份</param>
        /// <returns></returns>
        public DataSet get_JFBXXAll(string year)
        {
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            // Sorting by PBLB first keeps each type's rows together in PXH order.
            return da.GetDataSet("select * from T_JFBXX_" + year+ " ORDER BY PBLB,PXH", "T_JFBXX");
        }

    }
}
