/*
 * Runs the same alarm queries as ErrorQuery, with the same parameter tables and result handling,
 * against a different set of Oracle packages. Error types and both paged queries use
 * TRCPcsQueryErrorInfo. Substations and the PCS-by-substation lookup use ADMINQUERYIFNO, and the
 * full PCS list uses PcsQueryErrorInfo. Each call creates its own OraData and Hashtable, so
 * nothing is shared. Lookups return null when RunProcedure returns false, and the paged queries
 * return the DataSet together with a parsed row count.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OracleClient;
using DA;
namespace BLL
{
    //首页PCS查询信息方法
    public class TRCErrQuery
    {
        /// <summary>
        /// The constructor does nothing; every method builds its own data-access object per call.
        /// </summary>
        public TRCErrQuery()
        {         
        }


        /// <summary>
        /// 得到所有告警类别
        /// </summary>
        /// <returns></returns>
        public DataSet Get_All_Error()
        {
            DataSet tmpDS = new DataSet();
            DA.OraData tmpdata = new OraData();
            Hashtable tmpht = new Hashtable();
            // A true result keeps the cursor rows; false replaces the DataSet with null, so
            // callers must check before reading tables.
            if (tmpdata.RunProcedure("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "TRCPcsQueryErrorInfo.GETALLERRORTYPE"))
            {
            }
            else
            {
                tmpDS = null;
            }
            return tmpDS;
        }

        /// <summary>
        /// 得到所有的远动机代码和SubName
        /// </summary>
        /// <returns></returns>
        public DataSet Get_All_SubStationInfo()
        {
            DataSet tmpDS = new DataSet();
            Hashtable tmpht = new Hashtable();
            DA.OraData tmpdata = new OraData();
            // The substation list is read from ADMINQUERYIFNO.GetAllSubstation, and a false result
            // returns null rather than an empty DataSet.
            if (tmpdata.RunProcedure("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "ADMINQUERYIFNO.GetAllSubstation"))
            {
            }
            else
            {
                tmpDS = null;
            }
            return tmpDS;
        
        }

        /// <summary>
        /// 得到所有的监控主机代码和PCSName
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet Get_AllPcsInfo()
        {
            DataSet tmpDS = new DataSet();
            DA.OraData tmpdata = new OraData();
            Hashtable tmpht = new Hashtable();
            // This calls the same procedure, with the same empty table, as
            // ErrorQuery.Get_AllPcsInfo.
            if (tmpdata.RunProcedure("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "PcsQueryErrorInfo.GETALLPCSINFO"))
            {
            }
            else
            {
                tmpDS = null;
            }
            return tmpDS;
        }

        /// <summary>
        /// 根据远动机代码得到所属的监控主机代码和PCSName
        /// </summary>
        /// <param name="SubCode">远动机代码</param>
        /// <returns>DataSet</returns>
        public DataSet Get_Pcs_Info_By_SubCode(string SubCode)
        {
            DataSet tmpDS = new DataSet();
            Hashtable tmpht = new Hashtable();
            DA.OraData tmpdata = new OraData();
            // The code is passed unchecked as "SUBCODE" to the ADMINQUERYIFNO lookup, and a null
            // SubCode is added as a null value.
            tmpht.Add("SUBCODE", SubCode);
            if (tmpdata.RunProcedure("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "ADMINQUERYIFNO.GET_PCSINFO"))
            {
            }
            else
            {
                tmpDS = null;
            }
            return tmpDS;
        }

        /// <summary>
        /// 查询告警记录
        /// 有时间段
        /// </summary>
        /// <param name="SubCode">远动机代码(默认全部)</param>
        /// <param name="PcsCode">监控主机代码(为全部时为0)</param>
        /// <param name="BeginTime">起始时间(字符类型)</param>
        /// <param name="EndTime">终止时间(字符类型)</param>
        /// <param name="ErrorCode">告警类型(为全部时为0)</param>
        /// <param name="CurrentPage">当前页码(从0开始)</param>
        /// <param name="PageSize">每页显示条数(整数类型 0或者-1代表为全部)</param>
        /// <param name="OnlyStateNum">0返回数据 1只返回状态值(判断页面状态用)</param>
        /// <param name="TotalNum">输出条数</param>
        /// <returns>DataSet</returns>

        public DataSet Combin_Simple_Query(string SubCode, string PcsCode, string BeginTime, string EndTime, string ErrorCode, int CurrentPage, int PageSize, int OnlyStateNum, ref long TotalNum)
        {
          
                DataSet tmpDS = new DataSet();
                DA.OraData tmpdata = new OraData();
                Hashtable tmpht = new Hashtable();
                // The paging values go through untouched. The parameter notes give 0 or -1 for
                // PageSize as all rows, and 1 for OnlyStateNum as state-only output.
                tmpht.Add("PamSubCode", SubCode);
                tmpht.Add("pamCurrentPage", CurrentPage);
                tmpht.Add("pamPageSize", PageSize);
                tmpht.Add("pamIsStateNum", OnlyStateNum);

                // Only the exact text "全部" becomes error code 0. The PCS code and both time
                // strings are added the same way in either branch.
                if (ErrorCode == "全部")
                {
                    tmpht.Add("PAMPCSCODE", PcsCode);
                    tmpht.Add("BEGINTIME", BeginTime);
                    tmpht.Add("ENDTIME", EndTime);
                    tmpht.Add("PAMERRORCODE", 0);
                }
                else
                {
                    // Other text must parse as an integer. For example, "5" becomes 5, null
                    // becomes 0, and non-numeric text throws FormatException before any database
                    // call.
                    int iErrorCode = Convert.ToInt32(ErrorCode);
                    tmpht.Add("PAMPCSCODE", PcsCode);
                    tmpht.Add("BEGINTIME", BeginTime);
                    tmpht.Add("ENDTIME", EndTime);
                    tmpht.Add("PAMERRORCODE", iErrorCode);
                }

                // The "PamTotalNum" string is parsed into TotalNum; "120" sets it to 120. A null
                // or non-numeric result throws and leaves TotalNum as it was.
                TotalNum = long.Parse(tmpdata.RunProcedureWithReturn("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                    "TRCPcsQueryErrorInfo.COMBINQUERY", "PamTotalNum"));

                return tmpDS;
        }

        /// <summary>
        /// 查询告警记录
        /// 无时间段
        /// </summary>
        /// <param name="SubCode">远动机代码(默认全部)</param>
        /// <param name="CurrentPage">当前页码(从0开始)</param>
        /// <param name="PageSize">每页显示条数(整数类型 0或者-1代表为全部)</param>
        /// <param name="OnlyStateNum">0返回数据 1只返回状态值(判断页面状态用)</param>
        /// <param name="TotalNum">输出条数</param>
        /// <param name="pamtype">查询类型（1,2,3分别对应主键查询类型)</param>
        /// <param name="pamcontent">查询内容</param>
        /// <param name="pampcscode">监控主机代码</param>
        /// <returns>DataSet</returns>
        public DataSet Simple_Query(string SubCode, int pamtype, string pamcontent, string pampcscode, int CurrentPage, int PageSize, int OnlyStateNum, ref long TotalNum)
        {
            DataSet tmpDS = new DataSet();
            DA.OraData tmpdata = new OraData();
            Hashtable tmpht = new Hashtable();
            // Seven parameters are added, each under its own key, and none is checked or converted
            // here.
            tmpht.Add("PAMTYPE", pamtype);
            tmpht.Add("PAMCONTENT", pamcontent);
            tmpht.Add("PAMPCSCODE", pampcscode);
            tmpht.Add("PamSubCode", SubCode);
            tmpht.Add("pamCurrentPage", CurrentPage);
            tmpht.Add("pamPageSize", PageSize);
            tmpht.Add("pamIsStateNum", OnlyStateNum);
            // The row count is parsed from "PamTotalNum" exactly as in Combin_Simple_Query, but
            // against TRCPcsQueryErrorInfo.SIMPLEQUERY.
            TotalNum = long.Parse(tmpdata.RunProcedureWithReturn("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "TRCPcsQueryErrorInfo.SIMPLEQUERY", "PamTotalNum"));
            return tmpDS;
        }



    }
}
