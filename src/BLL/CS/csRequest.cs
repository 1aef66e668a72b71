/*
 * Business-layer access for service requests. Most methods build a QueryParameterCollection whose
 * @trantype value picks a branch of a named stored procedure, run it through DBConn, and return a
 * DataSet, a scalar string or nothing. The Save family wraps each call in an Open/Close pair;
 * other methods, including the static helpers, write through Save or read through Save_DS on a
 * fresh csRequest instance. ModuleShow and defaultdispatch combine several of these loads to work
 * out panel visibility flags or to insert default dispatch rows. The email methods read the
 * NOTES_PWD control values for a mail password and a site prefix before calling SendMail.
 */
using System;
using System.Data;
using CommonFuns;
using Websharp.Base;

namespace BLL.CS
{
    /// <summary>
    /// Summary description for csReqeust.
    /// </summary>
    public class csRequest : BLLBase
    {
        public csRequest()
        {
        }

        #region Public Functions

        /// <summary>
        ///  Save data (Insert , Update , Delete )
        ///  和存储过程对应的SQL 语句为 insert ,update ,delete 语句
        /// </summary>
        /// <param name="p_strSp"></param>
        /// <param name="p_colParam"></param>
        public void Save(string p_strSp, QueryParameterCollection p_colParam)
        {
            // Opens the connection before executing, and the finally block closes it. The
            // connection is therefore released even when the stored procedure throws, and the
            // exception still reaches the caller.
            DBConn.Open();
            try
            {
                // Nothing is returned, so the caller cannot see whether any row was affected.
                // Callers that need feedback use Save_DS or Save_Scalar.
                DBConn.ExecuteNonQuery(CommandType.StoredProcedure, p_strSp, p_colParam);
            }
            finally
            {
                // Close runs on both the success path and the exception path. Every Save variant
                // follows this pattern, so each call opens and closes the connection once.
                DBConn.Close();
            }
        }

        /// <summary>
        /// Save data (Insert , Update , Delete ) Return DataSet
        /// 和存储过程对应的SQL 语句为 select &insert
        /// direct select may be hard
        /// </summary>
        /// <param name="p_strSp"></param>
        /// <param name="p_colParam"></param>
        public DataSet Save_DS(string p_strSp, QueryParameterCollection p_colParam)
        {
            // Same Open/try/finally Close shape as Save. The DataSet is returned from inside the
            // try, and the finally block still closes the connection before control reaches the
            // caller. The static helpers further down read through this method.
            DBConn.Open();
            try
            {
                return DBConn.ExecuteDataset(CommandType.StoredProcedure, p_strSp, p_colParam);
            }
            finally
            {
                DBConn.Close();
            }
        }

        /// <summary>
        /// Save data (UPDATE) Return a string 
        /// 和存储过程对应的SQL 语句为 UPDATE 且返回字符串string
        /// </summary>
        /// <param name="p_strSp"></param>
        /// <param name="p_colParam"></param>
        public string Save_Scalar(string p_strSp, QueryParameterCollection p_colParam)
        {
            // Converts whatever single value the procedure returns with ToString. If that value
            // were null, the ToString call would throw NullReferenceException before the finally
            // block runs Close.
            DBConn.Open();
            try
            {
                return DBConn.ExecuteScalar(CommandType.StoredProcedure, p_strSp, p_colParam).ToString();
            }
            finally
            {
                DBConn.Close();
            }
        }
        /// <summary>
        /// Body matches Save_Scalar line for line. Send_FinishedEmail calls this method and uses
        /// the returned string as the confirmation id embedded in its email.
        /// </summary>
        public string Save_ReturnSSNo(string p_strSp, QueryParameterCollection p_colParam)
        { 
            DBConn.Open();
            try
            {
                return DBConn.ExecuteScalar(CommandType.StoredProcedure, p_strSp, p_colParam).ToString();
            }
            finally
            {
                DBConn.Close();
            }
        }

        /// <summary>
        /// load data
        /// </summary>
        /// <returns></returns>
        public DataSet LoadcsRequest(QueryParameterCollection p_colParam)
        {
            // The caller supplies the whole parameter set, including any @trantype, so this is a
            // pass-through to csrequestmainsel_sp. Unlike the Save methods, it calls DBConn
            // without an Open/Close pair around the query.
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrequestmainsel_sp", p_colParam);
            return result;
        }

        public DataSet LoadcsRequestFind(string p_strReqNo,string p_strEmpno,string p_strEmpname,
                                                    string p_strFeecode,string p_strArea,string p_strBU,
                                                    string p_strStatus,string p_strPriority)
        {
            // All eight filters are sent on every call, even when blank, so csrequestmainfind_sp
            // receives a fixed parameter list. How blank values narrow or widen the search is
            // decided inside the procedure.
            QueryParameterCollection myParam = new QueryParameterCollection();
            myParam.Add("@reqno",p_strReqNo);
            myParam.Add("@Empno",p_strEmpno);
            myParam.Add("@Empname",p_strEmpname);
            myParam.Add("@Feecode",p_strFeecode);
            myParam.Add("@Area",p_strArea);
            myParam.Add("@BU",p_strBU);
            myParam.Add("@Status",p_strStatus);
            myParam.Add("@Priority",p_strPriority);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrequestmainfind_sp", myParam);
            return result;
        }

        /// <summary>
        /// load connection call log
        /// </summary>
        /// <param name="p_strBizId"></param>
        /// <returns></returns>
        public DataSet LoadcsReqConCall(string p_strBizId)
        {
            QueryParameterCollection myParam = new QueryParameterCollection();
            // Only the exact empty string selects SEARCH. A null id fails the == "" test and takes
            // the ONE branch with a null @reqno.
            if(p_strBizId=="") 
            {
                myParam.Add("@trantype","SEARCH");
                // In the SEARCH branch p_strBizId is known to be empty, so @reqtype is always sent
                // as the empty string.
                myParam.Add("@reqtype",p_strBizId);
            }
            else 
            {
                myParam.Add("@trantype","ONE");
                myParam.Add("@reqno",p_strBizId);
            }
            // Both branches send only @trantype plus one key parameter, @reqtype for SEARCH or
            // @reqno for ONE.
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqConCallsel_sp", myParam);
            return result;
        }
        /// <summary>
        /// load receive connection call log
        /// </summary>
        /// <param name="p_strBizId"></param>
        /// <returns></returns>
        public DataSet LoadcsRecConCall(string p_strBizId)
        {
            QueryParameterCollection myParam = new QueryParameterCollection();
            // Same SEARCH/ONE split as LoadcsReqConCall, but the query goes to csrecConCallsel_sp.
            if(p_strBizId=="") 
            {
                myParam.Add("@trantype","SEARCH");
                myParam.Add("@reqtype",p_strBizId);
            }
            else 
            {
                myParam.Add("@trantype","ONE");
                myParam.Add("@reqno",p_strBizId);
            }
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrecConCallsel_sp", myParam);
            return result;
        }
        //about station
        /// <summary>
        /// load receive connection call log
        /// </summary>
        /// <param name="p_strBizId"></param>
        /// <returns></returns>
        public DataSet LoadcsRecConCall(string p_strBizId, string stationid)
        {
            QueryParameterCollection myParam = new QueryParameterCollection();
            // Station-aware overload. Both branches add @stationid; they differ only in @trantype
            // and in whether the id goes out as @reqtype or @reqno.
            if (p_strBizId == "")
            {
                myParam.Add("@trantype", "SEARCH");
                myParam.Add("@reqtype", p_strBizId);
                myParam.Add("@stationid", stationid);
            }
            else
            {
                myParam.Add("@trantype", "ONE");
                myParam.Add("@reqno", p_strBizId);
                myParam.Add("@stationid", stationid);
            }
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrecConCallsel_sp", myParam);
            return result;
        }

