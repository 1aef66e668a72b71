/*
 * Runs a personnel settlement report once for each code in a comma-separated fee package list and
 * merges the results into one DataSet, and looks up a customer name by outlet code.
 */
using System;
using System.Data;

namespace AlviRia.BLL
{
    /// <summary>
    /// 人员结算查询
    /// </summary>
    public class PersonSynth
    {
        public PersonSynth()
        {
        }

        #region 取得记录

        /// <summary>
        /// 取得记录
        /// </summary>
        /// <param name="strOUTID">网点代码</param>
        /// <param name="strAcccodeList">费用包列表</param>
        /// <param name="strStartDate">开始日期</param>
        /// <param name="strEndDate">结束日期</param>
        public DataSet GetAllRec(string strOUTID, string strAcccodeList,string strStartDate, string strEndDate)
        {
            char[] SingnChar = ",".ToCharArray();
            // Split keeps empty entries, so "A,,B" gives three codes and an empty input gives one
            // empty code, each of which is still queried.
            string[] AcccodeList = strAcccodeList.Split(SingnChar);

            DataSet ds_Temp = new DataSet();
            for (int i = 0; i < AcccodeList.Length; i++)
            {
                DataSet ds = new DataSet();
                DataModel.ST_REPORTS sReports = new AlviRia.DataModel.ST_REPORTS();
                sReports.RPT_PERSONSYNQUERY(strOUTID, AcccodeList[i], strStartDate, strEndDate, 
                    out ds);
                // Adding missing schema lets tables or columns first returned by a later code join
                // the accumulated set, and rows from every code are added to it.
                ds_Temp.Merge(ds,true, MissingSchemaAction.Add);      
            }   
            return ds_Temp;
        }

        #endregion

        #region 取得单位名

        /// <summary>
        /// 取得单位名
        /// </summary>
        public string GetCustomerName(string strOUTID)
        {
            DataModel.BASE_CUSTOMERS bCusumers = new AlviRia.DataModel.BASE_CUSTOMERS();
            DataSet ds = new DataSet();
            ds = bCusumers.GetByOutIDDS(strOUTID);
            // Requires the lookup to return at least one table with at least one row, otherwise
            // the indexing throws, and only the first row's NAME is used.
            return ds.Tables[0].Rows[0]["NAME"].ToString();
        }

        #endregion
    }
}
