/*
 * Wraps Oracle stored-procedure calls for login state and alarm-record lookups. Each method builds
 * a fresh OraData and a Hashtable of named parameters, names one package procedure, and hands both
 * to a single OraData call. No state is kept between calls, so the methods can run in any order.
 * The lookups return a DataSet filled through the "Re_CURSOR" cursor, or null when RunProcedure
 * returns false. The two paged queries also read the "PamTotalNum" value back and parse it into
 * the caller's ref count.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OracleClient;
using DA;
namespace BLL
{
    /// <summary>
    /// Neither method takes input, so both send an empty parameter table to the accessstate
    /// package.
    /// </summary>
    public class SysAccess
    { 
         /// <summary>
        /// 用户登录更新登录状态表方法。
        /// </summary>
        public void LoginSuccess()
        {
            DA.OraData pamdata = new OraData();
            Hashtable pamht = new Hashtable();
            

            // No value is read back, so the caller gets no sign of whether the login update took
            // effect.
            pamdata.RunProcedureNoReturn(pamht, "accessstate.LoginSuccess");

        }
        /// <summary>
        /// 得到登录用户状态信息方法。
        /// </summary>
        /// <returns>用户状态信息</returns>
        public string GetAccessInfo()
        {
            DA.OraData pamdata = new OraData();
            Hashtable pamht = new Hashtable();

            // The result is the string the call yields for the VarChar value named
            // "pamaccessinfo".
            return pamdata.RunProcedureNoRecord("pamaccessinfo", OracleType.VarChar, pamht, "accessstate.GetAccessInfo");
 
        }
    }

    //首页PCS查询信息方法
    public class ErrorQuery
    {
        /// <summary>
        /// The constructor does nothing, and each method creates its own OraData, so one instance
        /// can serve any number of calls.
        /// </summary>
        public ErrorQuery()
        {         
        }


        /// <summary>
        /// 得到所有告警类别
        /// </summary>
        /// <returns></returns>
        public DataSet Get_All_Error()
        {
            // The DataSet is created first because RunProcedure takes it by ref to receive the
            // rows from the "Re_CURSOR" cursor.
            DataSet tmpDS = new DataSet();
            DA.OraData tmpdata = new OraData();
            Hashtable tmpht = new Hashtable();
            // The success branch is empty, so only a false result acts: the DataSet is replaced
            // with null, and callers must check for null before reading tables.
            if (tmpdata.RunProcedure("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "PcsQueryErrorInfo.GETALLERRORTYPE"))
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
            DA.OraData tmpdata = new OraData();
            Hashtable tmpht = new Hashtable();
            // This uses the same pattern as Get_All_Error with a different procedure, so null
            // again means RunProcedure returned false.
            if (tmpdata.RunProcedure("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "PcsQueryErrorInfo.GetAllSubstation"))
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
            DA.OraData tmpdata = new OraData();
            Hashtable tmpht = new Hashtable();
            // The code is added unchecked as "SUBCODE". A null SubCode goes in as a null value,
            // since Hashtable.Add accepts null values.
            tmpht.Add("SUBCODE", SubCode);
            if (tmpdata.RunProcedure("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "PcsQueryErrorInfo.GET_PCSINFO"))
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
          
                // Unlike the lookups, this method returns the DataSet whatever the call leaves in
                // it, and the count comes from the same call.
                DataSet tmpDS = new DataSet();
                DA.OraData tmpdata = new OraData();
                Hashtable tmpht = new Hashtable();
                tmpht.Add("PamSubCode", SubCode);
                tmpht.Add("pamCurrentPage", CurrentPage);
                tmpht.Add("pamPageSize", PageSize);
                tmpht.Add("pamIsStateNum", OnlyStateNum);

                // Only the exact text "全部" maps to error code 0. Both branches add the same
                // PcsCode and time keys, so only PAMERRORCODE differs.
                if (ErrorCode == "全部")
                {
                    tmpht.Add("PAMPCSCODE", PcsCode);
                    tmpht.Add("BEGINTIME", BeginTime);
                    tmpht.Add("ENDTIME", EndTime);
                    tmpht.Add("PAMERRORCODE", 0);
                }
                else
                {
                    // Any other text must parse as an integer. For example, "12" becomes 12, a
                    // null string becomes 0 just like "全部", and non-numeric text throws
                    // FormatException before the procedure runs.
                    int iErrorCode = Convert.ToInt32(ErrorCode);
                    tmpht.Add("PAMPCSCODE", PcsCode);
                    tmpht.Add("BEGINTIME", BeginTime);
                    tmpht.Add("ENDTIME", EndTime);
                    tmpht.Add("PAMERRORCODE", iErrorCode);
                }

                // The "PamTotalNum" value comes back as a string and is parsed into TotalNum; "37"
                // sets TotalNum to 37. A null or non-numeric result throws here and leaves
                // TotalNum unchanged.
                TotalNum = long.Parse(tmpdata.RunProcedureWithReturn("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                    "PcsQueryErrorInfo.COMBINQUERY", "PamTotalNum"));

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
            // All seven inputs pass through unchanged, because nothing is parsed or checked here.
            // Each key is added once, so Hashtable.Add cannot throw for a duplicate key.
            tmpht.Add("PAMTYPE", pamtype);
            tmpht.Add("PAMCONTENT", pamcontent);
            tmpht.Add("PAMPCSCODE", pampcscode);
            tmpht.Add("PamSubCode", SubCode);
            tmpht.Add("pamCurrentPage", CurrentPage);
            tmpht.Add("pamPageSize", PageSize);
            tmpht.Add("pamIsStateNum", OnlyStateNum);
            // The count is handled as in Combin_Simple_Query: the parsed "PamTotalNum" value
            // becomes TotalNum, and a null or non-numeric result throws.
            TotalNum = long.Parse(tmpdata.RunProcedureWithReturn("Re_CURSOR", OracleType.Cursor, ref tmpDS, tmpht,
                "PcsQueryErrorInfo.SIMPLEQUERY", "PamTotalNum"));
            return tmpDS;
        }



    }
}
