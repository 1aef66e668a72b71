/*
 * Represents one department's dispatch record for a request in a given round (times). It loads the
 * record through stored procedure csreqdispatchsel_sp and writes it back through
 * csreqdispatchsave_sp, both via csRequest. A static table of allowed status pairs guards the
 * Status setter, so every status change passes through it. SetStatus writes the new status at once
 * and stamps a timestamp. It may also advance the parent StationNode when every department of the
 * latest round is closed, and then it saves and reloads the whole record. DispatchEngineer and
 * AutoDispatchEngineer move a waiting record into engineer processing.
 */
using System;
using System.Data;
using Websharp.Base;
using BLL.TalneDor.Common;
using BLL.CS;
using BLL.AD;

namespace BLL.TalneDor
{
    /// <summary>
    /// 部門派工節點
    /// </summary>
    public class DepartmentNode
    {
        /// <summary>
        /// Cached result of manHour, refreshed on each Load; it is -1 when the man-hour query
        /// fails.
        /// </summary>
        private int _ManHour;
        /// <summary>
        /// Shared by all instances. It holds the allowed from/to status pairs, filled once by the
        /// static constructor and read by the Status setter.
        /// </summary>
        static StatusBag<EDepartmentStatus> _StatusBag;

        /// <summary>
        /// 部門狀態名稱
        /// </summary>
        /// <param name="Status"></param>
        /// <returns></returns>
        public static string EDepartmentStatusKey(EDepartmentStatus Status)
        {
            string Status_Name = "";
            switch (Status)
            {
                case EDepartmentStatus.WaitDispatchEngineer:
                    Status_Name = "待分派工程師";
                    break;
                case EDepartmentStatus.EngineerProcessing:
                    Status_Name = "工程師作業";
                    break;
                case EDepartmentStatus.EngineerFinished:
                    Status_Name = "工程師完工";
                    break;
                case EDepartmentStatus.EngineerRejected:
                    Status_Name = "工程師拒收";
                    break;
                case EDepartmentStatus.DepartmentFinished:
                    Status_Name = "部門完工";
                    break;
                case EDepartmentStatus.DepartmentPaused:
                    Status_Name = "部門暫停";
                    break;
                case EDepartmentStatus.DepartmentReturned:
                    Status_Name = "部門退單";
                    break;
                case EDepartmentStatus.DepartmentRejected:
                    Status_Name = "部門拒收";
                    break;
                case EDepartmentStatus.DepartmentOverDue:
                    Status_Name = "部門超時";
                    break;
                case EDepartmentStatus.DepartmentAbnormal:
                    Status_Name = "部門異常";
                    break;
                default:
                    Status_Name = "";
                    break;
            }
            return Status_Name;
        }

        /// <summary>
        /// These fields mirror the dispatch row's columns: Load overwrites them and Update sends
        /// them back. Dates are kept as strings, produced by Translate or formatted as yyyy-MM-dd
        /// HH:mm:ss.
        /// </summary>
        private string _ReqNo = null;
        private int _SeqNo = 0;
        private int _Times = 0;
        private string _DispatchDept = null;
        private string _DispatchBy = null;
        private string _DispatchDt = null;
        private string _ReceiveBy = null;
        private string _ReceiveDt = null;
        /// <summary>
        /// This initial value survives only with the DepartmentID-only constructor, because the
        /// other constructors call Load.
        /// </summary>
        private EDepartmentStatus _Status = EDepartmentStatus.WaitDispatchEngineer;
        private string _DueDate = null;
        private string _PrefinishDt = null;
        private string _InCharge = null;
        private string _Note = null;
        private string _Refno1 = null;
        private string _Lasteditby = null;
        private string _Lasteditdt = null;
        private bool _IsDisposed = false;
        private string _ProfinishDt = null;
        /// <summary>
        /// IsNeedTransfer is neither loaded nor saved by this class; it only holds what a caller
        /// sets.
        /// </summary>
        private bool _IsNeedTransfer = false;
        private string _StationID = null;

