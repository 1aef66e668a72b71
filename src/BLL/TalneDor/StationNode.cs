/*
 * Tracks one work station's part in a request: its dispatch row (status, note, dates, dispatcher)
 * and the department nodes dispatched to it. The two-argument constructor loads the row and the
 * department table, and keeps only the nodes of the latest dispatch round as DepartmentNodes.
 * Status changes go through the Status setter, which checks a static transition table; SetStatus
 * then persists the change and reloads. A station that ends finished or canceled checks its
 * sibling stations and may advance the whole request. DispatchDepartment, UnDispatchDepartment and
 * AutoDispatch insert or delete department rows and then move the station status to match.
 */
using System;
using System.Data;
using Websharp.Base;


namespace BLL.TalneDor
{
    public class StationNode
    {
        #region CONSTANT
        private string _ReqNo = null;
        private string _StationID = null;
        /// <summary>
        /// Set only by Load, which reads the stored value, and by the Status setter, which
        /// validates the move.
        /// </summary>
        private StationNode.EStationStatus _Status;
        private string _Note = null;
        private string _FinishConfigDt = null;
        private string _DispatchDt = null;
        private string _DispatchBy = null;
        /// <summary>
        /// Raw rows of every round for this request and station. DepartmentNodes is rebuilt from
        /// this table, and Load refreshes both together.
        /// </summary>
        private DataTable _TblDepartmentNodes;
        private DepartmentNode[] _DepartmentNodes;

        /// <summary>
        /// The numeric values are what the Status column stores, because Load casts the stored
        /// number straight to this enum.
        /// </summary>
        public enum EStationStatus
        {
            Processing = 17,//本作業中心正常運作，可以分派部門,to CheckDepartmentsFinish								
            WaitDispatchDepartment = 9,//本作業中心沒有工程分派,to Processing								
            StationAbnormal = 80,//本作業中心發生異常狀態,to StationFinished or StationCanceled or StationAbnormal or CheckDepartmentsFinish								
            StationCanceled = 10,//本作業中心被消單，作業結束								
            CheckDepartmentsFinish = 18,//所有部門均已經回覆完成，確認作業已經完成									
            StationFinished = 8,
        }//本作業中心正常完成作業

        /// <summary>
        /// Shared by all instances; maps a (current, next) pair to whether the Status setter allows
        /// that move.
        /// </summary>
        private static TalneDor.Common.StatusBag<EStationStatus> _StatusBag;
        /// <summary>
        /// Processing, CheckDepartmentsFinish and StationAbnormal may move to themselves, so
        /// setting the same status again passes the check. No pair here starts from StationFinished
        /// or StationCanceled.
        /// </summary>
        static StationNode()
        {
            _StatusBag = new TalneDor.Common.StatusBag<EStationStatus>();

            _StatusBag.Set(EStationStatus.WaitDispatchDepartment, EStationStatus.Processing, true);
            _StatusBag.Set(EStationStatus.WaitDispatchDepartment, EStationStatus.StationCanceled, true);

            _StatusBag.Set(EStationStatus.Processing, EStationStatus.Processing, true);
            _StatusBag.Set(EStationStatus.Processing, EStationStatus.CheckDepartmentsFinish, true);
            _StatusBag.Set(EStationStatus.Processing, EStationStatus.WaitDispatchDepartment, true);

            _StatusBag.Set(EStationStatus.CheckDepartmentsFinish, EStationStatus.StationCanceled, true);
            _StatusBag.Set(EStationStatus.CheckDepartmentsFinish, EStationStatus.StationFinished, true);
            _StatusBag.Set(EStationStatus.CheckDepartmentsFinish, EStationStatus.CheckDepartmentsFinish, true);
            _StatusBag.Set(EStationStatus.CheckDepartmentsFinish, EStationStatus.Processing, true);
            _StatusBag.Set(EStationStatus.CheckDepartmentsFinish, EStationStatus.StationAbnormal, true);

            _StatusBag.Set(EStationStatus.StationAbnormal, EStationStatus.StationFinished, true);
            _StatusBag.Set(EStationStatus.StationAbnormal, EStationStatus.StationCanceled, true);
            _StatusBag.Set(EStationStatus.StationAbnormal, EStationStatus.StationAbnormal, true);
            _StatusBag.Set(EStationStatus.StationAbnormal, EStationStatus.CheckDepartmentsFinish, true);
        }

