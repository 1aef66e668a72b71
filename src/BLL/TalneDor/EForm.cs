/*
 * Loads one request form by its number and drives its station dispatching, account recording and
 * notifications through stored procedures called via csRequest. The ReqNo constructor calls Load,
 * which builds BasicInfo, SignFLow, the station dispatch table, one StationNode per row, and then
 * the per-type detail objects. The ReqType constructor stores nothing, so an instance built that
 * way has null members. DispatchStation and UnDispatchStation first check the loaded StationNodes,
 * then write to the database and call Load again so the properties reflect the saved state.
 * EFormStatus is a static lookup that maps an integer status to a key by trying four enums in a
 * fixed order.
 */
using System;
using System.Data;
using Websharp.Base;
using BLL.TalneDor;
using BLL.CS;

namespace BLL.TalneDor
{
    public class EForm
    {
        /// <summary>
        /// SendEmailNote takes its mail kind as a plain string, not as this enum.
        /// </summary>
        public enum MailType
        {
            Accept_Note,
            Refuse_Note,
            Finish_Note,
            CommNet_Finish,
            Foot_Note,
            Trace_Note,
            Cancel_Note,
        }

        private string _ReqNo;
        private BasicInfo _BasicInfo;
        /// <summary>
        /// Holds one detail object per row of the type's select procedure, typed as object because
        /// the class depends on ReqType, such as VOIPDetailInfo or WLANDetailInfo. It is an empty
        /// array for a Received form. When the select returns no rows, it keeps its previous value,
        /// which is null on the first load.
        /// </summary>
        private object[] _DetailInfo;
        private SignFLow _SignFlow;
        private StationNode[] _StationNodes;
        /// <summary>
        /// Raw dispatch rows; _StationNodes is built from them in the same row order.
        /// </summary>
        private DataTable _TblStationNodes;

        public string ReqNo
        {
            get { return _ReqNo; }
        }
        public BasicInfo BasicInfo
        {
            get { return _BasicInfo; }
        }
        public object[] DetailInfo
        {
            get { return _DetailInfo; }
        }
        public SignFLow SignFlow
        {
            get { return _SignFlow; }
        }
        public StationNode[] StationNodes
        {
            get { return _StationNodes; }
        }

        /// <summary>
        /// Stores nothing and does not call Load, so ReqNo, BasicInfo, StationNodes and the other
        /// members stay null on an instance made this way.
        /// </summary>
        public EForm(BasicInfo.EReqType ReqType)
        {
        }
        /// <summary>
        /// Any exception thrown while loading propagates out of this constructor.
        /// </summary>
        public EForm(string ReqNo)
        {
            _ReqNo = ReqNo;
            Load();
        }

        /// <summary>        /// 
        /// 系统可以识别的流程状态值和字典名。        /// 
        /// </summary>        /// 
        /// <param name="StatusValue">流程状态值。</param>        /// 
        /// <returns>具体的流程状态消息。</returns>        
        public static string EFormStatus(int StatusValue)
        {
            #region 暂时不可译的流程状态

            //需要签核的状态         
            foreach (int v in Enum.GetValues(typeof(BasicInfo.ETmpStatus)))
            {
                // The enums are tried in the order ETmpStatus, EStatus, EStationStatus,
                // EDepartmentStatus, and the first match wins. So a number shared by two enums
                // always returns the key of the earlier one. A number found in none of them
                // returns the literal "Unknown Status".
                if (StatusValue == v)
                {
                    return BasicInfo.ETmpStatusKey((BasicInfo.ETmpStatus)v);
                }
            }

            #endregion

            #region 需要下一站处理的流程瞬态

            //整体状态         
            foreach (int v in Enum.GetValues(typeof(BasicInfo.EStatus)))
            {
                if (StatusValue == v)
                {
                    return BasicInfo.EStatusKey((BasicInfo.EStatus)v);
                }
            }
            //站点单瞬态         
            foreach (int v in Enum.GetValues(typeof(StationNode.EStationStatus)))
            {
                if (StatusValue == v)
                {
                    return StationNode.EStationStatusKey((StationNode.EStationStatus)v);
                }
            }
            //部门单瞬态         
            foreach (int v in Enum.GetValues(typeof(DepartmentNode.EDepartmentStatus)))
            {
                // Department statuses are tried last, so only numbers that matched none of the
                // three earlier enums reach this check.
                if (StatusValue == v)
                {
                    return DepartmentNode.EDepartmentStatusKey((DepartmentNode.EDepartmentStatus)v);
                }
            }

            #endregion

            //其他状态         
            return "Unknown Status";
        }