        /// <summary>
        /// Loads the record for an explicit round. Load throws if no row exists for this request,
        /// department and round.
        /// </summary>
        public DepartmentNode(string ReqNo, string DepartmentID, int Times)
        {
            _ReqNo = ReqNo;
            _DispatchDept = DepartmentID;
            _Times = Times;
            Load();
        }

        /// <summary>
        /// Finds the latest round by resolving the department's station and taking that station's
        /// MaxTime for this request, then loads that round's record.
        /// </summary>
        public DepartmentNode(string ReqNo, string DepartmentID)
        {
            _ReqNo = ReqNo;
            _DispatchDept = DepartmentID;
            Department department = new Department(DepartmentID);
            // ReqNo is assigned above, so this.ReqNo already holds the request number for the
            // StationNode lookup.
            StationNode station = new StationNode(this.ReqNo, department.StationID);
            _Times = station.MaxTime;
            Load();
        }

        /// <summary>
        /// Builds an unloaded node. ReqNo stays null, so StationID falls back to the department's
        /// own station, and no record fields are filled.
        /// </summary>
        public DepartmentNode(string DepartmentID)
        {
            _DispatchDept = DepartmentID;
        }

        /// <summary>
        /// Registers each allowed transition as a from/to pair. Self-pairs such as
        /// EngineerProcessing to EngineerProcessing let the same status be set again. No pair here
        /// starts at DepartmentFinished, DepartmentRejected or DepartmentReturned, and
        /// DepartmentOverDue appears in none.
        /// </summary>
        static DepartmentNode()
        {
            _StatusBag = new StatusBag<EDepartmentStatus>();
            _StatusBag.Set(EDepartmentStatus.WaitDispatchEngineer, EDepartmentStatus.EngineerProcessing, true);
            _StatusBag.Set(EDepartmentStatus.EngineerProcessing, EDepartmentStatus.EngineerRejected, true);
            _StatusBag.Set(EDepartmentStatus.EngineerRejected, EDepartmentStatus.EngineerProcessing, true);
            _StatusBag.Set(EDepartmentStatus.EngineerRejected, EDepartmentStatus.DepartmentRejected, true);
            _StatusBag.Set(EDepartmentStatus.EngineerRejected, EDepartmentStatus.DepartmentPaused, true);
            _StatusBag.Set(EDepartmentStatus.EngineerRejected, EDepartmentStatus.DepartmentAbnormal, true);
            _StatusBag.Set(EDepartmentStatus.EngineerRejected, EDepartmentStatus.DepartmentReturned, true);
            _StatusBag.Set(EDepartmentStatus.WaitDispatchEngineer, EDepartmentStatus.DepartmentRejected, true);
            _StatusBag.Set(EDepartmentStatus.EngineerProcessing, EDepartmentStatus.EngineerFinished, true);
            _StatusBag.Set(EDepartmentStatus.EngineerFinished, EDepartmentStatus.DepartmentFinished, true);
            _StatusBag.Set(EDepartmentStatus.EngineerFinished, EDepartmentStatus.DepartmentReturned, true);
            _StatusBag.Set(EDepartmentStatus.EngineerFinished, EDepartmentStatus.DepartmentPaused, true);
            _StatusBag.Set(EDepartmentStatus.EngineerFinished, EDepartmentStatus.DepartmentAbnormal, true);
            _StatusBag.Set(EDepartmentStatus.EngineerFinished, EDepartmentStatus.EngineerProcessing, true);
            _StatusBag.Set(EDepartmentStatus.EngineerProcessing, EDepartmentStatus.EngineerProcessing, true);
            _StatusBag.Set(EDepartmentStatus.DepartmentPaused, EDepartmentStatus.DepartmentFinished, true);
            _StatusBag.Set(EDepartmentStatus.DepartmentPaused, EDepartmentStatus.DepartmentReturned, true);
            _StatusBag.Set(EDepartmentStatus.DepartmentPaused, EDepartmentStatus.DepartmentPaused, true);
            _StatusBag.Set(EDepartmentStatus.DepartmentPaused, EDepartmentStatus.DepartmentAbnormal, true);
            _StatusBag.Set(EDepartmentStatus.DepartmentAbnormal, EDepartmentStatus.DepartmentFinished, true);
            _StatusBag.Set(EDepartmentStatus.DepartmentAbnormal, EDepartmentStatus.DepartmentReturned, true);
            _StatusBag.Set(EDepartmentStatus.DepartmentAbnormal, EDepartmentStatus.DepartmentPaused, true);
            _StatusBag.Set(EDepartmentStatus.DepartmentAbnormal, EDepartmentStatus.DepartmentAbnormal, true);
        }