        /// <summary>
        /// Returns the display label for a status. Any value outside the six members gives an empty
        /// string.
        /// </summary>
        public static string EStationStatusKey(EStationStatus Status)
        {
            string s = "";
            switch (Status)
            {
                case EStationStatus.Processing: s = "作業中心作業"; break;
                case EStationStatus.WaitDispatchDepartment: s = "待分派部門"; break;
                case EStationStatus.StationAbnormal: s = "作業中心異常"; break;
                case EStationStatus.StationCanceled: s = "作業中心消單"; break;
                case EStationStatus.CheckDepartmentsFinish: s = "確認部門完工"; break;
                case EStationStatus.StationFinished: s = "作業中心完工"; break;
                default: s = ""; break;
            }
            return s;
        }

        /// <summary>
        /// True when at least one dispatch row exists for the request and station. It runs the same
        /// query as Load, so true means the two-argument constructor will load instead of throwing.
        /// </summary>
        public static bool IsUnderDispatch(string ReqNo, string StationID)
        {
            BLL.CS.csRequest request = new BLL.CS.csRequest();
            Websharp.Base.QueryParameterCollection paras = new Websharp.Base.QueryParameterCollection();
            paras.Add("@trantype", "ONE");
            paras.Add("@ReqNo", ReqNo);
            paras.Add("@StationID", StationID);
            DataSet ds = request.Save_DS("estationdispatchsel_sp", paras);
            if (ds.Tables[0].Rows.Count >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 主要用於流程控制的時候更改作業中心的Status,當前的Status => 即將更改的Status
        /// 也是主要的修改方法
        /// </summary>
        /// <param name="Status">新的狀態.一次只修改一次</param>

        public void SetStatus(EStationStatus Status, string OperatorID)
        {
            // Assigning through the property rather than the field runs the transition check, and
            // an invalid move throws before anything is written.
            this.Status = Status;
            UpdateStatus();
            switch (Status)
            {
                case EStationStatus.StationFinished:
                case EStationStatus.StationCanceled:
                    // Both finished and canceled stamp the local time as "yyyy-MM-dd HH:mm:ss";
                    // Update below writes it.
                    _FinishConfigDt = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    //除本作業中心外，還需要判斷該表單下所有作業中心是否均已完工.
                    EForm oEForm = new EForm(ReqNo);
                    // The request is advanced only when every station node is finished or
                    // canceled. A single station still in progress keeps bolall false.
                    StationNode[] arrStationNodes = oEForm.StationNodes;
                    bool bolall = true;
                    for (int i = 0; i < arrStationNodes.Length; i++)
                    {
                        if (arrStationNodes[i].Status != EStationStatus.StationFinished && arrStationNodes[i].Status != EStationStatus.StationCanceled)
                        {
                            bolall = false;
                            break;
                        }
                    }
                    if (bolall)
                    {
                        //通知EForm
                        oEForm.BasicInfo.SetStatus(BasicInfo.EStatus.CheckStationsFinish, OperatorID);
                    }
                    break;
                default: break;
            }
            // Update writes the whole row, including the finish date stamped above. Load then
            // rereads it so the fields match the database.
            Update();

            //從DB中獲取最新數據
            Load();
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Records only the station ID and builds a Station. ReqNo stays null and no dispatch row
        /// is loaded, so Status and DepartmentNodes stay unset.
        /// </summary>
        public StationNode(string StationID)
        {
            _StationID = StationID;
            Station s = new TalneDor.Station(StationID);
        }

        public StationNode(string ReqNo, string StationID)
        {
            _ReqNo = ReqNo;
            _StationID = StationID;
            Station s = new TalneDor.Station(StationID);
            // Throws when the request has no dispatch row for this station.
            Load();
        }

        #endregion

        #region DATABASE FUNCTION

        private void Load()
        {
            BLL.CS.csRequest request = new BLL.CS.csRequest();
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("@trantype", "ONE");
            paras.Add("@ReqNo", ReqNo);
            paras.Add("@StationID", StationID);
            DataSet ds = request.Save_DS("estationdispatchsel_sp", paras);
            if (ds.Tables[0].Rows.Count >= 1)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                // The stored number is parsed as Int16 and cast. For example, "17" becomes
                // Processing.
                _Status = (EStationStatus)System.Convert.ToInt16(dr["Status"].ToString().Trim());
                _Note = dr["Note"].ToString().Trim();
                _FinishConfigDt = Common.Translate.ToDateTimeString(dr["FinishConfigDt"]);
                _DispatchDt = Common.Translate.ToDateTimeString(dr["DispatchDt"]);
                _DispatchBy = dr["DispatchBy"].ToString().Trim();

                _TblDepartmentNodes = FillDepartmentNode(ReqNo, StationID);
                // Only the latest round is kept. Rows with Times 1, 1 and 2 give MaxTime 2, so
                // DepartmentNodes holds only the row with Times 2. MaxTime queries the database
                // again instead of reading the table loaded above.
                _DepartmentNodes = GetDepartmentNodes(MaxTime);
            }
            else
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
        }

        /// <summary>
        /// Reads one trimmed column from the same row without touching any field, and throws like
        /// Load when there is no row.
        /// </summary>
        private string Load(string DBfield)
        {
            BLL.CS.csRequest request = new BLL.CS.csRequest();
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("@trantype", "ONE");
            paras.Add("@ReqNo", ReqNo);
            paras.Add("@StationID", StationID);
            DataSet ds = request.Save_DS("estationdispatchsel_sp", paras);
            if (ds.Tables[0].Rows.Count >= 1)
            {
                return ds.Tables[0].Rows[0][DBfield].ToString().Trim();
            }
            else
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
        }

        /// <summary>
        /// Builds one node per row across all rounds, passing ReqNo, the trimmed DispatchDept and
        /// Times parsed as an int.
        /// </summary>
        private DepartmentNode[] FillDepartmentNode(DataTable TblDepartmentNode)
        {
            int tableLen = TblDepartmentNode.Rows.Count;
            DepartmentNode[] DepartmentNodes = new DepartmentNode[tableLen];
            for (int i = 0; i < tableLen; i++)
            {
                DataRow dr = TblDepartmentNode.Rows[i];
                DepartmentNodes[i] = new DepartmentNode(ReqNo, dr["DispatchDept"].ToString().Trim(), System.Convert.ToInt32(dr["Times"].ToString().Trim()));
            }
            return DepartmentNodes;
        }

        private DepartmentNode[] FillDepartmentNode(DataTable TblDepartmentNode, int Times)
        {
            // DataTable.Select keeps only rows whose times column equals Times. For example, Times
            // 2 keeps the second-round rows.
            DataRow[] drs = TblDepartmentNode.Select("times=" + Times);
            int tableLen = drs.Length;
            DepartmentNode[] DepartmentNodes = new DepartmentNode[tableLen];
            for (int i = 0; i < tableLen; i++)
            {
                DataRow dr = drs[i];
                DepartmentNodes[i] = new DepartmentNode(ReqNo, dr["DispatchDept"].ToString().Trim(), System.Convert.ToInt32(dr["Times"].ToString().Trim()));
            }
            return DepartmentNodes;
        }

        /// <summary>
        /// Returns the first table from the department dispatch query for this request and station,
        /// holding the rows of every round.
        /// </summary>
        private DataTable FillDepartmentNode(string ReqNo, string StationID)
        {
            BLL.CS.csRequest request = new BLL.CS.csRequest();
            Websharp.Base.QueryParameterCollection paras = new Websharp.Base.QueryParameterCollection();
            paras.Add("@trantype", "ReqNo");
            paras.Add("@ReqNo", ReqNo);
            paras.Add("@StationID", StationID);
            DataSet ds = request.Save_DS("csreqdispatchsel_sp", paras);
            return ds.Tables[0];
        }

        /// <summary>
        /// Writes the full row: status, dispatcher, finish date and note. DispatchDt is not sent.
        /// </summary>
        private void Update()
        {
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("@trantype", "UpDate");
            paras.Add("@reqno", this._ReqNo);
            paras.Add("@stationid", this._StationID);
            paras.Add("@Status", this._Status);
            paras.Add("@DispatchBy", this._DispatchBy);
            paras.Add("@FinishConfigDt", this._FinishConfigDt);
            paras.Add("@note", this._Note);
            new BLL.CS.csRequest().Save("estationdispatchSave_sp", paras);
        }

        /// <summary>
        /// Writes the status alone, so SetStatus can persist it before the sibling-station check.
        /// </summary>
        private void UpdateStatus()
        {
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("@trantype", "updatestatus");
            paras.Add("@status", _Status);
            paras.Add("@ReqNo", _ReqNo);
            paras.Add("@StationID", _StationID);
            new BLL.CS.csRequest().Save("estationdispatchSave_sp", paras);
        }

        #endregion

        #region PROPERTY

        public string ReqNo
        {
            get
            {
                return _ReqNo;
            }
        }

        public string StationID
        {
            get
            {
                return _StationID;
            }
        }

        public EStationStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                // For example, Processing to CheckDepartmentsFinish is set in the table and
                // passes. WaitDispatchDepartment to StationFinished is not set, so the setter
                // throws with both status names.
                if (_StatusBag.Get(_Status, value))
                {
                    _Status = value;
                }
                else
                {
                    throw new Exception("[ReqNo:" + ReqNo + "]Status " + this.Status.ToString() + " cann't convert to status " + value.ToString() + ".");
                }
            }
        }

