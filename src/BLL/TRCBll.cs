/*
 * Business-layer wrapper for TRC cards, data packs, task and send lists, and monthly and weekly
 * reports, where each operation calls one named Oracle stored procedure. Most methods fill a
 * Hashtable that maps parameter names to values, pass it with the output cursor name Re_CURSOR to
 * a fresh DA.OraData, and return the filled DataSet, or null when the helper reports failure.
 * Paged queries also read the string output pamTotalNum and parse it into the caller's ref long.
 * MakeCommandList and SendCardList open their own connection from the ConnStr setting and run
 * several calls in one transaction. Get_QueryOption and Get_WeekReportInfo read a single row into
 * ref strings. The class has no fields, so no state is shared between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 提供所有TRC中的BLL方法
    /// </summary>
    public class TRCBll
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public TRCBll()
        {
        }
        #region 获取所有分局端局编号名称，名称前加4个0
        /// <summary>
        /// 获取所有分局端局编号名称，名称前加4个0
        /// </summary>
        /// <returns>包含了大分局和小端局信息的DataSet</returns>
        public DataSet Get_All_SubStationInfo()
        {
            // The procedure takes no input, so the parameter table stays empty. Only the output
            // cursor Re_CURSOR is requested, and its rows end up in SubStationInfo.
            DataSet SubStationInfo = new DataSet( );
            Hashtable paramtable = new Hashtable( );
            DA.OraData orada = new DA.OraData( );
            // RunProcedure fills the DataSet through the ref argument and reports success as a
            // bool. The cursor name and OracleType.Cursor name the output that carries the rows.
            // Most query methods below repeat this exact call shape and differ only in the
            // parameter table and the procedure name.
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref SubStationInfo,
                                                paramtable,
                                                "ADMINQUERYIFNO.GetAllSubstation");
            // On failure the method returns null, not an empty DataSet, so callers must test for
            // null before reading Tables. Every RunProcedure-based query in this class keeps this
            // rule except GetTaskCounts.
            if(sendresult == true)
            {
                return SubStationInfo;
            }
            else
            {
                SubStationInfo = null;
                return SubStationInfo;
            }
        }


        #endregion

        #region 获取分局下所有端局编号
        /// <summary>
        /// 获取分局下所有端局编号
        /// </summary>
        /// <param name="SubCode">分局编号</param>
        /// <returns>包含分局下端局信息的DataSet</returns>
        public DataSet Get_Pcs_Info_By_SubCode(string SubCode)
        {

            DataSet PcsInfo = new DataSet( );
            Hashtable paramtable = new Hashtable( );

            DA.OraData orada = new DA.OraData();
            // SubCode is sent exactly as given under the key SUBCODE. There is no trimming here,
            // unlike Get_UnMadePack and PcsSimpleQuery, which cut branch codes to six characters
            // before sending.
            paramtable.Add("SUBCODE", SubCode);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref PcsInfo,
                                                paramtable,
                                                "ADMINQUERYIFNO.GET_PCSINFO");
            // A false result from the helper becomes a null return. An empty but successful result
            // still comes back as a non-null DataSet.
            if(sendresult == true)
            {
                return PcsInfo;
            }
            else
            {
                PcsInfo = null;
                return PcsInfo;
            }


        }

        #endregion


        #region 获取所有TRC卡状态
        /// <summary>
        /// 获取所有TRC卡状态
        /// </summary>
        public DataSet Get_All_CardState()
        {
            // The card-state list comes from the TRCADMINQUERYIFNO package with no filters. The
            // parameter table stays empty, and the same null-on-failure rule applies.
            DataSet StateInfo = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref StateInfo,
                                                paramtable,
                                                "TRCADMINQUERYIFNO.GETALLCARDSTATE");
            if(sendresult == true)
            {
                return StateInfo;
            }
            else
            {
                StateInfo = null;
                return StateInfo;
            }
        }
        #endregion

        #region 得到符合条件的数据包信息
        /// <summary>
        /// 得到符合条件的数据包信息
        /// </summary>
        /// <param name="SubCode">分局编号：如果该值为“全部”则表示查询所有分局信息</param>
        /// <param name="PcsCode">端局编号：如果该值为“全部”则表示查询分局下所有端局信息</param>
        /// <param name="PackNum">数据包数：如果该值为0则表示查询所有包数</param>
        /// <param name="begintime">起始时间：数据包打包起始时间</param>
        /// <param name="endtime">结束时间：数据包打包结束时间</param>
        /// <returns>符合以上所有条件的数据包信息</returns>
        public DataSet Get_UnMadePack(string  SubCode,
                                        string  PcsCode,
                                        long PackNum,
                                        string begintime,
                                        string endtime)
        {
            // The five values go to TRCTASK.GetNotCommandPackInfo. The branch and end office codes
            // are first normalised, as described below.
            DataSet PackInfo = new DataSet( );
            Hashtable paramtable = new Hashtable( );
            DA.OraData orada = new DA.OraData( );
            // The literal 全部 acts as a wildcard and is passed through unchanged. Any other branch
            // value is cut to its first six characters, so "123456abc" is sent as "123456". A
            // non-wildcard value shorter than six characters makes Substring throw
            // ArgumentOutOfRangeException, and a null value throws NullReferenceException, both
            // before any database call.
            if(SubCode != "全部")
            {
                SubCode = SubCode.Substring(0,6);
            }
            // End office values are cut to nine characters the same way, so "123456789xyz" is sent
            // as "123456789". The wildcard passes through unchanged. A shorter non-wildcard value
            // throws before the procedure runs.
            if(PcsCode != "全部")
            {
                PcsCode = PcsCode.Substring(0,9);
            }
            paramtable.Add("pamSubCode", SubCode);
            paramtable.Add("pamPcsCode", PcsCode);
            // PackNum goes in as a long with no check. Zero is sent like any other value, so its
            // meaning as "all counts" rests entirely with the procedure.
            paramtable.Add("pampacknum", PackNum);
            // Both time bounds are plain strings sent unparsed. No format, order or emptiness
            // check happens here, so their format must match what the procedure expects.
            paramtable.Add("pamBegintime", begintime);
            paramtable.Add("pamendtime", endtime);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref PackInfo,
                                                paramtable,
                                                "TRCTASK.GetNotCommandPackInfo");
            if(sendresult == true)
            {
                return PackInfo;
            }
            else
            {
                PackInfo = null;
                return PackInfo;
            }
             
        }

        #endregion

        #region 根据生成的TRC数据包生成任务单
        /// <summary>
        /// 根据生成的TRC数据包生成任务单
        /// </summary>
        /// <param name="UserName">操作员编号</param>
        /// <param name="SubCode">分局编号</param>
        /// <param name="PackNos">数据包编号</param>
        public string MakeCommandList(string UserName,string SubCode, string[] PackNos)
        {
            // taskno stays empty until the header procedure writes its output. It is returned only
            // after the whole transaction commits, because any failure rethrows before the return.
            string taskno = "";
            string TaskState = "";
            // This method builds its own connection from the ConnStr app setting instead of using
            // DA.OraData. Both commands must share one open connection and one transaction.
            string connStr = System.Configuration.ConfigurationSettings.AppSettings["ConnStr"];
            OracleConnection ObjConnection = new OracleConnection(connStr);
            OracleCommand MakeCmd = new OracleCommand();
            OracleCommand InsertCmd = new OracleCommand();
            // This stays null until BeginTransaction succeeds. The catch block relies on that to
            // skip Rollback when opening the connection itself failed.
            OracleTransaction OraTrans = null;

            // The first command creates the task list header. It takes the operator and branch
            // code and returns the generated task name through the 30-character output
            // pamCommandname.
            MakeCmd.Connection = ObjConnection;
            MakeCmd.CommandType = CommandType.StoredProcedure;
            MakeCmd.CommandText = "TRCTASK.MakeCommandList";
            MakeCmd.Parameters.Add("pamoperator",OracleType.VarChar,30);
            MakeCmd.Parameters.Add("pamsubcode",OracleType.VarChar,9);
            MakeCmd.Parameters.Add("pamCommandname",OracleType.VarChar,30);
            MakeCmd.Parameters["pamCommandname"].Direction = ParameterDirection.Output;
            // The second command links one pack to the task per execution and reports that pack's
            // state through the numeric output pampackstate. It is prepared once and re-executed
            // with new values inside the loop.
            InsertCmd.Connection = ObjConnection;
            InsertCmd.CommandType = CommandType.StoredProcedure;
            InsertCmd.CommandText = "TRCTASK.InsertCommand";
            InsertCmd.Parameters.Add("pamCommandname",OracleType.VarChar,30);
            InsertCmd.Parameters.Add("pamSubCode",OracleType.VarChar,9);
            InsertCmd.Parameters.Add("pampackno",OracleType.Char,25);
            InsertCmd.Parameters.Add("pampackstate",OracleType.Number,1);
            InsertCmd.Parameters["pampackstate"].Direction = ParameterDirection.Output;

            // Operator and branch are bound once, before the transaction starts. SubCode is used
            // as given here, with no six-character cut. The same branch value goes to both
            // commands, so every linked pack carries the header's branch.
            MakeCmd.Parameters["pamoperator"].Value = UserName;
            MakeCmd.Parameters["pamsubcode"].Value = SubCode;
            InsertCmd.Parameters["pamSubCode"].Value = SubCode;
            
            try
            {
                // The steps run in a fixed order: open, begin the transaction, then enlist both
                // commands. This puts the header call and every pack call in one unit of work.
                ObjConnection.Open();
                OraTrans = ObjConnection.BeginTransaction();
                MakeCmd.Transaction = OraTrans;
                InsertCmd.Transaction = OraTrans;
                // The header must run first because each pack insert needs the task name that is
                // read back right after this call.
                MakeCmd.ExecuteNonQuery();
                taskno =Convert.ToString(MakeCmd.Parameters["pamCommandname"].Value);
                #region 开始生成任务单，校验数据包状态

                // Packs are processed in array order, and the task name is re-bound on each pass.
                // An empty array commits a header with no packs and still returns its name. A null
                // array throws at the foreach, and the catch turns that into a rollback.
                foreach( string TempPackNo in PackNos )
                {
                    InsertCmd.Parameters["pamCommandname"].Value = taskno;
                    InsertCmd.Parameters["pampackno"].Value = TempPackNo;
                    InsertCmd.ExecuteNonQuery();
                    TaskState = Convert.ToString(InsertCmd.Parameters["pampackstate"].Value);
                    // Any state other than the string "0" aborts the loop. For example, with packs
                    // P1, P2, P3 where P2 reports 1, the message names P2, P1's link and the new
                    // header are rolled back, and P3 is never tried. A null output converts to an
                    // empty string, which also counts as a failure.
                    if(TaskState !="0")
                    {
                        throw(new Exception("编号为 " + TempPackNo + " 的数据包当前状态不能生成任务单！"));

                    }
                
                    
                }
                #endregion
                
                // Commit runs only after every pack passes the state check. The header and all
                // pack links are therefore stored together or not at all.
                OraTrans.Commit();
            }
            catch(Exception ex)
            {
                // Rollback undoes the header and any packs already linked. The exception is then
                // rethrown, so the caller sees the pack error message and receives no task number.
                if(OraTrans != null) OraTrans.Rollback();
                throw(ex);
            }
            finally
            {
                // The connection belongs to this method alone. It is closed on every path,
                // including after the rethrow.
                if(ObjConnection.State != ConnectionState.Closed)ObjConnection.Close();
            }
            return taskno;
        }

        #endregion

        #region 返回符合条件的任务单信息以及记录数
        /// <summary>
        /// 返回符合条件的任务单信息以及记录数
        /// </summary>
        /// <param name="BeginTime">起始时间</param>
        /// <param name="EndTime">结束时间</param>
        /// <param name="CurrentPage">查询得到的数据列表的当前页</param>
        /// <param name="PageSize">查询得到的数据列表的每页的行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数；0：查询数据列表和记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Get_Task_Info(   string BeginTime,
                                        string EndTime,
                                        int CurrentPage,
                                        int PageSize,
                                        int OnlyStateNum,
                                        ref long TotalNum
                                        )
        {
            // This is a paged query. CurrentPage and PageSize select one page, OnlyStateNum
            // switches between count-only and list-plus-count, and the total comes back separately
            // through the output pamTotalNum.
            DA.OraData MyOraData = new DA.OraData( );
            DataSet TaskInfo = new DataSet( );
            Hashtable paramtable = new Hashtable( );
            paramtable.Add("pamBegintime", BeginTime);
            paramtable.Add("pamendtime", EndTime);
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            paramtable.Add("pamIsStateNum", OnlyStateNum);
            // RunProcedureWithReturn fills TaskInfo through ref and returns the named output as
            // text. It gives no success flag, so this method performs no null substitution.
            string TotalNumString = MyOraData.RunProcedureWithReturn("Re_CURSOR",
                                                                    OracleType.Cursor,
                                                                    ref TaskInfo,
                                                                    paramtable,
                                                                    "TRCTASK.GetTaskInfo",
                                                                    "pamTotalNum");
            // long.Parse turns "125" into 125. Non-numeric text throws FormatException and null
            // throws ArgumentNullException, so a missing total surfaces as an exception rather
            // than as zero. The same parse step ends every paged query below.
            TotalNum = long.Parse(TotalNumString);
            return TaskInfo;
        }

        #endregion

        #region 根据任务编号查询以下任务
        /// <summary>
        /// 根据任务编号查询以下任务
        /// </summary>
        /// <param name="TaskId">任务编号</param>
        /// <param name="IsAllowed">是否已授权(0否1是)</param>
        public DataSet Get_Task_Info_ByCmdId(string TaskId, int IsAllowed)
        {
            // TaskId and the IsAllowed flag are sent as given. The int is not range-checked, so
            // values other than 0 and 1 reach the procedure unchanged.
            DA.OraData MyOraData = new DA.OraData( );
            DataSet TaskInfo = new DataSet( );
            Hashtable paramtable = new Hashtable( );
            paramtable.Add("pamTaskId", TaskId);
            paramtable.Add("pamIsAllowed", IsAllowed);
            bool sendresult = MyOraData.RunProcedure("Re_CURSOR",
                                                    OracleType.Cursor,
                                                    ref TaskInfo,
                                                    paramtable,
                                                    "TRCTASK.GetTaskInfoByCmdId");
            // A failed call yields null. A task id that matches nothing gives a non-null DataSet
            // whose cursor table has no rows.
            if(sendresult == true)
            {
                return TaskInfo;
            }
            else
            {
                TaskInfo = null;
                return TaskInfo;
            }
        }

        #endregion

        #region 撤销发送单
        /// <summary>
        /// 删除发送单
        /// </summary>
        /// <param name="CmdName">发送单编号</param>
        public bool DeleteCmdName(string CmdName)
        {
            // No rows are read. The helper's bool is returned unchanged, so false is the only
            // failure signal this method itself produces.
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamCmdName",CmdName);
            return orada.RunProcedureNoReturn(paramtable,"TRCTASK.DeleteCmdList");

        }
        
        #endregion

        #region 删除录入的TRC卡记录

        /// <summary>
        /// 删除录入序号的TRC卡记录
        /// </summary>
        /// <param name="cardno">calibra序列号</param>
        public bool DeleteTRCardInfo(string cardno)
        {
            // The card number is sent under pamtrcardno. Success or failure is exactly the bool
            // that RunProcedureNoReturn reports.
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamtrcardno",cardno);
            return orada.RunProcedureNoReturn(paramtable,"TRCADMINQUERYIFNO.DeleteTRCardInfo");
        }


        #endregion

        #region 撤销发送单出库
        /// <summary>
        /// 撤销发送单出库
        /// </summary>
        /// <param name="CmdName">发送单编号</param>
        public bool RevokeCmdSendOut(string CmdName)
        {
            // This takes the same send-list number as DeleteCmdName but calls a separate
            // procedure, RevokeCmdListCheckOut. Revoking the check-out and deleting the list are
            // distinct database actions.
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamCmdName",CmdName);
            return orada.RunProcedureNoReturn(paramtable,"TRCTASK.RevokeCmdListCheckOut");

        }
        #endregion

        #region 发送单录入打印完成
        /// <summary>
        /// 发送单录入打印完成
        /// </summary>
        public bool PrintToSort(string CmdName)
        {
            // The argument is named CmdName but is bound to the pamTaskno key. The procedure
            // therefore receives it as a task number, and the bool result is passed straight back.
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamTaskno",CmdName);
            return orada.RunProcedureNoReturn(paramtable,"TRCTASK.PrintToSort");

        }

        #endregion

        #region                                                
        /// <summary>
        /// This lists tasks in a time window through TRCTASK.GetTaskInfoNotAllow. IsCanSend is an
        /// int filter forwarded without checks. The procedure decides which values it accepts, and
        /// null is returned when the helper reports failure.
        /// </summary>
        public DataSet GetTaskInfoNotAllow(  string BeginTime,   
                                            string EndTime,      
                                            int IsCanSend)       
        {
            DA.OraData orada = new DA.OraData();
            DataSet taskInfo = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamBegintime", BeginTime);
            paramtable.Add("pamendtime", EndTime);
            paramtable.Add("pamIsCanSend", IsCanSend);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref taskInfo,
                                                paramtable,
                                                "TRCTASK.GetTaskInfoNotAllow");
            if(sendresult == true)
            {
                return taskInfo;
            }
            else
            {
                taskInfo = null;
                return taskInfo;
            }
            
        }
        #endregion

        #region
        /// <summary>
        /// This has the same time-window shape as GetTaskInfoNotAllow but without the extra flag.
        /// Only the two time strings are sent, and a failed call returns null.
        /// </summary>
        public DataSet GetTaskInfoCanSend(string BeginTime,
                                            string EndTime
                                            )
        {
            DA.OraData orada = new DA.OraData();
            DataSet taskInfo = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamBegintime", BeginTime);
            paramtable.Add("pamendtime", EndTime);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref taskInfo,
                                                paramtable,
                                                "TRCTASK.GetTaskInfoCanSend");
            if(sendresult == true)
            {
                return taskInfo;
            }
            else
            {
                taskInfo = null;
                return taskInfo;
            }

            
        }

        #endregion

        #region 发送TRC卡任务单

        /// <summary>
        /// 发送TRC卡任务单
        /// </summary>
        public bool AllowSendCard(string TaskId, string Operator)
        {
            // The task id and operator go to TRCTASK.AllowSendCard together. The bool from the
            // helper is the whole result, with no DataSet or count returned.
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamTaskId",TaskId);
            paramtable.Add("pamoperator", Operator);
            bool allowresult = orada.RunProcedureNoReturn(paramtable, "TRCTASK.AllowSendCard");
            return allowresult;
        }
        #endregion

        #region 查询含有杂志的卡片

        /// <summary>
        /// 查询合成日期为当月的含有杂志的卡片
        /// </summary>
        public DataSet QuerySpecialCard_BySldate(   string BeginTime,
                                                    string EndTime)
        {
            // Only the caller's BEGINTIME and ENDTIME strings are sent. This method computes no
            // month boundaries of its own, so the window is whatever the caller passes.
            DA.OraData orada = new DA.OraData();
            DataSet InfoSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("BEGINTIME", BeginTime);
            paramtable.Add("ENDTIME", EndTime);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref InfoSet,
                                                paramtable,
                                                "TRCADMINQUERYIFNO.QuerySpecialBySldate");
            if(sendresult == true)
            {
                return InfoSet;
            }
            else
            {
                InfoSet = null;
                return InfoSet;
            }
        }
        #endregion

        #region 特种卡的查询
        /// <summary>
        /// 特种卡的查询
        /// </summary>
        /// <param name="Type">0：duty；1：condition；2：roll</param>
        /// <param name="Content">查询内容</param>
        public DataSet QuerySpecialCard(int Type, string Content)
        {
            DA.OraData orada = new DA.OraData();
            DataSet InfoSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            // Type is forwarded as an int with no range check. A value outside the three codes in
            // the parameter notes reaches specialQuery unchanged, together with the free-text
            // content.
            paramtable.Add("PAMTYPE", Type);
            paramtable.Add("PAMCONTENT", Content);
       
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref InfoSet,
                                                paramtable,
                                                "TRCADMINQUERYIFNO.specialQuery");
            if(sendresult == true)
            {
                return InfoSet;
            }
            else
            {
                InfoSet = null;
                return InfoSet;
            }

        }

        #endregion

        #region 杂志方杂志换卡
        /// <summary>
        /// 杂志方杂志换卡
        /// </summary>
        /// <param name="direction">
        /// 1:'TRC1->MAG1'
        /// 2:'TRC2->MAG1'
        /// 3:'MAG1->TRC1'
        /// 4:'MAG1->TRC2'
        /// </param>
        public bool ChangeCardType(string pkno ,string trcno ,int direction)
        {
            

            // Pack number, card number and direction go to one procedure. Direction picks one of
            // the four conversions listed above, but no range check is made here, so 0 or 5 would
            // be sent as is. The helper's bool is returned directly.
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamPackNo", pkno);
            paramtable.Add("pamTRCNo",trcno);
			paramtable.Add("pamDirection",direction);
            bool sendresult = orada.RunProcedureNoReturn(paramtable,
                "TRCADMINQUERYIFNO.ChangeCardType");
            return sendresult;
            
            

        }
        #endregion

        #region 返回组合条件信息表信息及记录数
        /// <summary>
        /// 返回组合条件信息表信息及记录数
        /// </summary>
        /// <param name="Subcode">所属分局代码</param>
        /// <param name="PcsCode">端局代码</param>
        /// <param name="BeginTime">合成数据包日期起始时间</param>
        /// <param name="EndTime">合成数据包日期终止时间</param>
        /// <param name="CardState">机卡状态</param>
        /// <param name="isbl">是否有BL卡：-1：无条件；0：没有；1：有</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Combin_Simple_Query
                            (   string Subcode,     
                                string PcsCode,     
                                string BeginTime,   
                                string EndTime,     
                                string CardState,   
                                int isbl,      
                                int CurrentPage,    
                                int PageSize,       
                                int OnlyStateNum,
                                ref long TotalNum)
        {
            // All nine filter and paging values go in one table keyed by parameter name. The
            // branch and office codes are sent untrimmed, unlike PcsSimpleQuery and
            // Get_UnMadePack, which cut them before sending.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            paramtable.Add("PAMSUBCODE", Subcode);
            paramtable.Add("PAMPCSCODE", PcsCode);
            paramtable.Add("BEGINTIME", BeginTime);
            paramtable.Add("ENDTIME", EndTime);
            paramtable.Add("pamcardstate", CardState);
            // isbl carries three states in one int: -1 for no condition, 0 for without and 1 for
            // with. It is forwarded unchecked.
            paramtable.Add("pamisbl", isbl);
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            paramtable.Add("pamIsStateNum", OnlyStateNum);
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "TRCADMINQUERYIFNO.COMBINQUERY",
                                                                "pamTotalNum");
            // The total is parsed even when only the count was requested. A non-numeric
            // pamTotalNum throws here, before the DataSet is returned.
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion
        
        #region 返回组合条件查询重号信息表信息及记录数
        /// <summary>
        /// 返回组合条件查询重号信息表信息及记录数
        /// </summary>
        ///<param name="CurrentPage">查询数据列表当前页页码</param>
        ///<param name="PageSize">查询数据列表每页行数</param>
        ///<param name="TotalNum">符合条件的记录数</param>
        public DataSet Combin_RepeatCard_Query
                            (   
                            int CurrentPage,    
                            int PageSize,       
                            ref long TotalNum)
        {
            // Only the two paging values are sent. This query has no filters and no count-only
            // switch, but it still reports its total through pamTotalNum.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
       
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "trcadminqueryifno.combinrepeatpersonquery",
                                                                "pamTotalNum");
            // long.Parse sets the caller's TotalNum. For example, "0" gives 0 with an empty page,
            // while an empty string throws FormatException.
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion

        #region 返回TRC端局组合条件信息表信息及记录数
        /// <summary>
        /// 返回TRC端局组合条件信息表信息及记录数
        /// </summary>
        /// <param name="Subcode">所属分局代码</param>
        /// <param name="PcsCode">端局代码</param>
        /// <param name="BeginTime">合成数据包日期起始时间</param>
        /// <param name="EndTime">合成数据包日期终止时间</param>
        /// <param name="CardState">机卡状态</param>
        /// <param name="isbl">是否有BL卡：-1：无条件；0：没有；1：有</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Combin_Pcs_Query
                            (   string Subcode,     
                                string PcsCode,     
                                string BeginTime,   
                                string EndTime,     
                                string CardState,   
                                int isbl,      
                                int CurrentPage,    
                                int PageSize,       
                                int OnlyStateNum,
                                ref long TotalNum)
        {
            // The parameter keys and values match Combin_Simple_Query exactly. Only the package
            // differs, TRCPCSQUERY instead of TRCADMINQUERYIFNO, so a change to one parameter list
            // may need the same change here.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            paramtable.Add("PAMSUBCODE", Subcode);
            paramtable.Add("PAMPCSCODE", PcsCode);
            paramtable.Add("BEGINTIME", BeginTime);
            paramtable.Add("ENDTIME", EndTime);
            paramtable.Add("pamcardstate", CardState);
            paramtable.Add("pamisbl", isbl);
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            paramtable.Add("pamIsStateNum", OnlyStateNum);
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "TRCPCSQUERY.COMBINQUERY",
                                                                "pamTotalNum");
            // This uses the same count parse as the other paged queries. A bad total throws
            // instead of returning a DataSet.
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion

        #region 返回简单条件信息表信息及记录数
        /// <summary>
        /// 返回简单条件信息表信息及记录数
        /// </summary>
        /// <param name="pamtype">条件所属数据项：
        /// 1：卡片序号；2：数据包号；3：分局代码；4：端局代码；5：合成日期；
        /// 6：交接日期；7：机卡状态；8：上打签收日期；9：校验日期；10：出库日期；
        /// 11：出库交接员；12：接收交接员</param>
        /// <param name="pamcontent">条件内容</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        /// <param name="OrderByCardState">是否按卡片状态按升序排列</param>
        public DataSet Simple_Query(int pamtype,
                                    string pamcontent,
                                    int CurrentPage, 
                                    int PageSize,    
                                    int OnlyStateNum,
                                    ref long TotalNum,
                                    bool OrderByCardState)
        {
            // pamtype uses the twelve codes in the parameter notes to choose which field
            // PAMCONTENT is matched against. Both values are passed unchecked.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            paramtable.Add("PAMTYPE",pamtype );
            paramtable.Add("PAMCONTENT",pamcontent );
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize",PageSize );
            paramtable.Add("pamIsStateNum",OnlyStateNum );
            // The bool is sent as 1 or 0 rather than as a .NET bool. For example, true adds
            // pamOrderCardState = 1 to ask for ascending card-state order.
            if(OrderByCardState)
            {
                paramtable.Add("pamOrderCardState", 1);
            }
            else
            {
                paramtable.Add("pamOrderCardState", 0);
            }
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "TRCADMINQUERYIFNO.SIMPLEQUERY",
                                                                "pamTotalNum");
            // This uses the same total parse as the other paged queries. The DataSet is returned
            // only after the count has been converted successfully.
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion
            
        #region 返回TRC端局简单条件信息表信息及记录数
        /// <summary>
        /// 返回TRC端局简单条件信息表信息及记录数
        /// </summary>
        /// <param name="SubCode">分局代码</param>
        /// <param name="PcsCode">端局代码</param>
        /// <param name="pamtype">条件所属数据项：
        /// 1：卡片序号；2：数据包号；3：端局代码；4：合成日期；
        /// 5：交接日期；6：机卡状态；7：上打签收日期；8：校验日期；
        /// 9：出库日期；10：出库交接员；11：接收交接员</param>
        /// <param name="pamcontent">条件内容</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet PcsSimpleQuery(  string SubCode,
                                        string PcsCode,
                                        int pamtype,
                                        string pamcontent,
                                        int CurrentPage, 
                                        int PageSize,    
                                        int OnlyStateNum,
                                        ref long TotalNum)
        {
            // SubTemp and PcsTemp hold the values actually sent. The normalisation rules are kept
            // apart from the caller's arguments.
            string SubTemp = "";
            string PcsTemp = "";
            DA.OraData orada = new DA.OraData();
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("PAMTYPE",pamtype );
            paramtable.Add("PAMCONTENT",pamcontent );
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize",PageSize );
            paramtable.Add("pamIsStateNum",OnlyStateNum );
            // As in Get_UnMadePack, 全部 passes through unchanged. Any other branch value is cut to
            // six characters, so "654321abc" becomes "654321". A shorter value throws
            // ArgumentOutOfRangeException and null throws NullReferenceException.
            if(SubCode=="全部")
            {
                SubTemp="全部";
            }
            else
            {
                SubTemp= SubCode.Substring(0,6).ToString();
            }
            // The office code is handled the same way but cut to nine characters. A shorter
            // non-wildcard value throws before the query runs.
            if(PcsCode=="全部")
            {
                PcsTemp="全部";
            }
            else
            {
                PcsTemp=PcsCode.Substring(0,9).ToString();
            }
            paramtable.Add("PAMSUBCODE",SubTemp);
            paramtable.Add("PAMPCSCODE",PcsTemp );
            // The office-level simple query lives in TRCPCSQUERY. Its pamtype codes differ from
            // Simple_Query's list, so for example 3 means end office code here but branch code
            // there.
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "TRCPCSQUERY.SIMPLEQUERY",
                                                                "pamTotalNum");
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion

        #region 返回数据包入库信息及记录数
        /// <summary>
        /// 返回数据包入库信息及记录数
        /// </summary>
        /// <param name="subcode">分局代码</param>
        /// <param name="pcscode">端局代码</param>
        /// <param name="operater">操作员编号</param>
        /// <param name="begintime">起始时间</param>
        /// <param name="endtime">终止时间</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet GetIntoDbInfo(   string subcode,
                                        string pcscode,
                                        string operater,
                                        string begintime,
                                        string endtime,
                                        int CurrentPage,
                                        int PageSize,
                                        int OnlyStateNum,
                                        ref long TotalNum)
        {
            // Branch, office, operator and time window filter the import records alongside the
            // paging values. All five filter strings are sent untrimmed.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            paramtable.Add("pamSubCode",subcode );
            paramtable.Add("pamPcsCode",pcscode );
            paramtable.Add("pamOperator",operater );
            paramtable.Add("pamBegintime",begintime );
            paramtable.Add("pamEndTime",endtime );
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize",PageSize );
            paramtable.Add("pamIsStateNum",OnlyStateNum );

            string TotalNumString = orada.RunProcedureWithReturn
                                                            ("Re_CURSOR",
                                                            OracleType.Cursor,
                                                            ref ShowSet,
                                                            paramtable,
                                                            "TRCADMINQUERYIFNO.GetIntoDbInfo",
                                                            "pamTotalNum");
            // The output total is parsed into the caller's ref argument. The DataSet returned is
            // whatever page the helper filled.
            TotalNum = long.Parse(TotalNumString);
           
            return ShowSet;
        }

        #endregion

        #region 根据数据包编号得到单个TRC数据包入库信息
        /// <summary>
        /// 根据数据包编号得到单个TRC数据包入库信息
        /// </summary>
        public DataSet GetIntoDbInfo_By_PackId(string DataPackId)
        {
            // This looks up a single pack without paging. It uses the bool-returning helper and
            // yields null on failure instead of reporting a count.
            DA.OraData orada = new DA.OraData();
            DataSet IntoDbInfo = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamPackId",DataPackId);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref IntoDbInfo,
                                                paramtable,
                                                "TRCADMINQUERYIFNO.GetIntoDbInfo_By_PackId");
            if(sendresult == true)
            {
                return IntoDbInfo;
            }
            else
            {
                IntoDbInfo = null;
                return IntoDbInfo;
            }
        }

        #endregion

        #region 得到打印的发送单的收发局名
        /// <summary>
        /// 得到打印的发送单的收发局名
        /// </summary>
        /// <param name="CmdName">发送单编号</param>
        public string GetCmdSubName(string CmdName)
        {
            // SubName starts empty and is replaced by whatever string the helper returns.
            string SubName = "";
            DA.OraData orada = new DA.OraData();
            DataSet result = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamCmdName",CmdName);
            // RunProcedureNoRecord reads the single VarChar output pamSubName instead of a cursor.
            // Its string result is returned as is, with no null check here.
            SubName = orada.RunProcedureNoRecord("pamSubName",
                                                OracleType.VarChar,
                                                paramtable,
                                                "TRCTASK.GetFuCKSUBName");
            return SubName;
        }

        #endregion

        #region 得到打印的发送单的第一部分的21个
        /// <summary>
        /// 得到打印的发送单的第一部分的21个
        /// </summary>
        /// <param name="CmdName">发送单编号</param>
        public DataSet GetTop21(string CmdName)
        {
            // GetTop21, GetMiddle21 and GetLeft21 send the same pamCmdName value and differ only
            // in procedure. Together they supply the three blocks of one printed send list, and
            // each returns null independently on failure.
            DA.OraData orada = new DA.OraData();
            DataSet result = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamCmdName",CmdName);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref result,
                                                paramtable,
                                                "TRCTASK.GetTop21PackInfo");
            if(sendresult == true)
            {
                return result;
            }
            else
            {
                result = null;
                return result;
            }

           
        }

        #endregion

        #region 得到打印的发送单的第二部分的21个
        /// <summary>
        /// 得到打印的发送单的第二部分的21个
        /// </summary>
        /// <param name="CmdName">发送单编号</param>
        public DataSet GetMiddle21(string CmdName)
        {
            // This is the second block of the send list, fetched with the same send-list number as
            // the first. A failure here does not affect the other two calls.
            DA.OraData orada = new DA.OraData();
            DataSet result = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamCmdName",CmdName);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref result,
                                                paramtable,
                                                "TRCTASK.GetMiddle21PackInfo");
            if(sendresult == true)
            {
                return result;
            }
            else
            {
                result = null;
                return result;
            }
            
            
        }

        #endregion

        #region 得到打印的发送单的第三部分的21个
        /// <summary>
        /// 得到打印的发送单的第三部分的21个
        /// </summary>
        /// <param name="CmdName">发送单编号</param>
        public DataSet GetLeft21(string CmdName)
        {
            // This is the third block, taken from TRCTASK.GetLeftPackInfo with the same send-list
            // number as the first two parts.
            DA.OraData orada = new DA.OraData();
            DataSet result = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamCmdName",CmdName);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref result,
                                                paramtable,
                                                "TRCTASK.GetLeftPackInfo");
            if(sendresult == true)
            {
                return result;
            }
            else
            {
                result = null;
                return result;
            }
            
            
        }

        #endregion

        #region 返回入库卡片简单条件打印信息列表及记录数
        /// <summary>
        /// 返回入库卡片简单条件打印信息列表及记录数
        /// </summary>
        /// <param name="Subcode">所属分局代码</param>
        /// <param name="PcsCode">端局代码</param>
        /// <param name="BeginTime">起始时间</param>
        /// <param name="EndTime">终止时间</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Combin_Simple_PrintQuery(
                                        string Subcode,
                                        string PcsCode,
                                        string BeginTime,
                                        string EndTime, 
                                        int CurrentPage, 
                                        int PageSize,    
                                        int OnlyStateNum,
                                        ref long TotalNum)
        {
            // This is shaped like Combin_Simple_Query but without the card-state and BL filters.
            // The branch and office codes are sent as given, followed by the three paging values.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            paramtable.Add("PAMSUBCODE", Subcode);
            paramtable.Add("PAMPCSCODE", PcsCode);
            paramtable.Add("BEGINTIME", BeginTime);
            paramtable.Add("ENDTIME", EndTime);
            
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            paramtable.Add("pamIsStateNum", OnlyStateNum);
            // The print-list procedure returns one page through the cursor and the total through
            // pamTotalNum. The total is then parsed as in the other paged queries.
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "TRCADMINQUERYIFNO.COMBINPrintQUERY",
                                                                "pamTotalNum");
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion

        #region 返回入库卡片重打印简单条件打印信息列表及记录数
        /// <summary>
        /// 返回入库卡片重打印简单条件打印信息列表及记录数
        /// </summary>
        /// <param name="Subcode">所属分局代码</param>
        /// <param name="PcsCode">端局代码</param>
        /// <param name="BeginTime">起始时间</param>
        /// <param name="EndTime">终止时间</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Combin_Simple_RePrintQuery(
                                        string Subcode,
                                        string PcsCode,
                                        string BeginTime,
                                        string EndTime, 
                                        int CurrentPage, 
                                        int PageSize,    
                                        int OnlyStateNum,
                                        ref long TotalNum)
        {
            // The parameters are identical to Combin_Simple_PrintQuery. Only the procedure
            // differs, which selects the reprint list instead of the first-print list.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            paramtable.Add("PAMSUBCODE", Subcode);
            paramtable.Add("PAMPCSCODE", PcsCode);
            paramtable.Add("BEGINTIME", BeginTime);
            paramtable.Add("ENDTIME", EndTime);
            
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            paramtable.Add("pamIsStateNum", OnlyStateNum);
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "TRCADMINQUERYIFNO.COMBINRePrintQUERY",
                                                                "pamTotalNum");
            // This uses the same total parse as the other paged queries, so a non-numeric count
            // throws before the DataSet is returned.
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion

        #region 返回入库卡片简单条件打印信息列表及记录数
        /// <summary>
        /// 返回入库卡片简单条件打印信息列表及记录数
        /// </summary>
        /// <param name="pamtype">条件所属数据项：
        /// 1：序号；2：数据包号；3：端局代码；4：约定序列号；
        /// 5：合成日期，6：状态</param>
        /// <param name="pamcontent">条件内容</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Simple_PrintQuery(int pamtype,
                                        string pamcontent,
                                        int CurrentPage, 
                                        int PageSize,    
                                        int OnlyStateNum,
                                        ref long TotalNum)
        {
            // pamtype uses the six codes in the parameter notes, not Simple_Query's twelve. The
            // same number can therefore mean a different field: 3 is the end office code here but
            // the branch code in Simple_Query.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            paramtable.Add("PAMTYPE",pamtype );
            paramtable.Add("PAMCONTENT",pamcontent );
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize",PageSize );
            paramtable.Add("pamIsStateNum",OnlyStateNum );
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "TRCADMINQUERYIFNO.SIMPLEPrintQUERY",
                                                                "pamTotalNum");
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion

        #region 返回入库卡片简单条件重打印信息列表及记录数
        /// <summary>
        /// 返回入库卡片简单条件重打印信息列表及记录数
        /// </summary>
        /// <param name="pamtype">条件所属数据项：
        /// 1：序号；2：数据包号；3：端局代码；4：约定序列号；
        /// 5：合成日期，6：状态</param>
        /// <param name="pamcontent">条件内容</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="OnlyStateNum">1：只查询记录数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Simple_RePrintQuery(int pamtype,
                                        string pamcontent,
                                        int CurrentPage, 
                                        int PageSize,    
                                        int OnlyStateNum,
                                        ref long TotalNum)
        {
            // The parameters are identical to Simple_PrintQuery. Only SIMPLERePrintQUERY is called
            // instead, returning the reprint list and its total.
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            DA.OraData orada = new DA.OraData();
            paramtable.Add("PAMTYPE",pamtype );
            paramtable.Add("PAMCONTENT",pamcontent );
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize",PageSize );
            paramtable.Add("pamIsStateNum",OnlyStateNum );
            string TotalNumString = orada.RunProcedureWithReturn
                                                                ("Re_CURSOR",
                                                                OracleType.Cursor,
                                                                ref ShowSet,
                                                                paramtable,
                                                                "TRCADMINQUERYIFNO.SIMPLERePrintQUERY",
                                                                "pamTotalNum");
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion
  
        #region TRC卡片重打印
        /// <summary>
        /// TRC卡片重打印
        /// </summary>
        public bool RePrint(string packno ,string trcno,string crman)
        {
            // Pack number, card number and creator are sent together to SetRePrint. The helper's
            // bool is returned unchanged.
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamPackNo",packno);
            paramtable.Add("pamTRCNo",trcno);
            paramtable.Add("pamCreatMan",crman);
            bool sendresult = orada.RunProcedureNoReturn(paramtable,
                "TRCADMINQUERYIFNO.SetRePrint");

            return sendresult;
        }

        #endregion

        #region 批量发送任务单
        /// <summary>
        /// 批量发送任务单
        /// </summary>
        /// <param name="taskNoList">任务单编号集合</param>
        public bool SendCardList(List<string> taskNoList)
        {
            // result becomes true only after Commit. Every failure is rethrown, so the method
            // either returns true or throws, and never returns false.
            bool result = false;
            OracleTransaction OraTrans = null;
            // Like MakeCommandList, this opens its own connection so that all send calls share one
            // transaction.
            string connStr = System.Configuration.ConfigurationSettings.AppSettings["ConnStr"];
            OracleConnection ObjConnection = new OracleConnection(connStr);
            OracleCommand sendCmd = new OracleCommand();
            sendCmd.Connection = ObjConnection;
            sendCmd.CommandType = CommandType.StoredProcedure;
            sendCmd.CommandText = "TRCTASK.SendCard";
            // One command with one VarChar parameter of up to 30 characters is reused for every
            // task number. Only the value changes between executions.
            sendCmd.Parameters.Add("pamTaskno", OracleType.VarChar, 30);
            try
            {
                ObjConnection.Open();
                OraTrans = ObjConnection.BeginTransaction();
                sendCmd.Transaction = OraTrans;
                // Task numbers are sent in list order. An empty list commits an empty transaction
                // and returns true. A null list throws inside the try, so it is rolled back and
                // rethrown like any other failure.
                foreach (string taskNo in taskNoList)
                {
                    sendCmd.Parameters["pamTaskno"].Value = taskNo; //发送任务单中的编号
                    sendCmd.ExecuteNonQuery();
                }
                // Commit runs only after every task was sent. A failure on the third of five tasks
                // therefore undoes the first two as well.
                OraTrans.Commit();
                result = true;
            }
            catch(Exception ex)
            {
                // If BeginTransaction was reached, the calls already made are rolled back. The
                // exception then propagates to the caller.
                if (OraTrans != null) OraTrans.Rollback();
                throw ex;
            }
            finally
            {
                // The connection is closed whether the batch committed or failed.
                if (ObjConnection.State != ConnectionState.Closed) ObjConnection.Close();
            }

            return result;
        }
        #endregion
        #region 返回月合成报表列表信息及记录数
        /// <summary>
        /// 返回月合成报表列表信息及记录数
        /// </summary>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Show_MonthReport(int CurrentPage, int PageSize, ref long TotalNum)
        {
            // This is a paged list of monthly reports. Only page number and page size are sent,
            // with no filters and no count-only switch.
            DA.OraData orada = new DA.OraData();
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);

            string TotalNumString = orada.RunProcedureWithReturn
                ("Re_CURSOR",
                OracleType.Cursor,
                ref ShowSet,
                paramtable,
                "trcmonthreport.ShowAllMadeReport",
                "pamTotalNum");
            // The count comes back as text through pamTotalNum and is parsed into TotalNum. Bad
            // text throws.
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion
   
        #region 返回周合成报表列表信息及记录数
        /// <summary>
        /// 返回周合成报表列表信息及记录数
        /// </summary>
        /// <param name="RepType">类型：0：合成周报1：补录周报</param>
        /// <param name="CurrentPage">查询数据列表当前页页码</param>
        /// <param name="PageSize">查询数据列表每页行数</param>
        /// <param name="TotalNum">符合条件的记录数</param>
        public DataSet Show_WeekReport(int RepType, int CurrentPage, int PageSize, ref long TotalNum)
        {
            // RepType picks between the two weekly report kinds, 0 or 1 per the parameter notes.
            // It is sent unchecked together with the paging values.
            DA.OraData orada = new DA.OraData();
            DataSet ShowSet = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            paramtable.Add("pamRepType", RepType);
            string TotalNumString = orada.RunProcedureWithReturn
                ("Re_CURSOR",
                OracleType.Cursor,
                ref ShowSet,
                paramtable,
                "trcmonthreport.ShowAllWeekReport",
                "pamTotalNum");
            // This uses the same parse as the monthly list, so the weekly total must be numeric
            // text.
            TotalNum = long.Parse(TotalNumString);
            return ShowSet;
        }

        #endregion
    
        #region 获取任务单的合成数量,卡片种类和补录数量,创建人
        /// <summary>
        /// 获取任务单的合成数量,卡片种类和补录数量,创建人
        /// </summary>
        /// <param name="TaskNo">任务单号</param>
        public DataSet GetTaskCounts(string TaskNo)
        {
            // The task number is the only filter, and the procedure returns the counts, card kinds
            // and creator through the cursor.
            DA.OraData orada = new DA.OraData();
            DataSet ds = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamtaskno", TaskNo);
            // Unlike the other cursor queries, the helper's bool result is ignored and ds is
            // returned either way. This method never substitutes null on failure.
            orada.RunProcedure("Re_CURSOR",
                OracleType.Cursor,
                ref ds,
                paramtable,
                "trctask.gettaskcounts");
            return ds;
        }
        #endregion

        #region 得到月合成报表的时间范围
        /// <summary>
        /// 得到月合成报表的时间范围
        /// </summary>
        public void Get_QueryOption(
            string ymonth, 
            string subcode,
            ref string beginTime,
            ref string endTime,
            ref string cmdReportName)

        {
            // The month and branch are collected in a Hashtable and then copied into parameters of
            // a command built here, rather than passed to DA.OraData. The result goes into three
            // ref strings.
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamYmonth", ymonth);
            paramtable.Add("pamSubcode", subcode);

            string connStr = System.Configuration.ConfigurationSettings.AppSettings["ConnStr"];
            OracleConnection objConn = new OracleConnection(connStr);
            OracleCommand objCommandPackList = new OracleCommand("trcmonthreport.GetReportInfo", objConn);
            // The connection is opened before the try block. A failure to open propagates to the
            // caller, and the finally block below does not run for it.
            objConn.Open();
            objCommandPackList.CommandType = CommandType.StoredProcedure;
            IDictionaryEnumerator depositEnum = paramtable.GetEnumerator();
            object myParaValue = null;
            // The cursor output parameter is added first, then one input parameter per table
            // entry. Hashtable enumeration order does not follow insertion order, so the inputs
            // may be added in any order.
            OracleParameter myParamDeposit = objCommandPackList.Parameters.Add(new OracleParameter("Re_CURSOR", OracleType.Cursor));
            myParamDeposit.Direction = ParameterDirection.Output;
            // Each entry becomes an OracleParameter named by its key and carrying its value. The
            // parameter type is inferred from the value's .NET type.
            while (depositEnum.MoveNext())
            {
                myParaValue = depositEnum.Value;
                myParamDeposit = objCommandPackList.Parameters.Add(
                    new OracleParameter(depositEnum.Key.ToString(), myParaValue));
            }
            OracleDataReader objReader;
            try
            {
                objReader = objCommandPackList.ExecuteReader();
                // Only the first row is used. If the cursor is empty, the three ref strings keep
                // the values the caller passed in, so callers should set defaults before calling.
                if (objReader.Read())
                {
                    // Values are converted with ToString, so a database null in any of the three
                    // columns becomes an empty string rather than throwing.
                    beginTime = objReader["startdatetime"].ToString();
                    endTime = objReader["enddatetime"].ToString();
                    cmdReportName = objReader["reportname"].ToString();
                }

                objReader.Close();
                objReader.Dispose();
            }
            catch (Exception ex)
            {
                // Exceptions from executing or reading are caught and not rethrown. The call
                // returns normally with the ref strings unchanged, so an error and an empty result
                // look the same to the caller.
                ex.Message.ToString();
            }
            finally
            {
                // Once the connection has opened, this cleanup runs on every path: the local table
                // and command parameters are cleared and the connection is closed.
                paramtable.Clear();
                objCommandPackList.Parameters.Clear();
                objConn.Close();
            }
        }

        #endregion
        #region 得到周合成报表的时间范围
        /// <summary>
        /// 得到周合成报表的时间范围
        /// </summary>
        public void Get_WeekReportInfo(int repType, string weekReportNo,
           string subcode,
           ref string beginTime,
           ref string endTime,
           ref string cmdReportName)

        {
            // This is the same single-row read as Get_QueryOption, with a report number and type
            // in place of the month. Its rules on empty results, errors and null columns also
            // apply here.
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamWeekReportNo", weekReportNo);
            paramtable.Add("pamSubcode", subcode);
            paramtable.Add("pamRepType", repType);
            string connStr = System.Configuration.ConfigurationSettings.AppSettings["ConnStr"];
            OracleConnection objConn = new OracleConnection(connStr);
            OracleCommand objCommandPackList = new OracleCommand("trcmonthreport.GetWeekReportInfo", objConn);
            // The connection is opened outside the try, so an open failure reaches the caller
            // while later errors are absorbed below.
            objConn.Open();
            objCommandPackList.CommandType = CommandType.StoredProcedure;
            // As above, the Hashtable entries become input parameters in enumeration order, after
            // the Re_CURSOR output.
            IDictionaryEnumerator depositEnum = paramtable.GetEnumerator();
            object myParaValue = null;
            OracleParameter myParamDeposit = objCommandPackList.Parameters.Add(new OracleParameter("Re_CURSOR", OracleType.Cursor));
            myParamDeposit.Direction = ParameterDirection.Output;
            while (depositEnum.MoveNext())
            {
                myParaValue = depositEnum.Value;
                myParamDeposit = objCommandPackList.Parameters.Add(
                    new OracleParameter(depositEnum.Key.ToString(), myParaValue));
            }
            OracleDataReader objReader;
            try
            {
                objReader = objCommandPackList.ExecuteReader();
                // The first row alone sets the three ref strings. With no row, the caller's values
                // remain.
                if (objReader.Read())
                {
                    beginTime = objReader["startdatetime"].ToString();
                    endTime = objReader["enddatetime"].ToString();
                    cmdReportName = objReader["reportname"].ToString();
                }

                objReader.Close();
                objReader.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are absorbed here as in Get_QueryOption, leaving the ref strings as the
                // caller set them.
                ex.Message.ToString();
            }
            finally
            {
                // The parameters are cleared and the connection is closed on every path after it
                // opened.
                paramtable.Clear();
                objCommandPackList.Parameters.Clear();
                objConn.Close();
            }
        }

        #endregion
        #region 得到月合成报表信息
        /// <summary>
        /// 得到月合成报表信息
        /// </summary>
        public DataSet Get_CmdListReportInfo(string ymonth, string subcode)
        {
            // Month and branch filter the monthly report body. Get_QueryOption uses the same pair
            // to fetch that report's time range and name.
            DA.OraData orada = new DA.OraData();
            DataSet ds = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamYmonth", ymonth);
            paramtable.Add("pamSubcode", subcode);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref ds,
                                                paramtable,
                                                "trcmonthreport.GetCmdInfo");
            // A false result from the helper becomes null, so callers must check for it before
            // binding the report.
            if (sendresult == true)
            {
                return ds;
            }
            else
            {
                ds = null;
                return ds;
            }

        }

        #endregion
        #region 得到周合成报表信息
        /// <summary>
        /// 得到周合成报表信息
        /// </summary>
        public DataSet Get_CmdListWeekReportInfo(int repType, string weekReportNo, string subcode)
        {
            // This is the weekly counterpart. The report number, branch and type match those
            // Get_WeekReportInfo uses for the week's time range.
            DA.OraData orada = new DA.OraData();
            DataSet ds = new DataSet();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamWeekReportNo", weekReportNo);
            paramtable.Add("pamSubcode", subcode);
            paramtable.Add("pamRepType", repType);
            bool sendresult = orada.RunProcedure("Re_CURSOR",
                                                OracleType.Cursor,
                                                ref ds,
                                                paramtable,
                                                "trcmonthreport.GetWeekReportTotalInfo");
            // A failed call returns null, the same as the monthly version.
            if (sendresult == true)
            {
                return ds;
            }
            else
            {
                ds = null;
                return ds;
            }
        }

        #endregion

        #region 按端局查询月发送任务单
        /// <summary>
        /// 按端局查询月发送任务单
        /// </summary>
        public DataSet Get_SendList_ByPcsCode(string Ymonth,
            string PcsCode,
            int CurrentPage,
            int PageSize,
            int OnlyStateNum,
            ref long TotalNum)
        {
            // This is a paged list of one month's send tasks for a single end office. The office
            // code is sent untrimmed and OnlyStateNum can ask for the count alone.
            DataSet ds = new DataSet();
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamYmonth", Ymonth);
            paramtable.Add("pamPcscode", PcsCode);
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            paramtable.Add("pamIsStateNum", OnlyStateNum);

            string TotalNumString = orada.RunProcedureWithReturn
                                                            ("Re_CURSOR",
                                                            OracleType.Cursor,
                                                            ref ds,
                                                            paramtable,
                                                            "trcmonthreport.GetSendReportList",
                                                            "pamTotalNum");
            // The total from pamTotalNum is parsed into TotalNum. Non-numeric text throws before
            // the DataSet is returned.
            TotalNum = long.Parse(TotalNumString);

            return ds;
        }
        #endregion
  
        #region 按端局查询周发送任务单
        /// <summary>
        /// 按端局查询周发送任务单
        /// </summary>
        public DataSet Get_WeekList_ByPcsCode(int repType, string WeekReportNo,
            string PcsCode,
            int CurrentPage,
            int PageSize,
            int OnlyStateNum,
            ref long TotalNum)
        {
            // This is the weekly counterpart: the report number and type replace the month, with
            // the same paging inputs and count output.
            DataSet ds = new DataSet();
            DA.OraData orada = new DA.OraData();
            Hashtable paramtable = new Hashtable();
            paramtable.Add("pamWeekReportNo", WeekReportNo);
            paramtable.Add("pamPcscode", PcsCode);
            paramtable.Add("pamCurrentPage", CurrentPage);
            paramtable.Add("pamPageSize", PageSize);
            paramtable.Add("pamIsStateNum", OnlyStateNum);
            paramtable.Add("pamRepType", repType);
            string TotalNumString = orada.RunProcedureWithReturn
                                                            ("Re_CURSOR",
                                                            OracleType.Cursor,
                                                            ref ds,
                                                            paramtable,
                                                            "trcmonthreport.GetWeekReportList",
                                                            "pamTotalNum");
            // This uses the same total parse as the monthly list, so the weekly count must also
            // come back as numeric text.
            TotalNum = long.Parse(TotalNumString);

            return ds;
        }

        #endregion
    }

}