        /// <summary>
        /// The order matters here. BasicInfo is built first because InitDetailInfo reads its
        /// ReqType and Status, and the table must be filled before the StationNode array is built
        /// from it. Each call replaces every member with new objects, so references taken from the
        /// old properties no longer match after a reload.
        /// </summary>
        private void Load()
        {
            _BasicInfo = new BasicInfo(ReqNo);
            _SignFlow = new SignFLow(ReqNo);
            _TblStationNodes = FillStationNodes(ReqNo);
            _StationNodes = FillStationNodes(_TblStationNodes);
            InitDetailInfo(this.BasicInfo.ReqType);
        }

        /// <summary>
        /// Returns the first table of estationdispatchsel_sp run with trantype ByReqno.
        /// DispatchStation and UnDispatchStation treat a StationID being present in this list as
        /// "already dispatched".
        /// </summary>
        private DataTable FillStationNodes(string ReqNo)
        {
            QueryParameterCollection Para = new QueryParameterCollection();
            Para.Add("@trantype", "ByReqno");
            Para.Add("@reqno", ReqNo);
            DataSet ds = new csRequest().Save_DS("estationdispatchsel_sp", Para);
            return ds.Tables[0];
        }

        /// <summary>
        /// Builds one StationNode per row, in row order, from the trimmed stationid column. An
        /// empty table gives an empty array rather than null, so the dispatch loops run zero times.
        /// </summary>
        private StationNode[] FillStationNodes(DataTable TblStationNodes)
        {
            StationNode[] stationNodes = new StationNode[TblStationNodes.Rows.Count];
            for (int i = 0; i < TblStationNodes.Rows.Count; i++)
            {
                DataRow dr = TblStationNodes.Rows[i];
                stationNodes[i] = new StationNode(this.ReqNo, dr["stationid"].ToString().Trim());
            }
            return stationNodes;
        }
        
        /// <summary>
        /// For ConCall, Email, Trans and VConf the trantype is ONE; for every other type it is
        /// ByReqNo. The procedure name comes from BasicInfo.ReqType while the trantype comes from
        /// the argument. InitDetailInfo passes BasicInfo.ReqType, so the two agree.
        /// </summary>
        private DataTable LoadDetailInfo(string ReqNo, BasicInfo.EReqType ReqType)
        {
            QueryParameterCollection Para = new QueryParameterCollection();
            DataSet ds;
            int iRow = 0;

            string strTranType = null;
            switch (ReqType)
            {
                case BasicInfo.EReqType.ConCall:
                    strTranType = "ONE";
                    break;
                case BasicInfo.EReqType.Email:
                    strTranType = "ONE";
                    break;
                case BasicInfo.EReqType.Trans:
                    strTranType = "ONE";
                    break;
                case BasicInfo.EReqType.VConf:
                    strTranType = "ONE";
                    break;
                default:
                    strTranType = "ByReqNo";
                    break;
            }
            try
            {
                Para.Clear();
                Para.Add("@trantype", strTranType);
                Para.Add("@reqno", ReqNo);
                ds = (new csRequest()).Save_DS("csreq" + this.BasicInfo.ReqType.ToString() + "sel_sp", Para);
                // Sizes _DetailInfo to the row count only when rows come back. With no rows the
                // array is left as it was, and the empty table is still returned.
                if (ds !=null && ds.Tables[0].Rows.Count > 0)
                {
                    iRow = ds.Tables[0].Rows.Count;
                    _DetailInfo = new object[iRow];
                }
                return ds.Tables[0];
            }
            catch(Exception e)
            {
                // Rewraps any failure with the request number and class name; only the message
                // text is carried over, not the original exception.
                throw new Exception("[ReqNo:" + this.ReqNo + "]" + this.GetType().FullName + ":" + e.Message);
            }
            
        }