        /// <summary>
        /// Queries the dispatch row for this request, department and round with trantype Bytimes.
        /// IsUnderDispatch builds the same query using the latest round.
        /// </summary>
        private DataSet LoadDispatch()
        {
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("@trantype", "Bytimes");
            param.Add("@ReqNo", ReqNo);
            param.Add("@Times", _Times);
            param.Add("@dispatchdept", _DispatchDept);
            return new csRequest().Save_DS("csreqdispatchsel_sp", param);
        }

        /// <summary>
        /// Fills every record field from the first returned row and throws when no row is found.
        /// Integer and boolean columns are parsed from trimmed text, so those columns must hold
        /// values Convert can parse.
        /// </summary>
        private void Load()
        {
            DataSet ds = LoadDispatch();
            if (ds.Tables[0].Rows.Count < 1)
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann't be loaded.");
            }

            DataRow row = ds.Tables[0].Rows[0];
            _Times = Convert.ToInt16(row["times"].ToString().Trim());
            _SeqNo = Convert.ToInt16(row["SeqNo"].ToString().Trim());
            _DispatchDept = row["dispatchdept"].ToString().Trim();
            _ProfinishDt = Translate.ToDateTimeString(row["profinishDt"]);
            _PrefinishDt = Translate.ToDateTimeString(row["prefinishDt"]);
            _DispatchBy = row["dispatchby"].ToString().Trim();
            _DispatchDt = Translate.ToDateTimeString(row["dispatchdt"]);
            _ReceiveBy = row["receiveby"].ToString().Trim();
            _ReceiveDt = Translate.ToDateTimeString(row["receivedt"]);
            // The stored integer is cast directly, so the enum's numbers must match the table's
            // codes. An unknown code becomes an unnamed enum value rather than failing here.
            _Status = (EDepartmentStatus)Convert.ToInt32(row["Status"].ToString().Trim());
            _DueDate = Translate.ToDateTimeString(row["duedate"]);
            _InCharge = row["incharge"].ToString().Trim();
            _Note = row["note"].ToString().Trim();
            _Refno1 = row["refno1"].ToString().Trim();
            _Lasteditby = row["LastEditBy"].ToString().Trim();
            _Lasteditdt = Translate.ToDateTimeString(row["LastEditDt"]);
            _IsDisposed = Convert.ToBoolean(row["isdisposed"].ToString().Trim());
            _StationID = row["StationID"].ToString().Trim();
            // This must stay last, because manHour queries by InCharge, which is assigned a few
            // lines above.
            _ManHour = manHour();
        }