        /// <summary>
        ///作業中心備註 
        /// </summary>
        public string Note
        {
            get
            {
                return _Note;
            }
            set
            {
                _Note = value;
            }
        }

        /// <summary>
        /// 作業中心完成日期
        /// </summary>
        public string FinishConfigDate
        {
            get
            {
                return _FinishConfigDt;
            }
            set
            {
                _FinishConfigDt = value;
            }
        }

        /// <summary>
        /// 作業中心工程分派日期
        /// </summary>
        public string DispatchDate
        {
            get
            {
                return _DispatchDt;
            }
            set
            {
                _DispatchDt = value;
            }
        }

        /// <summary>
        /// 作業中心工程分派人名
        /// </summary>
        public string DispatchedBy
        {
            get
            {
                return _DispatchBy;
            }
            set
            {
                _DispatchBy = value;
            }
        }

        /// <summary>
        /// 該作業中心中所有對當前表單存在影響的工程部門
        /// </summary>
        public DepartmentNode[] DepartmentNodes
        {
            get
            {
                return _DepartmentNodes;
            }
        }

        /// <summary>
        /// Queries the database on every read and spans all rounds; the result is 0 when there are
        /// no rows. DispatchDepartment inserts at MaxSeqNo + 1, so existing seqnos 1 and 3 give 4.
        /// </summary>
        public int MaxSeqNo
        {
            get
            {
                int tmpmaxseqno = 0;
                DepartmentNode[] dn = FillDepartmentNode(FillDepartmentNode(ReqNo, StationID));
                for (int i = 0; i < dn.Length; i++)
                {
                    if (dn[i].SeqNo > tmpmaxseqno)
                    {
                        tmpmaxseqno = dn[i].SeqNo;
                    }
                }
                return tmpmaxseqno;
            }
        }