        private void InitDetailInfo(BasicInfo.EReqType ReqType)
        {
            // A Received form gets an empty detail array and runs no detail query.
            if ( this.BasicInfo.Status == BasicInfo.EStatus.Received)
            {
                 _DetailInfo = new object[0];
            }
            else
            {
                DataTable dt = LoadDetailInfo(ReqNo, this.BasicInfo.ReqType);
                int iRow = dt.Rows.Count;
                // The detail class is found by name: for ReqType VOIP this gives
                // "BLL.TalneDor.VOIPDetailInfo", so each type needs a class with that exact
                // name and a matching constructor.
                string strDetailInfoTypeName = "BLL.TalneDor." + ReqType.ToString() + "DetailInfo";
                // Each row becomes one detail object. Type.GetType with a name lacking an assembly
                // searches only the calling assembly and mscorlib, so the detail classes must live
                // in this assembly. The arguments must match a public constructor, or
                // CreateInstance throws.
                for (int indexOfRow = 0; indexOfRow < iRow; indexOfRow++)
                {
                    switch (ReqType)
                    {
                        case BasicInfo.EReqType.VOIP:
                            // VOIPDetailInfo takes (ReqNo, Category, Operation), so the row's
                            // ReqType column ends up in its Operation property.
                            DetailInfo[indexOfRow] = Activator.CreateInstance(Type.GetType(strDetailInfoTypeName), new object[] { 
                                this.ReqNo, dt.Rows[indexOfRow]["Category"].ToString().Trim() , dt.Rows[indexOfRow]["ReqType"].ToString().Trim()});
                            break;

                        case BasicInfo.EReqType.Special:
                            DetailInfo[indexOfRow] = Activator.CreateInstance(Type.GetType(strDetailInfoTypeName), new object[] { 
                                this.ReqNo, dt.Rows[indexOfRow]["Category"].ToString().Trim() , dt.Rows[indexOfRow]["ReqItem"].ToString().Trim()});
                            break;
                        case BasicInfo.EReqType.CommNet:
                            DetailInfo[indexOfRow] = Activator.CreateInstance(Type.GetType(strDetailInfoTypeName), new object[] { 
                                this.ReqNo, Convert.ToInt16(dt.Rows[indexOfRow]["SeqNo"].ToString().Trim())});
                            break;
                        case BasicInfo.EReqType.ShortNo:
                            DetailInfo[indexOfRow] = Activator.CreateInstance(Type.GetType(strDetailInfoTypeName), new object[] { 
                                this.ReqNo, dt.Rows[indexOfRow]["Mobilephone"].ToString().Trim()});
                            break;
                        default:
                            // WLAN and VConf reach this branch and use their (string ReqNo)
                            // constructors.
                            DetailInfo[indexOfRow] = Activator.CreateInstance(Type.GetType(strDetailInfoTypeName), new object[] { 
                                this.ReqNo});
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Rejects a station whose StationID is already in StationNodes. Otherwise it saves a NEW
        /// dispatch row with status WaitDispatchDepartment, logs the dispatch, reloads, writes the
        /// station list into BasicInfo and marks the form Processing. With
        /// IsAutoDispatchDepartment, the new node auto-dispatches as SYSTEM and passes
        /// IsAutoDispatchEngineer on.
        /// </summary>
        public void DispatchStation(StationNode SN, string OperatorID, bool IsAutoDispatchDepartment, bool IsAutoDispatchEngineer)
        {
            bool isDispatched = false;
            for (int i = 0; i < this.StationNodes.Length; i++)
            {
                if (this.StationNodes[i].StationID == SN.StationID)
                {
                    isDispatched = true;
                }
            }
            if (!isDispatched)
            {
                QueryParameterCollection Para = new QueryParameterCollection();
                Para.Add("@trantype", "NEW");
                Para.Add("@status", StationNode.EStationStatus.WaitDispatchDepartment);
                Para.Add("@reqno", this.ReqNo);
                Para.Add("@stationid", SN.StationID);
                Para.Add("@dispatchby", OperatorID);
                new csRequest().Save("estationdispatchsave_sp", Para);

                //向单据日志添加单据关卡
                BasicInfo.InsertReqLog(this.ReqNo, "StationDispatch", "分派服務中心:" + new Station(SN.StationID).StationName, OperatorID);
                // This reload must happen before the next steps so that StationNodes includes the
                // station just saved; without it CurrentStationID would miss that station.
                this.Load();

                //更新单据状态及对象的属性
                SN = new StationNode(this.ReqNo, SN.StationID);
                // CurrentStationID is rebuilt from the reloaded StationNodes before Update saves
                // it.
                this.BasicInfo.CurrentStationID = Common.Translate.ToStringArray(this.StationNodes, "StationID");
                this.BasicInfo.Update(OperatorID);
                this.BasicInfo.SetStatus(BasicInfo.EStatus.Processing, OperatorID);

                //如果设定自动分派部门，则进入派到站点的自动分派
                if (IsAutoDispatchDepartment)
                {
                    SN.AutoDispatch("SYSTEM", IsAutoDispatchEngineer);
                }
                // The final reload picks up whatever AutoDispatch changed, and it runs even when
                // auto dispatch is off.
                this.Load();
            }
            else
            {
                throw new Exception("[ReqNo:" + this.ReqNo + "]" + this.GetType().FullName + ":" + SN.StationID + "has been dispatched already,cann't be dispatched again.");
            }
        }

        /// <summary>
        /// Sets the form status to Processing, the same status DispatchStation sets after adding
        /// each station.
        /// </summary>
        public void CompleteDispatch(string OperatorID)
        {
            this.BasicInfo.SetStatus(BasicInfo.EStatus.Processing, OperatorID);
        }

        /// <summary>
        /// Throws when the station is not in StationNodes. Otherwise it deletes the station's
        /// dispatch row and reloads. If every remaining station is StationFinished or
        /// StationCanceled, the form moves to CheckStationsFinish.
        /// </summary>
        public void UnDispatchStation(StationNode SN, string OperatorID)
        {
            bool isDispatched = false;
            for (int i = 0; i < this.StationNodes.Length; i++)
            {
                if (this.StationNodes[i].StationID == SN.StationID)
                {
                    isDispatched = true;
                }
            }
            if (isDispatched)
            {
                // The log entry is written before the delete, so it is recorded even if the delete
                // then fails.
                BasicInfo.InsertReqLog(this.ReqNo, "UnDispatch Station " + SN.StationID, "移除作業中心", OperatorID);
                QueryParameterCollection Para = new QueryParameterCollection();
                Para.Add("@trantype", "DELETE");
                Para.Add("@reqno", this.ReqNo);
                Para.Add("@stationid", SN.StationID);
                new csRequest().Save("estationdispatchsave_sp", Para);
                this.Load();

                StationNode[] SNs = this.StationNodes;
                bool isAllFinish = true;
                for (int i = 0; i < SNs.Length; i++)
                {
                    if (SNs[i].Status != StationNode.EStationStatus.StationFinished &&
                            SNs[i].Status != StationNode.EStationStatus.StationCanceled)
                    {
                        isAllFinish = false;
                        break;
                    }
                }
                // With no stations left, isAllFinish stays true, but the Length check leaves the
                // status unchanged. For example, removing C while A is Finished and B is Canceled
                // gives CheckStationsFinish.
                if (isAllFinish && SNs.Length > 0)
                {
                    this.BasicInfo.SetStatus(BasicInfo.EStatus.CheckStationsFinish, OperatorID);
                }
                // Reloads again so every member is rebuilt after the possible status change.
                this.Load();
            }
            else
            {
                throw new Exception("[ReqNo:" + this.ReqNo + "]" + this.GetType().FullName + ":" + SN.StationID + "has not been dispatched yet,cann't be deleted.");
            }
        }

        //該方法放在EForm而不是BasicInfo裏面。
        public void RecordNewAccount(AccountInfo oneAccount)
        {
            QueryParameterCollection Para = new QueryParameterCollection();

            if (oneAccount.AccountId == null || oneAccount.AccountId.Trim().Length == 0)
            {
                Para.Add("@AccountId", this.BasicInfo.EmpNo.Trim());
            }
            else
            {
                Para.Add("@AccountId", oneAccount.AccountId.Trim());
            }

            // Most user fields come from this form's BasicInfo. From oneAccount only the account
            // id, password, dates and remark are taken, and the creator and editor are fixed to
            // "sys".
            Para.Add("@Trantype", "PrcessAccountAndUseInfo");
            Para.Add("@EmpNo", this.BasicInfo.EmpNo.Trim());
            Para.Add("@EmpName", this.BasicInfo.EmpName);
            Para.Add("@Area", this.BasicInfo.Area);
            Para.Add("@Factory", this.BasicInfo.Factory);
            Para.Add("@BG", this.BasicInfo.BU);
            Para.Add("@BU", this.BasicInfo.BU);
            Para.Add("@Department", this.BasicInfo.ReqDepartment);
            Para.Add("@FeeCode", this.BasicInfo.FeeCode);
            Para.Add("@BUCode", string.Empty);
            Para.Add("@Duty", this.BasicInfo.JobGrade);
            Para.Add("@longevity", this.BasicInfo.Entitle);
            Para.Add("@Email", this.BasicInfo.Email);
            Para.Add("@Ext", this.BasicInfo.Phone);
            Para.Add("@MobilePhone", this.BasicInfo.MobilePhone);
            Para.Add("@reqno", this.ReqNo);
            Para.Add("@UserRemark", this.BasicInfo.Note);
            // The account type sent is the form's ReqType name, for example "VOIP" or "WLAN".
            Para.Add("@AccountType", this.BasicInfo.ReqType.ToString());
            Para.Add("@Password", oneAccount.Password);
            Para.Add("@StartDate", oneAccount.StartDate);
            Para.Add("@ExpireDate", oneAccount.ExpireDate);
            Para.Add("@AccounRemark", oneAccount.Remark);
            Para.Add("@CreateBy", "sys");
            Para.Add("@LastEditBy", "sys");

            new csRequest().Save("AccountManagementProcess_sp", Para);
        }
        /// <summary>
        /// Hands the work to AutoSendSMS_sp with kind WWW_password, BasicInfo.GetSSNO() and the
        /// request number; no message text is built here.
        /// </summary>
        public void SendSMSNote()
        {
            QueryParameterCollection Para = new QueryParameterCollection();
            Para.Add("@smstype", "WWW_password");
            Para.Add("@ssno", this.BasicInfo.GetSSNO());
            Para.Add("@Reqno", this.ReqNo);
            new csRequest().Save("AutoSendSMS_sp", Para);
        }
        public void SendEmailNote(string finishType)
        {
            QueryParameterCollection Para = new QueryParameterCollection();
            Para.Add("@mailtype", finishType);
            Para.Add("@reqtype", this.BasicInfo.ReqType.ToString());
            Para.Add("@ssno", this.BasicInfo.GetSSNO());
            Para.Add("@Reqno", this.ReqNo);
            new csRequest().Save("AutoSendmail_sp", Para);
        }
    }
}