        /// <summary>
        /// Returns one column of the same dispatch row as trimmed text. It rereads the database
        /// instead of using the loaded fields, and it throws the same way when no row exists.
        /// </summary>
        private string Load(string DBfield)
        {
            DataSet ds = LoadDispatch();
            if (ds.Tables[0].Rows.Count < 1)
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann't be loaded.");
            }
            return ds.Tables[0].Rows[0][DBfield].ToString().Trim();
        }

        /// <summary>
        /// Writes only the status, keyed by request, sequence number and station. SetStatus calls
        /// it before the other fields are saved.
        /// </summary>
        private void UpdateStatus()
        {
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("@trantype", "updatestatus");
            param.Add("@status", _Status);
            param.Add("@reqno", ReqNo);
            param.Add("@seqno", SeqNo);
            param.Add("@stationid", StationID);
            new csRequest().Save("csreqdispatchsave_sp", param);
        }

        public string ReqNo
        {
            get { return _ReqNo; }
        }

        public int SeqNo
        {
            get { return _SeqNo; }
        }

        public int Times
        {
            get { return _Times; }
            set { _Times = value; }
        }

        public string DepartmentID
        {
            get { return _DispatchDept; }
        }

        public string DispatchedBy
        {
            get { return _DispatchBy; }
            set { _DispatchBy = value; }
        }

        public string DispatchedDate
        {
            get { return _DispatchDt; }
            set { _DispatchDt = value; }
        }

        public string ReceivedBy
        {
            get { return _ReceiveBy; }
            set { _ReceiveBy = value; }
        }

        public string ReceiveDate
        {
            get { return _ReceiveDt; }
            set { _ReceiveDt = value; }
        }

        /// <summary>
        /// The setter checks the current and requested status against the shared pair table. When
        /// the pair is not allowed it throws and leaves _Status unchanged. For example,
        /// EngineerFinished to DepartmentFinished is registered, while WaitDispatchEngineer to
        /// EngineerFinished is not.
        /// </summary>
        public EDepartmentStatus Status
        {
            get { return _Status; }
            set
            {
                if (!_StatusBag.Get(_Status, value))
                {
                    throw new Exception("[ReqNo:" + ReqNo + "]Status " + Status.ToString() + " cann't convert to status " + value.ToString() + ".");
                }
                _Status = value;
            }
        }

        public string DueDate
        {
            get { return _DueDate; }
            set { _DueDate = value; }
        }

        public string PrefinishDate
        {
            get { return _PrefinishDt; }
            set { _PrefinishDt = value; }
        }

        public string InCharge
        {
            get { return _InCharge; }
            set { _InCharge = value; }
        }

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }

        public string Refno1
        {
            get { return _Refno1; }
            set { _Refno1 = value; }
        }

        public string LastEditBy
        {
            get { return _Lasteditby; }
            set { _Lasteditby = value; }
        }

        public string LastEditDate
        {
            get { return _Lasteditdt; }
            set { _Lasteditdt = value; }
        }

        public bool IsDisposed
        {
            get { return _IsDisposed; }
            set { _IsDisposed = value; }
        }

        public string ProfinishDate
        {
            get { return _ProfinishDt; }
            set { _ProfinishDt = value; }
        }

        public bool IsNeedTransfer
        {
            get { return _IsNeedTransfer; }
            set { _IsNeedTransfer = value; }
        }

        /// <summary>
        /// When a request number is set, the station loaded from the row is returned. Without one,
        /// the station comes from a fresh Department lookup on every read.
        /// </summary>
        public string StationID
        {
            get
            {
                if (_ReqNo != null)
                {
                    return _StationID;
                }
                return new Department(DepartmentID).StationID;
            }
        }

        public int ManHour
        {
            get { return _ManHour; }
        }

        /// <summary>
        /// 部門是否已被派工
        /// </summary>
        public static bool IsUnderDispatch(string ReqNo, string DepartmentID)
        {
            Department department = new Department(DepartmentID);
            StationNode station = new StationNode(ReqNo, department.StationID);
            int times = station.MaxTime;

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("@trantype", "Bytimes");
            param.Add("@ReqNo", ReqNo);
            param.Add("@Times", times);
            param.Add("@dispatchdept", DepartmentID);
            DataSet ds = new csRequest().Save_DS("csreqdispatchsel_sp", param);
            return ds.Tables[0].Rows.Count >= 1;
        }

        /// <summary>
        /// Sends every field with trantype UpdateAll, then reloads so the object reflects what the
        /// procedure stored and ManHour is recomputed. Load throws if the row can no longer be
        /// found.
        /// </summary>
        public void Update()
        {
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("@trantype", "UpdateAll");
            param.Add("@times", _Times);
            param.Add("@dispatchdept", _DispatchDept);
            param.Add("@dispatchby", _DispatchBy);
            param.Add("@dispatchdt", _DispatchDt);
            param.Add("@receiveby", _ReceiveBy);
            param.Add("@receivedt", _ReceiveDt);
            param.Add("@status", _Status);
            param.Add("@duedate", _DueDate);
            param.Add("@incharge", _InCharge);
            param.Add("@note", _Note);
            param.Add("@refno1", _Refno1);
            param.Add("@lasteditby", _Lasteditby);
            param.Add("@lasteditdt", _Lasteditdt);
            param.Add("@isdisposed", _IsDisposed);
            param.Add("@profinishdt", _ProfinishDt);
            param.Add("@prefinishdt", _PrefinishDt);
            param.Add("@reqno", _ReqNo);
            param.Add("@seqno", _SeqNo);
            param.Add("@stationid", _StationID);
            new csRequest().Save("csreqdispatchsave_sp", param);
            Load();
        }

        /// <summary>
        /// Returns the history man-hour total for this request and the engineer in charge. Any
        /// exception, including an empty result or a null manhour column, yields -1.
        /// </summary>
        private int manHour()
        {
            try
            {
                QueryParameterCollection param = new QueryParameterCollection();
                param.Add("@trantype", "HISTORY");
                param.Add("@reqno", ReqNo);
                param.Add("@logonname", InCharge);
                DataSet ds = new csRequest().Save_DS("csreqmanhoursel_sp", param);
                return Convert.ToInt32(ds.Tables[0].Rows[0]["manhour"]);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Validates and writes the new status first, so when the station's department nodes are
        /// reloaded below, this node already shows its new status. Timestamps set in the switch are
        /// stored only by the final Update.
        /// </summary>
        public void SetStatus(EDepartmentStatus Status, string OperatorID)
        {
            this.Status = Status;
            UpdateStatus();

            switch (Status)
            {
                case EDepartmentStatus.EngineerFinished:
                    _ProfinishDt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case EDepartmentStatus.EngineerProcessing:
                    _ReceiveDt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                // Each of these three statuses closes the department. Once every department in the
                // station's latest round is closed, the station moves to CheckDepartmentsFinish.
                // For example, with three departments finished, returned and paused, the loop
                // stops at the paused one and the station stays as it is.
                case EDepartmentStatus.DepartmentFinished:
                case EDepartmentStatus.DepartmentRejected:
                case EDepartmentStatus.DepartmentReturned:
                    _PrefinishDt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    StationNode station = new StationNode(ReqNo, StationID);
                    DepartmentNode[] nodes = station.GetDepartmentNodes(station.MaxTime);
                    bool allFinished = true;
                    for (int i = 0; i < nodes.Length; i++)
                    {
                        if (nodes[i].Status != EDepartmentStatus.DepartmentFinished
                            && nodes[i].Status != EDepartmentStatus.DepartmentRejected
                            && nodes[i].Status != EDepartmentStatus.DepartmentReturned)
                        {
                            allFinished = false;
                            break;
                        }
                    }
                    if (allFinished)
                    {
                        station.SetStatus(StationNode.EStationStatus.CheckDepartmentsFinish, OperatorID);
                    }
                    break;
            }
            // Persists the timestamp and reloads; Status was already stored by UpdateStatus.
            Update();
        }

        /// <summary>
        /// Dispatches with the operator as engineer in charge and a due date chosen by request
        /// type. Request types other than ShortNo and Trans leave the record untouched.
        /// </summary>
        public void AutoDispatchEngineer(string OperatorID)
        {
            BasicInfo info = new BasicInfo(ReqNo);
            string inCharge = OperatorID;
            string note = "自動分派";
            DateTime dueDate = DateTime.Now;
            switch (info.ReqType)
            {
                case BasicInfo.EReqType.ShortNo:
                    dueDate = LodadShortNoDueDate();
                    DispatchEngineer(dueDate, inCharge, note, OperatorID);
                    break;
                case BasicInfo.EReqType.Trans:
                    dueDate = LoadTransDueDate();
                    DispatchEngineer(dueDate, inCharge, note, OperatorID);
                    break;
            }
        }

        /// <summary>
        /// Allowed only from WaitDispatchEngineer. The assignment is saved and reloaded first;
        /// SetStatus then moves the record to EngineerProcessing, stamps ReceiveDt and saves again.
        /// </summary>
        public void DispatchEngineer(DateTime dueDate, string inCharge, string note, string operatorID)
        {
            if (Status != EDepartmentStatus.WaitDispatchEngineer)
            {
                throw new Exception("[ReqNo:" + ReqNo + " ] Cannot dispatch engineer under " + Status.ToString() + " status.");
            }
            DueDate = dueDate.ToString("yyyy-MM-dd HH:mm:ss");
            InCharge = inCharge;
            Note = note;
            LastEditBy = operatorID;
            ReceivedBy = operatorID;
            Update();
            SetStatus(EDepartmentStatus.EngineerProcessing, operatorID);
        }

        /// <summary>
        /// The due date is day 1 of next month when today is on or before day 21, otherwise day 1
        /// of the month after next. For example, day 15 of month 3 gives month 4, and day 25 of
        /// month 3 gives month 5. Day 25 of month 11 gives month 1 of next year (11 % 10 = 1), and
        /// day 25 of month 12 gives month 2 (12 % 10 = 2).
        /// </summary>
        private DateTime LodadShortNoDueDate()
        {
            DateTime now = DateTime.Now;
            if (now.Day <= 21)
            {
                return new DateTime(now.Month == 12 ? now.Year + 1 : now.Year, now.Month == 12 ? 1 : now.Month + 1, 1);
            }
            return new DateTime(now.Month >= 11 ? now.Year + 1 : now.Year, now.Month >= 11 ? now.Month % 10 : now.Month + 2, 1);
        }

        /// <summary>
        /// Reads the TRANS_DUEDATE control values and picks the row whose description equals this
        /// department. It then adds controlvalue in the unit given by refno1: M months, D days, h
        /// hours, m minutes. Any other unit gives now plus 48 hours, and value 3 with unit D gives
        /// now plus three days.
        /// </summary>
        private DateTime LoadTransDueDate()
        {
            DataSet ds = new eControlValue().LoadMultipleValue("TRANS_DUEDATE");
            // Single quotes are doubled so the department ID can sit inside the quoted
            // DataTable.Select filter.
            string department = DepartmentID == null ? null : DepartmentID.Replace("'", "''");
            DataRow[] rows = ds.Tables[0].Select("description='" + department + "'");
            // A matching row must exist; rows[0] throws IndexOutOfRangeException when none does.
            int value = Convert.ToInt16(rows[0]["controlvalue"].ToString());
            string unit = rows[0]["refno1"].ToString();
            DateTime dueDate;
            switch (unit)
            {
                case "M":
                    dueDate = DateTime.Now.AddMonths(value);
                    break;
                case "D":
                    dueDate = DateTime.Now.AddDays(value);
                    break;
                case "h":
                    dueDate = DateTime.Now.AddHours(value);
                    break;
                case "m":
                    dueDate = DateTime.Now.AddMinutes(value);
                    break;
                default:
                    dueDate = DateTime.Now.AddHours(48);
                    break;
            }
            return dueDate;
        }

        /// <summary>
        /// These numbers are the codes stored in the Status column and passed to the save
        /// procedures, so renumbering them would misread stored records.
        /// </summary>
        public enum EDepartmentStatus : int
        {
            WaitDispatchEngineer = 2,
            EngineerProcessing = 3,
            EngineerFinished = 4,
            EngineerRejected = 23,
            DepartmentFinished = 22,
            DepartmentPaused = 30,
            DepartmentRejected = 40,
            DepartmentReturned = 50,
            DepartmentAbnormal = 70,
            DepartmentOverDue = 60,
        }
    }
}