        /// <summary>
        /// Queries the database on every read and returns the largest Times of any row, or 0 when
        /// there are none.
        /// </summary>
        public int MaxTime
        {
            get
            {
                int tmpmaxtime = 0;
                DepartmentNode[] dn = FillDepartmentNode(FillDepartmentNode(ReqNo, StationID));
                for (int i = 0; i < dn.Length; i++)
                {
                    if (dn[i].Times > tmpmaxtime)
                    {
                        tmpmaxtime = dn[i].Times;
                    }
                }
                return tmpmaxtime;
            }
        }

        #endregion

        #region VERIFY

        /// <summary>
        /// True only when every department is finished; false when there are none.
        /// </summary>
        public bool IsDepartmentsNormalFinish
        {
            get
            {
                // Reads the latest-round nodes cached by the last Load.
                DepartmentNode[] DNs = this.DepartmentNodes;
                for (int i = 0; i < DNs.Length; i++)
                {
                    if (DNs[i].Status != DepartmentNode.EDepartmentStatus.DepartmentFinished)
                    {
                        return false;
                    }
                }
                return DNs.Length > 0;
            }
        }



        #endregion

        #region METHODS

        /// <summary>
        /// -1 returns nodes of all rounds, and any other value filters to that round. Both read the
        /// table cached by the last Load, not a fresh query.
        /// </summary>
        public DepartmentNode[] GetDepartmentNodes(int Times)
        {
            if (Times == -1)
            {
                return FillDepartmentNode(_TblDepartmentNodes);
            }
            else
            {
                return FillDepartmentNode(_TblDepartmentNodes, Times);
            }
        }