        /// <summary>
        /// Load Temporary Request by SSNo and BizID
        /// </summary>
        /// <param name="p_bizid"></param>
        /// <param name="p_SSNo"></param>
        /// <returns></returns>
        public DataSet LoadcsTmpRequestByPrimaryKey(String p_bizid, String p_SSNo)
        {
            // Looks up a temporary request by the pair of @bizid and @ssno under the ONE branch of
            // cstmprequestmainsel_sp.
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONE");
            p_colParam.Add("@bizid", p_bizid);
            p_colParam.Add("@ssno", p_SSNo);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "cstmprequestmainsel_sp", p_colParam);
            return result;
        }

        /// <summary>
        /// load data by Primary key, Returns DataSet
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <returns></returns>
        public DataSet LoadcsRequestByPrimaryKey(string p_strReqNo)
        {
            // Without a station id, reads the main request table through the ONE branch of
            // csrequestmainsel_sp. LoadcsFinishConfig(string) sends the same parameters to the
            // same procedure.
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONE");
            p_colParam.Add("@reqno", p_strReqNo);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrequestmainsel_sp",p_colParam);
            return result;
        }
        /// <summary>
        /// Station overload. It queries estationdispatchsel_sp rather than csrequestmainsel_sp, so
        /// its row comes from the station dispatch data. Both ModuleShow overloads call this one
        /// and read its status column.
        /// </summary>
        public DataSet LoadcsRequestByPrimaryKey(string p_strReqNo, string stationid)
        {
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONESTATION");//the SP named by station,so its different from anther one
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@stationid", stationid);
            // LoadcsFinishConfig(string, string) issues the same query with the same parameters.
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "estationdispatchsel_sp", p_colParam);
            return result;
        }

        /// <summary>
        /// load Request Dispatch, Returns DataSet
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <returns></returns>
        public DataSet LoadcsReqDispatch(string p_strReqNo, string stationid)
        {
            // REQNO branch: returns all dispatch rows of the request for the station. The
            // defaultdispatch overloads call this with "%" as the station id, and ModuleShow and
            // ReDispatch use it to scan every dispatch row.
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "REQNO");
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@stationid", stationid);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqdispatchsel_sp", p_colParam);
            return result;
        }

        /// <summary>
        /// load latest Request Dispatch, Returns DataSet
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <param name="p_intTimes"></param>
        /// <returns></returns>
        public DataSet LoadcsReqDispatch(string p_strReqNo, int p_intTimes, string stationid)
        {
            // The int parameter makes this overload distinct from the three-string one. It sends
            // @times with the LAST branch of csreqdispatchsel_sp.
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "LAST");
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@times", p_intTimes);
            p_colParam.Add("@stationid", stationid);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqdispatchsel_sp", p_colParam);
            return result;
        }

        /// <summary>
        /// load Request Dispatch ,return DataSet
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <param name="p_strDeptName"></param>
        /// <returns></returns>
        public DataSet LoadcsReqDispatch(string p_strReqNo, string p_strDeptName, string stationid)
        {
            // ONE branch filtered by @dispatchdept. ModuleShow calls it with its department
            // argument to find that department's own dispatch rows.
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONE");
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@dispatchdept", p_strDeptName);
            p_colParam.Add("@stationid", stationid);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqdispatchsel_sp", p_colParam);
            return result;
        }

        /// <summary>
        /// load Request Dispatch with unique key , return DataSet
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <param name="seqno"></param>
        /// <returns></returns>
        public DataSet LoadcsReqDispatch_Unique(string p_strReqNo,string seqno, string stationid)
        {
            // UNIQUE branch, keyed by request number plus @seqno. defaultdispatch assigns seqno
            // values per request, from 0 or 1 upward.
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "UNIQUE");
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@seqno",seqno);
            p_colParam.Add("@stationid", stationid);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqdispatchsel_sp", p_colParam);
            return result;
        }

        /// <summary>
        /// load cs request main data for wf
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <returns></returns>
        public DataSet LoadcsFinishConfig(string p_strReqNo)
        {
            // Parameters and procedure are identical to LoadcsRequestByPrimaryKey(string).
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONE");
            p_colParam.Add("@reqno", p_strReqNo);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrequestmainsel_sp", p_colParam);
            return result;
        }
        /// <summary>
        /// Parameters and procedure are identical to LoadcsRequestByPrimaryKey(string, string).
        /// </summary>
        public DataSet LoadcsFinishConfig(string p_strReqNo, string stationid)
        {
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONESTATION");//the SP named by station,so its different from anther one
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@stationid", stationid);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "estationdispatchsel_sp", p_colParam);
            return result;
        }


        /// <summary>
        /// load data for wf pre finishing, Returns DataSet
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <param name="p_strUsertype"></param>
        /// <param name="p_strEmpno"></param>
        /// <returns></returns>
        public DataSet LoadcsPreFinish(string p_strReqNo, string p_strUsertype, string p_strEmpno)
        {
            // Reads csreqmanhoursel_sp with the ONE branch, filtered by request, @usertype and
            // @empid.
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONE");
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@usertype", p_strUsertype);
            p_colParam.Add("@empid", p_strEmpno);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqmanhoursel_sp", p_colParam);
            return result;
        }
        /// <summary>
        /// load data for wf pre finishing, Returns DataSet
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <param name="p_strUsertype"></param>
        /// <param name="p_strEmpno"></param>
        /// <returns></returns>
        public DataSet LoadcsPreFinish(string p_strReqNo, string p_strUsertype, string p_strEmpno, string stationid)
        {
            // Same as the three-argument overload, with @stationid added.
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONE");
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@usertype", p_strUsertype);
            p_colParam.Add("@empid", p_strEmpno);
            p_colParam.Add("@stationid", stationid);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqmanhoursel_sp", p_colParam);
            return result;
        }
        /// <summary>
        /// show module which need to be shown
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <param name="p_strDept"></param>
        /// <returns></returns>
        public bool[] ModuleShow(string p_strReqNo, string p_strDept, string stationid)
        {
            // isCoordinate becomes true only when p_strDept is "112" and the request is in the
            // dispatching state. It relaxes the rules for statuses 40 and 50 further down.
            bool isCoordinate = false;
            DataSet ds = new DataSet();
            // p_StatusDept is only read when the request row exists. With no row, the method
            // returns all seven flags as true.
            string p_StatusDept = "1";
            bool[] flags = new bool[] { true, true, true, true, true, true, true };//failure, processing, pendding, complete cancel, confirm,appraise
            //define module display status 
            //1-3  failure or processing or pendding   
            //40-41 Complete
            // 5 Cancel
            //8-9 Confirm
            //10  Appraised
            ds = new csRequest().LoadcsRequestByPrimaryKey(p_strReqNo, stationid);
            // All flag changes happen inside this block, so an unknown request number leaves every
            // flag true.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Any main status other than "17" is used directly as the status code. With "17",
                // the dispatch rows decide the code instead.
                if (ds.Tables[0].Rows[0]["status"].ToString().Trim() != "17")//pending,failure or reject
                    p_StatusDept = ds.Tables[0].Rows[0]["status"].ToString().Trim();
                else//Dispatching
                {
                    // Looks up the dispatch rows that belong to p_strDept for this request and
                    // station.
                    DataSet tmpDs = new csRequest().LoadcsReqDispatch(p_strReqNo,p_strDept, stationid);
                    // The filter "isdisposed <> 1" keeps only rows that are not yet disposed. Only
                    // the first such row's status is used.
                    DataRow[] drArray = tmpDs.Tables[0].Select("isdisposed <> 1");
                    if (drArray.Length > 0)
                    {
                        // The status is taken as text and parsed later with Convert.ToInt16, so it
                        // must hold numeric text; an empty or non-numeric value throws
                        // FormatException at the comparison below.
                        p_StatusDept = drArray[0]["status"].ToString().Trim();
                        if (p_strDept == "112")
                        {
                            isCoordinate = true;
                        }
                    }
                    else
                    {
                        // With no open row for the department, only department "112" gets a status
                        // from the other dispatch rows. Any other department keeps the default
                        // "1".
                        if (p_strDept == "112")
                        {
                            isCoordinate = true;
                            int _tmpStatus = 0;
                            // Widens the search to every dispatch row of the request at this
                            // station, not only the department's own rows.
                            tmpDs = new csRequest().LoadcsReqDispatch(p_strReqNo, stationid);
                            drArray = tmpDs.Tables[0].Select("isdisposed <> 1");
                            if (drArray.Length > 0)
                            {
                                for (int i = 0; i < drArray.Length; i++)
                                {
                                    // Blank statuses are skipped, and the largest numeric status
                                    // is kept. For statuses "2", "40" and "" the result is 40.
                                    if (drArray[i]["status"].ToString() != "")
                                        if (_tmpStatus < System.Convert.ToInt16(drArray[i]["status"].ToString().Trim()))
                                            _tmpStatus = System.Convert.ToInt16(drArray[i]["status"].ToString().Trim());
                                }
                            }
                            // If no open rows exist, _tmpStatus stays 0, so the status becomes
                            // "0". The loop below then hides flags 2 through 6.
                            p_StatusDept = _tmpStatus.ToString();
                        }
                    }

                }
                // For codes below 10, each flag from index 6 down to code + 2 is hidden. Code 3
                // hides indexes 6 and 5; code 1 hides 3 through 6; code 5 or above hides nothing,
                // because the loop start 6 is already below the bound.
                if (System.Convert.ToInt16(p_StatusDept) < 10)
                {
                    for (int i = 6; i >= (System.Convert.ToInt16(p_StatusDept) + 2); i--)
                    {
                        flags[i] = false;
                    }
                }
                else
                {
                    // Code 40 hides indexes 4, 5 and 6, unless the caller is the coordinating
                    // department.
                    if (p_StatusDept == "40" && !isCoordinate)
                        flags[6] = flags[5] = flags[4] = false;
                    // Code 50 hides index 6 only for non-coordinators. Codes 70 and 30 hide it for
                    // everyone. Any other code of 10 or more leaves all flags true.
                    if ((!isCoordinate && p_StatusDept == "50") || (p_StatusDept == "70") || (p_StatusDept == "30"))
                    {
                        flags[6] = false;
                    }
                }
            }

            // Always seven entries. The index order follows the comment on the flags initializer.
            return flags;
        }
        /// <summary>
        /// Variant that checks the coordinating department with p_strDeptType instead of p_strDept.
        /// Before branching, it remaps certain main status codes on the row it has loaded.
        /// </summary>
        public bool[] ModuleShow(string p_strReqNo, string p_strDept, string p_strDeptType, string stationid)//for inner use
        {
            bool isCoordinate = false;
            DataSet ds = new DataSet();
            string p_StatusDept = "1";
            bool[] flags = new bool[] { true, true, true, true, true, true, true };//failure, processing, pendding, complete cancel, confirm,appraise
            //define module display status 
            //1-3  failure or processing or pendding   
            //40-41 Complete
            // 5 Cancel
            //8-9 Confirm
            //10  Appraised
            ds = new csRequest().LoadcsRequestByPrimaryKey(p_strReqNo, stationid);

            if (ds.Tables[0].Rows.Count > 0)
            {
               // Status is remapped 9 to 1, 17 to 7 and 8 to 22. The edit changes only the
               // in-memory row; nothing here saves it. The switch compares the raw value, while
               // the test below compares a trimmed value.
               switch(ds.Tables[0].Rows[0]["status"].ToString())
                    {
                    case "9":
                       ds.Tables[0].Rows[0]["status"] = "1";
                        break;
                    case "17":
                       ds.Tables[0].Rows[0]["status"] = "7";
                        break;
                    case "8":
                       ds.Tables[0].Rows[0]["status"] = "22";
                        break;
              }
               // "7", which includes a remapped "17", is the dispatching state in this overload.
               // Example: main status "8" becomes "22", which is 10 or more and not one of the
               // special codes, so every flag stays true.
               if (ds.Tables[0].Rows[0]["status"].ToString().Trim() != "7")//pending,failure or reject
                    p_StatusDept = ds.Tables[0].Rows[0]["status"].ToString().Trim();                    
                else//Dispatching
                {
                    // The department's own dispatch rows are still looked up with p_strDept, even
                    // though the coordinator test below uses p_strDeptType.
                    DataSet tmpDs = new csRequest().LoadcsReqDispatch(p_strReqNo, p_strDept, stationid);
                    DataRow[] drArray = tmpDs.Tables[0].Select("isdisposed <> 1");
                    if (drArray.Length > 0)
                    {
                        p_StatusDept = drArray[0]["status"].ToString().Trim();
                        // Dispatch status 5 is treated as 4. With 4, the loop hides index 6 (from
                        // 6 down to 4 + 2), while 5 would hide nothing.
                        if (p_StatusDept == "5")
                        {
                            p_StatusDept = "4";
                        }
                        // The coordinator test here uses p_strDeptType; the other overload tests
                        // p_strDept.
                        if (p_strDeptType == "112")
                        {
                            isCoordinate = true;
                        }
                    }
                    else
                    {
                        // Same fallback as the other overload: take the highest status among all
                        // open dispatch rows, or "0" when none have one.
                        if (p_strDeptType == "112")
                        {
                            isCoordinate = true;
                            int _tmpStatus = 0;
                            tmpDs = new csRequest().LoadcsReqDispatch(p_strReqNo, stationid);
                            drArray = tmpDs.Tables[0].Select("isdisposed <> 1");
                            if (drArray.Length > 0)
                            {
                                for (int i = 0; i < drArray.Length; i++)
                                {
                                    if (drArray[i]["status"].ToString() != "")
                                        if (_tmpStatus < System.Convert.ToInt16(drArray[i]["status"].ToString().Trim()))
                                            _tmpStatus = System.Convert.ToInt16(drArray[i]["status"].ToString().Trim());
                                }
                            }
                            p_StatusDept = _tmpStatus.ToString();
                        }
                    }

                }
                // The flag rules from here on match the four-parameter overload exactly.
                if (System.Convert.ToInt16(p_StatusDept) < 10)
                {
                    for (int i = 6; i >= (System.Convert.ToInt16(p_StatusDept) + 2); i--)
                    {
                        flags[i] = false;
                    }
                }
                else
                {
                    if (p_StatusDept == "40" && !isCoordinate)
                        flags[6] = flags[5] = flags[4] = false;
                    if ((!isCoordinate && p_StatusDept == "50") || (p_StatusDept == "70") || (p_StatusDept == "30"))
                    {
                        flags[6] = false;
                    }
                }
            }

            return flags;
        }
        /// <summary>
        /// update status
        /// </summary>
        /// <param name="p_strReqno"></param>
        /// <param name="p_strStatus"></param>
        /// <param name="p_strLasteditby"></param>
        public void UpdateStatus(string p_strReqno, string p_strStatus, string p_strLasteditby)
        {
            // Sends the UPDATESTATUS branch of csrequestmainsave_sp through Save, so the
            // connection is opened and closed for this one call.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "UPDATESTATUS");
            colParam.Add("@reqno", p_strReqno);
            colParam.Add("@status", p_strStatus);
            colParam.Add("@lasteditby", p_strLasteditby);
            Save("csrequestmainsave_sp", colParam);
        }
        /// <summary>
        /// update status
        /// </summary>
        /// <param name="p_strReqno"></param>
        /// <param name="p_strStatus"></param>
        /// <param name="p_strLasteditby"></param>
        public void UpdateStatus(string p_strReqno, string p_strStatus,string p_strarchiveno, string p_strLasteditby)
        {
            // Same UPDATESTATUS branch, with @archiveno added to the parameter set.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "UPDATESTATUS");
            colParam.Add("@reqno", p_strReqno);
            colParam.Add("@status", p_strStatus);
            colParam.Add("@archiveno", p_strarchiveno);
            colParam.Add("@lasteditby", p_strLasteditby);
            Save("csrequestmainsave_sp", colParam);
        }
        /// <summary>
        /// update status on esationtact
        /// </summary>
        /// <param name="p_strReqno"></param>
        /// <param name="p_strStatus"></param>
        /// <param name="p_strLasteditby"></param>
        public void UpdateTmpStatus(string p_strReqno, string p_strStatus, string p_strLasteditby,string p_strStation)
        {
            // Targets estationoperationsave_sp with the station id, leaving the main request table
            // to the other UpdateStatus methods.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "UPDATESTATUS");
            colParam.Add("@reqno", p_strReqno);
            colParam.Add("@status", p_strStatus);
            colParam.Add("@lasteditby", p_strLasteditby);
            colParam.Add("@stationid", p_strStation);
            Save("estationoperationsave_sp", colParam);
        }
        /// <summary>
        /// update status_delay
        /// </summary>
        /// <param name="p_strReqno"></param>
        /// <param name="p_strStatusDelay"></param>
        /// <param name="p_strLasteditby"></param>
        public void UpdateStatusDelay(string p_strReqno, string p_strStatusDelay, string p_strLasteditby)
        {
            // UPDATESTATUS2 branch: writes @status_delay instead of @status.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "UPDATESTATUS2");
            colParam.Add("@reqno", p_strReqno);
            colParam.Add("@status_delay", p_strStatusDelay);
            colParam.Add("@lasteditby", p_strLasteditby);
            Save("csrequestmainsave_sp", colParam);
        }

        /// <summary>
        /// Sends the caller's parameters straight to csactiveuserssave_sp and returns the result as
        /// a DataSet; there is no Open/Close pair around the call.
        /// </summary>
        public DataSet LoadcsActiveUser(QueryParameterCollection p_colParam)
        {
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csactiveuserssave_sp", p_colParam);
            return result;
        }

        /// <summary>
        /// Insert Log
        /// </summary>
        /// <param name="reqno"></param>
        /// <param name="logaction"></param>
        /// <param name="logdetail"></param>
        /// <param name="logby"></param>
        public void InsertReqlog(string reqno, string logaction, string logdetail, string logby)
        {
            // The parameter collection comes from SQLParams on a new SQLParam object, not from new
            // QueryParameterCollection().
            QueryParameterCollection colParameter = new SQLParam().SQLParams;
            colParameter.Add("@trantype", "NEW");
            colParameter.Add("@reqno", reqno);
            colParameter.Add("@logaction", logaction);
            colParameter.Add("@logdetail", logdetail);
            colParameter.Add("@logby", logby);
            // Saves through a fresh csRequest instance instead of this one; the insert goes
            // through that instance's Save and its Open/Close pair.
            new csRequest().Save("csreqlogsave_sp", colParameter);
        }

        /// <summary>
        /// ONE branch: reads the request's log by request number alone.
        /// </summary>
        public DataSet LoadcsReqLog(string p_strReqNo)
        {
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "ONE");
            p_colParam.Add("@reqno", p_strReqNo);
            DataSet myDataset = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqlogsel_sp", p_colParam);
            return myDataset;
        }

        /// <summary>
        /// TWO branch: narrows the log to one request number and ssno pair.
        /// </summary>
        public DataSet LoadcsReqLog(string p_strReqNo, string p_ssNo)
        {
            QueryParameterCollection p_colParam = new QueryParameterCollection();
            p_colParam.Add("@trantype", "TWO");
            p_colParam.Add("@reqno", p_strReqNo);
            p_colParam.Add("@ssno", p_ssNo);
            DataSet myDataset = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqlogsel_sp", p_colParam);
            return myDataset;
        }

        /// <summary>
        /// Verify Request
        /// </summary>
        /// <param name="p_ssno"></param>
        /// <param name="p_reqno"></param>
        /// <param name="p_status"></param>
        /// <param name="p_bizid"></param>
        /// <param name="p_lasteditby"></param>
        public void Verify_Data(string p_ssno, string p_reqno, string p_status, string p_bizid, string p_lasteditby)
        {
            // Calls the VERIFY branch of csReqVerifySave_sp through Save, tying ssno, reqno, bizid
            // and the new status together in one call.
            QueryParameterCollection Param = new QueryParameterCollection();
            Param.Add("@trantype", "VERIFY");
            Param.Add("@ssno", p_ssno);
            Param.Add("@reqno", p_reqno);
            Param.Add("@status", p_status);
            Param.Add("@bizid", p_bizid);
            Param.Add("@lasteditby", p_lasteditby);
            Save("csReqVerifySave_sp", Param);
        }

        /// <param name="p_spname"></param>
        /// <param name="p_reqno"></param>
        /// <returns></returns>
        public DataSet Get_ReqDetail(string p_spname, string p_reqno)
        {
            // The caller chooses the procedure, but the parameters are fixed to ONE plus @reqno,
            // so the procedure must accept exactly that shape.
            QueryParameterCollection myParamDetail = new QueryParameterCollection();
            myParamDetail.Add("@trantype", "ONE");
            myParamDetail.Add("@reqno", p_reqno);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, p_spname, myParamDetail);
            return result;
        }

        /// <summary>
        /// default dispatch BU or department
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <param name="p_strDept"></param>
        public void defaultdispatch(string p_strReqNo, string p_strDept)
        {
            // seqno numbers the new dispatch rows, and times is always sent as 0.
            int seqno = 0;
            int times = 0;
            // The two-string overload is the (reqno, stationid) one, so "%" is passed as the
            // station id.
            DataSet ds = new csRequest().LoadcsReqDispatch(p_strReqNo, "%");
            // Runs when the request has no dispatch rows yet, or when p_strDept is WWW, EMAIL or
            // VPDN in any letter case. A null p_strDept would throw on ToUpper.
            if (ds.Tables[0].Rows.Count == 0
                || p_strDept.ToUpper() == "WWW"
                || p_strDept.ToUpper() == "EMAIL"
                || p_strDept.ToUpper() == "VPDN")// dispatch email or wirereplacement automatically
            {
                // When rows already exist, which is only possible for the three special
                // departments, numbering starts at 1 instead of 0.
                if (ds.Tables[0].Rows.Count != 0) seqno = 1;
                // This overload runs its lookup through a Websharp DataAccess built from the
                // default persistence settings, not through DBConn.
                Websharp.Base.PersistenceManager pm = new Websharp.Service.PmWrapper(Websharp.Service.ApplicationConfiguration.DefaultPersistenceProperty);
                Websharp.Base.DataAccess wsDa = Websharp.Service.DataAccessFactory.CreateDataAccess(Websharp.Service.ApplicationConfiguration.DefaultPersistenceProperty, pm);
                QueryParameterCollection bizParam = new QueryParameterCollection();
                bizParam.Add("@bizid", p_strDept);
                // Inline SQL with the bizid bound as @bizid. The code then reads Rows[0] with no
                // count check, so a bizid with no row throws.
                DataSet ds_bizdept = wsDa.ExecuteDataset("select inchargedept from csBizdeft (nolock) where bizid=@bizid", CommandType.Text, bizParam);
                QueryParameterCollection parameter = new QueryParameterCollection();

                // No comma means one department, so one dispatch row is inserted using the current
                // seqno.
                if (ds_bizdept.Tables[0].Rows[0]["inchargedept"].ToString().IndexOf(",") == -1)
                {
                    parameter.Add("@trantype", "NEW");
                    parameter.Add("@reqno", p_strReqNo);
                    parameter.Add("@seqno", seqno);
                    parameter.Add("@times", times);
                    parameter.Add("@status", "2");
                    parameter.Add("@dispatchdept", ds_bizdept.Tables[0].Rows[0]["inchargedept"].ToString());
                    new csRequest().Save("csreqdispatchsave_sp", parameter);
                    // Clear is needed because Add appends; reusing the collection without it would
                    // carry the previous call's parameters along.
                    parameter.Clear();
                }
                else
                {
                    // Comma-separated list: each part becomes its own dispatch row. With "A,B" and
                    // no existing rows, A gets seqno 0 and B gets seqno 1.
                    string inchargedept = ds_bizdept.Tables[0].Rows[0]["inchargedept"].ToString();
                    string[] empt = inchargedept.Split(',');
                    for (int i = 0; i < empt.Length; i++)
                    {
                        parameter.Add("@trantype", "NEW");
                        parameter.Add("@reqno", p_strReqNo);
                        parameter.Add("@seqno", seqno);
                        parameter.Add("@times", times);
                        parameter.Add("@status", "2");
                        parameter.Add("@dispatchdept", empt[i]);
                        new csRequest().Save("csreqdispatchsave_sp", parameter);
                        // Emptied after each save so the next department's parameters start from a
                        // blank collection.
                        parameter.Clear();
                        seqno++;
                    }
                }
            }
        }
        /// <summary>
        /// default dispatch BU or department
        /// </summary>
        /// <param name="p_strReqNo"></param>
        /// <param name="p_strDept"></param>
        public void defaultdispatch(string p_strReqNo, string p_strDept, string stationid)
        {
            // Station variant. The in-charge list comes from estationautodispatchsel_sp for the
            // station and bizid, and every insert also carries @stationid.
            int seqno = 0;
            int times = 0;
            // As in the other overload, "%" is passed as the station id.
            DataSet ds = new csRequest().LoadcsReqDispatch(p_strReqNo, "%");
            if (ds.Tables[0].Rows.Count == 0
                || p_strDept.ToUpper() == "WWW"
                || p_strDept.ToUpper() == "EMAIL"
                || p_strDept.ToUpper() == "VPDN")// dispatch email or wirereplacement automatically
            {
                // Numbering starts at 1 when dispatch rows already exist, otherwise at 0.
                if (ds.Tables[0].Rows.Count != 0) seqno = 1;
                QueryParameterCollection parameter = new QueryParameterCollection();
                QueryParameterCollection p_colParam = new QueryParameterCollection();
                p_colParam.Add("@trantype", "ONE");
                p_colParam.Add("@stationid", stationid);
                p_colParam.Add("@bizid", p_strDept);
                // Reads through Save_DS, so the lookup is wrapped in its own Open/Close pair.
                DataSet ds_bizdept = new csRequest().Save_DS("estationautodispatchsel_sp", p_colParam);
                // With no lookup row, nothing is inserted and the station dispatch status stays
                // unchanged.
                if (ds_bizdept != null && ds_bizdept.Tables[0].Rows.Count > 0)
                {
                    // A single department gets one row; a comma-separated value gets one row per
                    // part, with seqno rising by 1 each time.
                    if (ds_bizdept.Tables[0].Rows[0]["inchargedept"].ToString().IndexOf(",") == -1)
                    {
                        parameter.Add("@trantype", "NEW");
                        parameter.Add("@reqno", p_strReqNo);
                        parameter.Add("@seqno", seqno);
                        parameter.Add("@times", times);
                        parameter.Add("@status", "2");
                        parameter.Add("@dispatchdept", ds_bizdept.Tables[0].Rows[0]["inchargedept"].ToString());
                        parameter.Add("@stationid", stationid);
                        new csRequest().Save("csreqdispatchsave_sp", parameter);
                        parameter.Clear();
                    }
                    else
                    {
                        // String.Split keeps empty entries, so every comma-separated position
                        // gives one insert.
                        string inchargedept = ds_bizdept.Tables[0].Rows[0]["inchargedept"].ToString();
                        string[] empt = inchargedept.Split(',');
                        for (int i = 0; i < empt.Length; i++)
                        {
                            parameter.Add("@trantype", "NEW");
                            parameter.Add("@reqno", p_strReqNo);
                            parameter.Add("@seqno", seqno);
                            parameter.Add("@times", times);
                            parameter.Add("@status", "2");
                            parameter.Add("@dispatchdept", empt[i]);
                            parameter.Add("@stationid", stationid);
                            new csRequest().Save("csreqdispatchsave_sp", parameter);
                            // Clearing here keeps @trantype and the other names from piling up
                            // across iterations.
                            parameter.Clear();
                            seqno++;
                        }
                    }
                    // The station's dispatch is set to 17 only when the in-charge value is neither
                    // empty nor "&nbsp;". The insert calls above run before this check.
                    if (ds_bizdept.Tables[0].Rows[0]["inchargedept"].ToString().Length > 0 && ds_bizdept.Tables[0].Rows[0]["inchargedept"].ToString() != "&nbsp;")
                    {
                        // The collection is cleared again before being reused for the EDIT call on
                        // estationdispatchsave_sp.
                        parameter.Clear();
                        parameter.Add("@trantype", "EDIT");
                        parameter.Add("@reqno", p_strReqNo);
                        parameter.Add("@stationid", stationid);
                        parameter.Add("@status", "17");
                        new csRequest().Save("estationdispatchsave_sp", parameter);
                    }
                }
            }
        }
        /// <summary>
        /// judge if need to receive the email
        /// </summary>
        /// <param name="p_reqno"></param>
        /// <returns></returns>
        public DataSet Get_IfNeedDReceive(string p_reqno)
        {
            // The SEARCH branch of csreqsendemail_sp. Send_FinishedEmail sends mail only when this
            // returns at least one row.
            QueryParameterCollection myParam = new QueryParameterCollection();
            myParam.Add("@trantype", "SEARCH");
            myParam.Add("@reqno", p_reqno);
            DataSet result = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqsendemail_sp", myParam);
            return result;
        }
        /// <summary>
        /// send accept email
        /// </summary>
        /// <param name="p_email"></param>
        /// <param name="p_ssno"></param>
        public string Send_AcceptEmail(string p_email, string p_ssno)
        {
            // Returns the string form of SendNotesMail's result, or "" when nothing was sent.
            string p_strSubject, p_strBody, p_strRecvcs;
            string PWD = "";
            string result = "";
            // NOTES_PWD rows supply the mail password (controlvalue) and a site prefix (refno1)
            // that is placed in the message body.
            DataSet ds = new BLL.AD.eControlValue().LoadMultipleValue("NOTES_PWD");
            // Mail is sent only if the control value exists and an address was given; otherwise
            // the method returns "".
            if (ds.Tables[0].Rows.Count > 0 && p_email != null)
            {
                p_strSubject = "您好！您的需求申請已被示範網接收";
                p_strBody = "您好！\r\n        您于示範網112網上申請的流水號為" + p_ssno + "的服務申請已被示範網接收﹐我們將盡快通知工程部門作業。";
                // refno1 is read as text here; the reject email reads the RefNo1 column instead.
                p_strBody = p_strBody + "\r\n        您可在 " + ds.Tables[0].Rows[0]["refno1"].ToString() + " 查詢此需求單的作業情況。";
                p_strBody += "\r\n        如有任何問題﹐請及時聯系我處。";
                p_strBody += "\r\n        感謝您的支持與信任!";
                p_strBody += "\r\n \r\n 示範網技朮服務中心\r\n 服務網站: http://service.example \r\n 電話﹕555 傳真﹕55501 \r\n 信箱﹕eservices@service.example";
                p_strRecvcs = p_email;
                // Trimmed before use, so stray spaces in the stored password do not reach
                // SendNotesMail.
                PWD = ds.Tables[0].Rows[0]["controlvalue"].ToString().Trim();
                // The result is converted with ToString, so the caller receives text whatever type
                // SendNotesMail returns.
                result = new SendMail().SendNotesMail(p_strSubject, p_strBody, p_strRecvcs, PWD).ToString();
            }
            // Stays "" when the guard fails, so an empty return means no mail was attempted.
            return result;

        }

        /// <summary>
        /// send reject email
        /// </summary>
        /// <param name="p_email"></param>
        /// <param name="p_ssno"></param>
        /// <param name="p_reason"></param>
        public void Send_RejectEmail(string p_email, string p_ssno, string p_reason)
        {
            string p_strSubject, p_strBody, p_strRecvcs;
            string PWD = "";
            // Same control-value lookup and guard as Send_AcceptEmail, but the result of
            // SendNotesMail is discarded.
            DataSet ds = new BLL.AD.eControlValue().LoadMultipleValue("NOTES_PWD");
            if (ds.Tables[0].Rows.Count > 0 && p_email != null)
            {
                p_strSubject = "您好！您的需求申請被示範網拒收";
                // The rejection reason is inserted into the body as given, followed by the RefNo1
                // prefix from the control row.
                p_strBody = "您好！\r\n       您于示範網112網上申請的流水號為" + p_ssno + "的服務申請已被拒收。拒收原因為﹕" + p_reason + "。您可據此在 " + ds.Tables[0].Rows[0]["RefNo1"] + " 查詢工單執行情況！";
                p_strBody += "\r\n        如有任何問題﹐請及時聯系我處。";
                p_strBody += "\r\n        感謝您的支持與信任!";
                p_strBody += "\r\n \r\n 示範網技朮服務中心\r\n 服務網站: http://service.example \r\n 電話﹕555 傳真﹕55501 \r\n 信箱﹕eservices@service.example";
                p_strRecvcs = p_email;
                PWD = ds.Tables[0].Rows[0]["controlvalue"].ToString().Trim();
                new SendMail().SendNotesMail(p_strSubject, p_strBody, p_strRecvcs, PWD);
            }
        }

        /// <summary>
        /// send finished email
        /// </summary>
        /// <param name="p_reqno"></param>
        public void Send_FinishedEmail(string p_reqno)
        {
            // Every exception is turned into a new Exception carrying only the message; the
            // original type and stack trace are not passed on.
            try
            {
                string p_strSubject, p_strBody, p_strRecvcs;
                string PWD = "";
                // The request must have a row in csreqsendemail_sp's SEARCH branch before anything
                // else happens.
                DataSet myDataset = new csRequest().Get_IfNeedDReceive(p_reqno);
                if (myDataset != null && myDataset.Tables[0].Rows.Count > 0)
                {
                    // The control values load before the request type is checked, because both
                    // branches need the password.
                    DataSet ds = new BLL.AD.eControlValue().LoadMultipleValue("NOTES_PWD");
                    QueryParameterCollection colParam = new SQLParam().SQLParams;
                    colParam.Add("@trantype", "NEW");
                    colParam.Add("@reqno", p_reqno);
                    // The NEW branch is saved before the guards on ds and confirmvalue are
                    // checked, so the record is written even when no mail goes out afterwards.
                    string confirmvalue = new csRequest().Save_ReturnSSNo("csreqsendemail_sp", colParam);
                    // Only ReqType "COMMNET" gets a body that asks for completion confirmation and
                    // includes a link built from RefNo1 and confirmvalue.
                    if (myDataset.Tables[0].Rows[0]["ReqType"].ToString() == "COMMNET")
                    {
                        // An empty or null confirmvalue means no confirmation id was issued, so no
                        // mail is sent.
                        if (ds.Tables[0].Rows.Count > 0 && confirmvalue != null && confirmvalue != "")
                        {
                            p_strSubject = "您好！您向示範網申請之需求已完工﹐請進行完工確認";
                            p_strBody = "您好！\r\n       您向示範網申請之流水編號為 " + myDataset.Tables[0].Rows[0]["ssno"].ToString() + " 的服務申請已經完工。請于 " + ds.Tables[0].Rows[0]["RefNo1"] + "/cs/csReqSignVerify.aspx?id=" + confirmvalue + " 執行完工確認。謝謝合作！";
                            p_strBody += "\r\n \r\n 示範網技朮服務中心\r\n 服務網站: http://service.example \r\n 電話﹕555 傳真﹕55501 \r\n 信箱﹕eservices@service.example";
                            p_strRecvcs = myDataset.Tables[0].Rows[0]["email"].ToString();
                            PWD = ds.Tables[0].Rows[0]["controlvalue"].ToString().Trim();
                            new SendMail().SendNotesMail(p_strSubject, p_strBody, p_strRecvcs, PWD);
                        }
                    }
                    else
                    {
                        // Other request types get a plain completion notice, guarded by the same
                        // checks, but confirmvalue does not appear in the text.
                        if (ds.Tables[0].Rows.Count > 0 && confirmvalue != null && confirmvalue != "")
                        {
                            p_strSubject = "您好！您向示範網申請之需求已完工";
                            p_strBody = "您好！\r\n       您向示範網申請之流水編號為 " + myDataset.Tables[0].Rows[0]["ssno"].ToString() + " 的服務申請已經完工。如有問題﹐請聯系我處。謝謝合作！";
                            p_strBody += "\r\n \r\n 示範網技朮服務中心\r\n 服務網站: http://service.example \r\n 電話﹕555 傳真﹕55501 \r\n 信箱﹕eservices@service.example";
                            p_strRecvcs = myDataset.Tables[0].Rows[0]["email"].ToString();
                            PWD = ds.Tables[0].Rows[0]["controlvalue"].ToString().Trim();
                            new SendMail().SendNotesMail(p_strSubject, p_strBody, p_strRecvcs, PWD);
                        }
                    }
                }
            }
            catch (Exception e_eception)
            {
                // Rethrown with the message only, as noted at the try.
                throw new Exception(e_eception.Message);
            }
        }

        /// <summary>
        /// send trace information email
        /// </summary>
        /// <param name="p_email"></param>
        /// <param name="p_tracenum"></param>
        public void Send_TraceEmail(string p_email, string p_tracenum)
        {
            string p_strSubject, p_strBody, p_strRecvcs;
            // Only the row count of the NOTES_PWD lookup is used here, as a gate for sending.
            DataSet ds = new BLL.AD.eControlValue().LoadMultipleValue("NOTES_PWD");
            if (ds.Tables[0].Rows.Count > 0 && p_email != null)
            {
                p_strSubject = "您好！您有跟催信息";
                p_strBody = "您好！\r\n       您部門有" + p_tracenum + "條跟催信息﹐請及時處理！";
                p_strBody += "\r\n        您可在﹕http://service.example/eservices/cs/ 查看跟催信息。";
                p_strBody += "\r\n \r\n 示範網技朮服務中心\r\n 服務網站: http://service.example \r\n 電話﹕555 傳真﹕55501 \r\n 信箱﹕eservices@service.example";
                p_strRecvcs = p_email;
                // The password argument is the literal written in this call, not the loaded
                // controlvalue.
                new SendMail().SendNotesMail(p_strSubject, p_strBody, p_strRecvcs,"<NOTES_PASSWORD>");
            }
        }

        //account table; insert or update
        public void Update_AccountInfo(string reqtype, string reqno, string lasteditby)
        {
            // No @trantype is sent; account_update_sp receives only the request type, request
            // number and editor.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@reqtype", reqtype);
            colParam.Add("@reqno", reqno);
            colParam.Add("@lasteditby", lasteditby);
            Save("account_update_sp", colParam);
        }

        public bool insertAccountLog(string empno, string seqno, string type, string logAction, string logDetail, string logBy)
        {
            // The method either returns true or throws; it never returns false.
            bool flag = false;
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "NEW");
            colParam.Add("@AccountID", empno);
            colParam.Add("@seqno", seqno);
            colParam.Add("@accounttype", type);
            colParam.Add("@logAction", logAction);
            colParam.Add("@logDetail", logDetail);
            colParam.Add("@logby", logBy);
            try
            {
                // flag is set only after Save returns, so a failed insert leaves the method
                // through the catch.
                Save("Account_logSave_sp", colParam);
                flag = true;
            }
            catch (Exception err)
            {
                // Rethrown using `throw err`, which resets the stack trace to this method.
                throw err;
            }
            return flag;
        }

        /// <summary>
        /// show satifaction
        /// </summary>
        /// <param name="reqno"></param>
        /// <param name="action">current level</param>
        /// <param name="lastEditby">userinfo</param>
        /// <param name="status">the satisfaction score</param>
        /// <param name="Remark"> the Reson of the bad</param>
        /// <param name="Dept">ConformedByDept</param>
        public void insertUserSatisfy(string reqno, string action, string lastEditby, string status, string Remark, string Dept)
        {
            // The INSERT branch of UserSatisfySave_Sp. The satisfaction score goes out as @status
            // and the level as @newAction.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "INSERT");
            colParam.Add("@reqno", reqno);
            colParam.Add("@newAction", action);
            colParam.Add("@lasteditby", lastEditby);
            colParam.Add("@remark", Remark);
            colParam.Add("@status", status);
            colParam.Add("@DispatchDept", Dept);
            try
            {
                Save("UserSatisfySave_Sp", colParam);
            }
            catch (Exception err)
            {
                // Any Save failure is passed to the caller after going through this catch.
                throw err;
            }
        }

        /// <summary>
        /// update id for upload
        /// </summary>
        /// <param name="puploadid"></param>
        /// <param name="pregionid"></param>
        /// <param name="pid"></param>
        public void UpdateidForUpload(string puploadid, int pregionid, string pid)
        {
            // The UPDATE_ID branch: sends the upload id, region and target id to
            // commonuploadsave_sp.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "UPDATE_ID");
            colParam.Add("@uploadid", puploadid);
            colParam.Add("@regionid", pregionid);
            colParam.Add("@id", pid);
            Save("commonuploadsave_sp", colParam);
        }

        /// <summary>
        /// show or notshow appendix
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        static public string ShowAppendix(string id)
        {
            // Static, so it creates a csRequest to reach Save_DS for the SELBYID lookup.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "SELBYID");
            colParam.Add("@id", id);
            // Save_DS manages its own Open/Close, so this static call needs no open connection
            // beforehand.
            DataSet ds = new csRequest().Save_DS("commonuploadsel_sp", colParam);
            string Appendix = "";
            try
            {
                // A non-empty first cell of the first row returns the localized "with_Appendix"
                // text.
                if (ds.Tables[0].Rows[0][0].ToString() != "")
                    Appendix = csLanguageLib.getString("with_Appendix");
            }
            catch
            {
                // If there is no table or no row, the exception is caught here and the method
                // returns "" instead of failing.
                Appendix = "";
            }
            return Appendix;
        }

        /// <summary>
        /// show or notshow elecsigngroup
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="departname"></param>
        /// <param name="reqtype"></param>
        /// <returns></returns>
        static public string ShowElecSignGroup(string groupid, string departname, string reqtype)
        {
            // Static lookup on elecsigngroupreocrdsel_sp, keyed by group id, department name and
            // request type.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "ONE");
            colParam.Add("@groupid", groupid);
            colParam.Add("@depname", departname);
            colParam.Add("@reqtype", reqtype);

            // Run through Save_DS on a new instance, so the connection is opened and closed for
            // this one query.
            DataSet ds = new csRequest().Save_DS("elecsigngroupreocrdsel_sp", colParam);
            string ElecSignGroup = "";
            // With a row, returns a Chinese sentence built from the groupid, dataposition and
            // phone columns; otherwise returns "".
            if (ds.Tables[0].Rows.Count != 0 && ds != null)
                ElecSignGroup = ds.Tables[0].Rows[0]["groupid"].ToString() + "事業群電子簽核系統已建立,資料庫位置" + ds.Tables[0].Rows[0]["dataposition"].ToString() + ",IT視窗" + ds.Tables[0].Rows[0]["phone"].ToString();
            return ElecSignGroup;
        }

        /// <summary>
        /// Returns true only when every dispatch row of the request at this station has status 5,
        /// 40 or 50.
        /// </summary>
        static public bool ReDispatch(string p_strReqNo, string stationid)
        {
            DataSet ds = new csRequest().LoadcsReqDispatch(p_strReqNo, stationid);
            try
            {
                // The first row with any other status, including a blank one, makes the method
                // return false at once.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    if (ds.Tables[0].Rows[i]["status"].ToString() != "5" && ds.Tables[0].Rows[i]["status"].ToString() != "40" && ds.Tables[0].Rows[i]["status"].ToString() != "50")
                    {
                        return false;
                    }
                // Also reached when there are no dispatch rows, so an undispatched request gives
                // true.
                return true;
            }
            catch
            {
                // Any failure while reading the rows gives false.
                return false;
            }
        }

        /// <summary>
        /// according to factory getTemplateId 
        /// </summary>
        /// <param name="factory"></param>
        /// <returns></returns>
        static public string getTemplateIdByFactory(string area, string factory, string templateheader)
        {
            try
            {
                // GetTempIDByFactory branch: area, factory and template header together pick the
                // template.
                QueryParameterCollection colParam = new QueryParameterCollection();
                colParam.Add("@trantype", "GetTempIDByFactory");
                colParam.Add("@area", area);
                colParam.Add("@factory", factory);
                colParam.Add("@templateheader", templateheader);
                DataSet ds = new BLL.CS.csRequest().Save_DS("templatetofactorysel_sp", colParam);
                // Returns the templateid of the first row, or null when there is no result.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0]["templateid"].ToString();
                }
                else return null;
            }
            catch (Exception err)
            {
                // Rewrapped with the message only; the original exception type is not passed on.
                throw new Exception(err.Message);
            }
        }

        /// <summary>
        /// 通过bizid去寻找模板头对应的控制值. 所谓回目录的模板id.
        /// </summary>
        /// <param name="bizid">目录直属部门(业务范围)</param>
        /// <returns></returns>
        static public string getTemplateHeaderByBizid(string bizid)
        {
            try
            {
                // The getHeaderByValue branch of the same procedure, keyed only by @bindValue.
                QueryParameterCollection colParam = new QueryParameterCollection();
                colParam.Add("@trantype", "getHeaderByValue");
                colParam.Add("@bindValue", bizid);
                DataSet ds = new BLL.CS.csRequest().Save_DS("templatetofactorysel_sp", colParam);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Trimmed controlvalue from the first row; null when nothing matches.
                    return ds.Tables[0].Rows[0]["controlvalue"].ToString().Trim();
                }
                else return null;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
        }
        /// <summary>
        /// get funid by type
        /// </summary>
        /// <param name="ReqType"></param>
        /// <returns></returns>
        static public string getFunidByReqType(string ReqType)
        {
            // The bytype branch of efunctionsel_sp.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", "bytype");
            colParam.Add("@type", ReqType);
            DataSet ds = new BLL.CS.csRequest().Save_DS("efunctionsel_sp", colParam);
            // No null check on ds here, unlike the template lookups.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["funid"].ToString();
            }
            else
            {
                // Returns the empty string when there is no match, whereas the template lookups
                // return null.
                return "";
            }
        }

        /// <summary>
        /// 查看是否存在对应电话的短号
        /// </summary>
        /// <param name="p_mobilephone">需要查询的电话</param>
        /// <param name="p_StoredProcedure">存储过程名称</param>
        /// <returns></returns>
        static public bool getMobilephoneShortNo(string p_trantype, string p_mobilephone, string p_StoredProcedure)
        {
            // The caller supplies both the branch and the procedure name; only the phone is sent
            // under a fixed name.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", p_trantype);
            colParam.Add("@MobilePhone", p_mobilephone);
            DataSet ds = new BLL.CS.csRequest().Save_DS(p_StoredProcedure, colParam);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // Case and surrounding spaces are ignored: " true " counts as true, while "1" or
                // "yes" do not.
                if (ds.Tables[0].Rows[0]["isusing"].ToString().ToUpper().Trim() == "TRUE")
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }
        static public bool getUserEmpNoShortNo(string p_trantype, string p_userempno, string p_StoredProcedure)
        {
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", p_trantype);
            colParam.Add("@UserEmpno", p_userempno);
            DataSet ds = new BLL.CS.csRequest().Save_DS(p_StoredProcedure, colParam);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["isusing"].ToString().ToUpper().Trim() == "TRUE")
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }
        static public bool getEmpShortNo(string p_trantype, string p_empno, string p_StoredProcedure)
        {
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", p_trantype);
            colParam.Add("@EmpNo", p_empno);
            DataSet ds = new BLL.CS.csRequest().Save_DS(p_StoredProcedure, colParam);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["isusing"].ToString().ToUpper().Trim() == "TRUE")
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// 加载电话，工号的对应短号
        /// </summary>
        /// <param name="p_trantype">SP的trantype</param>
        /// <param name="p_shortInfo">需查询的电话或工号 </param>
        /// <param name="p_StoredProcedure">存储过程名称</param>
        /// <returns></returns>
        public DataSet LoadShortNo(string p_trantype, string p_shortInfo, string p_StoredProcedure)
        {
            // The value is always sent as @MobilePhoneShortNo, whether it is a phone number or an
            // employee number, and the rows come back through Save_DS without further checks.
            QueryParameterCollection colParam = new QueryParameterCollection();
            colParam.Add("@trantype", p_trantype);
            colParam.Add("@MobilePhoneShortNo", p_shortInfo);
            DataSet ds = new BLL.CS.csRequest().Save_DS(p_StoredProcedure, colParam);
            return ds;
        }
        #endregion
    }
}