        /// <summary>
        /// Adds the department of DN to this station in round Times. DN must carry this station's
        /// ID or the method throws.
        /// </summary>
        public void DispatchDepartment(DepartmentNode DN, int Times, string OperatorID, bool IsAutoDispatchEngineer)
        {
            if (this.StationID == DN.StationID)
            {
                //檢查重複分派：重複則拋出異常
                bool IsDispatched = false;
                // The duplicate check only sees DepartmentNodes, which is the latest round as of
                // the last Load.
                for (int i = 0; i < DepartmentNodes.Length; i++)
                {
                    // A department already present in the same round counts as a duplicate.
                    if (DepartmentNodes[i].DepartmentID == DN.DepartmentID && DepartmentNodes[i].Times == Times)
                    {
                        IsDispatched = true;
                    }
                }

                if (!IsDispatched)
                {
                    BasicInfo.InsertReqLog(ReqNo, "Dispatch Deparment " + DN.DepartmentID, "添加作業部門", OperatorID);
                    #region Insert 數據
                    //將部門正式納入工程分派
                    BLL.CS.csRequest request = new BLL.CS.csRequest();
                    QueryParameterCollection paras = new QueryParameterCollection();
                    paras.Add("@trantype", "NEW");
                    paras.Add("@reqno", ReqNo);
                    paras.Add("@seqno", MaxSeqNo + 1);
                    paras.Add("@times", Times);
                    // A new row always starts waiting for an engineer.
                    paras.Add("@status", DepartmentNode.EDepartmentStatus.WaitDispatchEngineer);
                    paras.Add("@dispatchdept", DN.DepartmentID);
                    paras.Add("@dispatchby", OperatorID);
                    paras.Add("@stationid", StationID);
                    request.Save("csreqdispatchsave_sp", paras);
                    // Moving to Processing is allowed from WaitDispatchDepartment, Processing and
                    // CheckDepartmentsFinish; from any other status the setter throws.
                    SetStatus(StationNode.EStationStatus.Processing, OperatorID);
                    #endregion
                    #region Divid or Together
                    Load();
                    // DN is rebuilt from the request and department, so auto-dispatch works on the
                    // node just stored rather than the caller's object.
                    DN = new DepartmentNode(ReqNo, DN.DepartmentID);
                    //執行自動分派
                    if (IsAutoDispatchEngineer)//若DN本次分派的通知訊息是需要ES的分派工程師，則執行自動分派
                    {
                        DN.AutoDispatchEngineer(OperatorID);
                    }
                    #endregion
                }
                else
                {
                    throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ": " + DN.StationID + " has been dispatched already,cann't be dispatched again.");
                }
            }
            else
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ": " + DN.DepartmentID + " is not belong to " + this.StationID + ",cann't be dispatched to.");
            }

        }

        public void UnDispatchDepartment(DepartmentNode DN, string OperatorID)
        {
            // Only a node of this request and station in the latest round can be removed; nodes of
            // earlier rounds are refused.
            if (StationID == DN.StationID && ReqNo == DN.ReqNo && MaxTime == DN.Times)
            {
                BasicInfo.InsertReqLog(ReqNo, "UnDispatch Deparment " + DN.DepartmentID, "移除作業部門", OperatorID);
                #region 數據庫修改
                BLL.CS.csRequest request = new BLL.CS.csRequest();
                QueryParameterCollection paras = new QueryParameterCollection();
                paras.Add("@trantype", "DELETE");
                paras.Add("@reqno", DN.ReqNo);
                paras.Add("@seqno", DN.SeqNo);
                paras.Add("@stationid", DN.StationID);
                // The delete is keyed by request, sequence number and station.
                request.Save("csreqdispatchsave_sp", paras);
                #endregion
                #region 檢查剩餘的DepartmentNodes
                Load();
                // After the reload, the station moves to CheckDepartmentsFinish when every
                // remaining latest-round node is finished, rejected or returned. An empty list
                // also passes, because bol starts true.
                DepartmentNode[] arrDN = GetDepartmentNodes(MaxTime);
                bool bol = true;
                for (int i = 0; i < arrDN.Length; i++)
                {
                    if (arrDN[i].Status != DepartmentNode.EDepartmentStatus.DepartmentFinished
                        && arrDN[i].Status != DepartmentNode.EDepartmentStatus.DepartmentRejected
                        && arrDN[i].Status != DepartmentNode.EDepartmentStatus.DepartmentReturned)
                    {
                        bol = false;
                        break;
                    }
                }
                if (bol)
                {
                    SetStatus(EStationStatus.CheckDepartmentsFinish, OperatorID);
                }
                #endregion
            }
            else
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ": " + DN.DepartmentID + " is a history record or not belong to " + this.StationID + "or EForm " + ReqNo + " ,cann't be undispatched.");
            }
        }

        public void CompleteDispatch(string OperatorID)
        {
            //修改作業中心狀態
            SetStatus(EStationStatus.Processing, OperatorID);
        }

        /// <summary>
        /// Dispatches every department the station configures for the request's type and returns
        /// true when that list is non-empty. An exception from DispatchDepartment, such as a
        /// duplicate, stops the loop and propagates.
        /// </summary>
        public bool AutoDispatch(string OperatorID, bool IsAutoDispatchEngineer)
        {
            //取得對應業務類型可以工程自動派單的部門
            Station station = new TalneDor.Station(StationID);
            BasicInfo basic = new TalneDor.BasicInfo(ReqNo);
            Department[] autoDept = station.GetAutoDispatchDepartment(basic.ReqType);
            foreach (Department dept in autoDept)
            {
                //分派操作
                this.DispatchDepartment(new DepartmentNode(dept.DepartmentID), this.MaxTime, OperatorID, IsAutoDispatchEngineer);
                BasicInfo.InsertReqLog(basic.ReqNo, "DepartmentDispatch", "分派部門:" + dept.DepartmentName, "SYSTEM");
            }
            if (autoDept.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
