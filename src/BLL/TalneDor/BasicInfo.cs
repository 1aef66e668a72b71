/*
 * Holds one request's header record and drives its status workflow. Constructing with a request
 * number loads the row from csrequestmainsel_sp into private fields. Creat inserts a new row and
 * Update writes all fields back, and both then reload so the object matches the database. Status
 * changes go through the Status setter, which checks each move against a shared transition table
 * filled by the static constructor. SetStatus saves each move and, depending on the target status,
 * chains onward through sign-off, station dispatch, completion notices and account creation.
 * Static helpers turn status values into display text and write request log entries.
 */
using System;
using Websharp.Base;
using System.Data;
using System.Data.SqlClient;
using BLL.CS;
using BLL.TalneDor.Common;
using CommonFuns;

namespace BLL.TalneDor
{
	/// <summary>
	/// 申请单基本信息
	/// </summary>
	public class BasicInfo
	{
		/// <summary>
		/// Loads the full stored row for ReqNo at once, so a number with no matching row makes
		/// construction throw from Load.
		/// </summary>
		public BasicInfo (string ReqNo)
		{
			_ReqNo = ReqNo;
			Load();
		}

		/// <summary>
		/// Leaves every field null and Status at Received. ReqType, FromStationID and the other
		/// inputs must be set before Creat, because reading ReqType while _ReqType is null makes
		/// Enum.Parse throw.
		/// </summary>
		public BasicInfo()
		{
		
		}

		/// <summary>
		/// Fills the shared transition table once, before the class is first used. Each Set call
		/// names a current status first and an allowed next status second, the same order the
		/// Status setter uses when it calls Get. For example, Received may move to
		/// WaitAssignSignFlow and WaitAssignSignFlow may move to itself, but no pair here leads
		/// from Received to Processing.
		/// </summary>
		static BasicInfo()
		{
			_StatusBag.Set(EStatus.Received, EStatus.WaitAssignSignFlow, true);
			_StatusBag.Set(EStatus.WaitAssignSignFlow, EStatus.WaitAssignSignFlow, true);
			_StatusBag.Set(EStatus.UnderSign, EStatus.WaitAssignSignFlow, true);

			_StatusBag.Set(EStatus.WaitAssignSignFlow, EStatus.UnderSign, true);
			_StatusBag.Set(EStatus.WaitAssignSignFlow, EStatus.AllFinished, true);
			_StatusBag.Set(EStatus.UnderSign, EStatus.WaitDispatchStation, true);
			_StatusBag.Set(EStatus.UnderSign, EStatus.AllFinished, true);
			// Processing to Processing is registered, so reassigning that status passes the check;
			// UnderSign and WaitDispatchStation have no self pair, and AllFinished starts no pair
			// at all.
			_StatusBag.Set(EStatus.Processing, EStatus.Processing, true);
			_StatusBag.Set(EStatus.WaitDispatchStation, EStatus.Processing, true);

			// Processing and CheckStationsFinish may move into each other in both directions, and
			// CheckStationsFinish is one of the three statuses registered to move to AllFinished.
			_StatusBag.Set(EStatus.Processing, EStatus.CheckStationsFinish, true);
			_StatusBag.Set(EStatus.CheckStationsFinish, EStatus.Processing, true);
			_StatusBag.Set(EStatus.CheckStationsFinish, EStatus.AllFinished, true);
		}

		#region Enum define
		/// <summary>
		/// 报修申请单流转状态
		/// </summary>
		public enum EStatus
		{
			/// <summary>
			/// 已经收单
			/// </summary>
			Received = 0,
			/// <summary>
			/// 待分派作业中心
			/// </summary>
			WaitDispatchStation = 1,
			/// <summary>
			/// 处理中
			/// </summary>
			Processing = 7,
			/// <summary>
			/// 协办单位完工
			/// </summary>
			CheckStationsFinish = 5,
			/// <summary>
			/// 全部完工
			/// </summary>
			AllFinished = 6,
			/// <summary>
			/// 待分派簽核
			/// </summary>
			WaitAssignSignFlow = 19,
			/// <summary>
			/// 簽核中
			/// </summary>
			UnderSign = 21
		}

        /// <summary>
        /// 临时单状态
        /// </summary>
        public enum ETmpStatus
        {
            /// <summary>
            /// 待服务网受理
            /// </summary>
            WaitVerify = 11,
            /// <summary>
            /// 服务网受理
            /// </summary>
            Verify = 12,
            /// <summary>
            /// 已拒收
            /// </summary>
            NotVerify = 13,
            /// <summary>
            /// 已删除
            /// </summary>
            Deleted = 14,
            /// <summary>
            /// 传真确认不合格
            /// </summary>
            FaxUnConfirm = 15,
            /// <summary>
            /// 传真确认合格
            /// </summary>
            FaxConfirm = 16,
            /// <summary>
            /// 主管拒簽
            /// </summary>
            RejectApprove = 27,
            /// <summary>
            /// 发送簽核要求失敗
            /// </summary>
            SendFail = 26,
            /// <summary>
            /// 已发送簽核要求
            /// </summary>
            AlreadySendMail = 25,
            /// <summary>
            /// 簽核要求发送中
            /// </summary>
            UnderSendMail = 24,
        }

		/// <summary>
		/// 报修类型
		/// </summary>
		public enum EReqType : uint
		{
			/// <summary>
			/// 代维
			/// </summary>
			PBX = 0,
			/// <summary>
			/// VOIP
			/// </summary>
			VOIP = 1,
			/// <summary>
			/// FTP
			/// </summary>
			FTP = 2,
			/// <summary>
			/// email
			/// </summary>
			Email = 3,
			/// <summary>
			/// 特殊线路
			/// </summary>
			Special = 4,
			/// <summary>
			/// 传输
			/// </summary>
			Trans = 5,
			/// <summary>
			/// 视频会议
			/// </summary>
			VConf = 6,
			/// <summary>
			/// 通讯网络
			/// </summary>
			CommNet = 7,
			/// <summary>
			/// 会议电话
			/// </summary>
			ConCall = 8,
			/// <summary>
			/// 虚拟拨号
			/// </summary>
			VPDN = 9,
			/// <summary>
			/// WWW
			/// </summary>
			WWW = 10,
			/// <summary>
			/// 无线网络
			/// </summary>
			WLAN = 11,
			/// <summary>	///email,www所有功能都能申请	/// </summary>
			EmailWWW = 12,
			/// <summary>	///受理单，只有此项才能在晚上自动生成单号	/// </summary>
			Receive = 13,
			/// <summary>	///工作任务单	/// </summary>
			Task = 14,
            /// <summary>	///短信申请	/// </summary>
            SMS = 15,
            /// <summary>	///短号开通	/// </summary>
            ShortNo = 16,
		}
		#endregion

		#region Static Function
		/// <summary>
		/// Static field initializers run before the static constructor body, so this instance
		/// exists when the constructor above fills it, even though it is declared later. Every
		/// instance shares it.
		/// </summary>
		static StatusBag<EStatus> _StatusBag = new StatusBag<EStatus>();
        /// <summary>
        /// 得到临时单状态对应的文字描述
        /// </summary>
        /// <param name="Status"></param>
        /// <returns></returns>
        public static string ETmpStatusKey(BasicInfo.ETmpStatus Status)
        {
            string s;
            // Maps each ETmpStatus member to its display text; a number outside the enum falls to
            // default and yields an empty string.
            switch (Status)
            {
                case BasicInfo.ETmpStatus.Deleted:
                    s = "已刪除";
                    break;
                case BasicInfo.ETmpStatus.FaxConfirm:
                    s = "傳真確認合格";
                    break;
                case BasicInfo.ETmpStatus.FaxUnConfirm:
                    s = "傳真確認不合格";
                    break;
                case BasicInfo.ETmpStatus.NotVerify:
                    s = "已拒收";
                    break;
                case BasicInfo.ETmpStatus.Verify:
                    s = "服務網受理";
                    break;
                case BasicInfo.ETmpStatus.WaitVerify:
                    s = "待服務網受理";
                    break;
                case BasicInfo.ETmpStatus.RejectApprove:
                    s = "主管拒簽";
                    break;
                case BasicInfo.ETmpStatus.SendFail:
                    s = "發送簽核要求失敗";
                    break;
                case BasicInfo.ETmpStatus.AlreadySendMail:
                    s = "已發送簽核要求";
                    break;
                case BasicInfo.ETmpStatus.UnderSendMail:
                    s = "簽核要求發送中";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;

        }
		/// <summary>
		/// 将报修状态转换成相应文字描述
		/// </summary>
		/// <param name="Status"></param>
		/// <returns></returns>
		public static string EStatusKey (EStatus Status)
		{
			string s;
			// Maps each EStatus member to its display text; any other number cast to EStatus, such
			// as one read from the database, yields an empty string.
			switch(Status)
			{
				case EStatus.AllFinished:
					s="中心完工";
					break;
				case EStatus.CheckStationsFinish:
					s="確認作業中心完工";
					break;
				case EStatus.Processing:
					s="中心作業";
					break;
				case EStatus.Received:
					s="中心受理";
					break;
				case EStatus.UnderSign:
					s="簽核中";
					break;
				case EStatus.WaitAssignSignFlow:
					s="待分派簽核";
					break;
				case EStatus.WaitDispatchStation:
					s="待分派作業中心";
					break;
				default:
					s="";
					break;
			}
			return s;
		}

		#endregion //Static Function
		
		#region Property
		private string _ReqNo = null;
		/// <summary>
		/// 申请单号码
		/// </summary>
		public string ReqNo
		{
			get{return _ReqNo;}
		}

		/// <summary>
		/// Holds the request type as text: either a member name written by the ReqType setter or
		/// the trimmed ReqType column read by Load.
		/// </summary>
		private string _ReqType = null;
		/// <summary>
		/// 申请单类型
		/// </summary>
		public BasicInfo.EReqType ReqType
		{
			get{return (EReqType) Enum.Parse(typeof(EReqType), _ReqType, true);}
			set{_ReqType = value. ToString ();}
		}

        /// <summary>
        /// True when the stored dreceive flag is false; only Load sets it, so it stays false on an
        /// object that has never loaded.
        /// </summary>
        private bool _needFaxComfirm = false;
        public bool NeedFaxComfirm
        {
            get { return _needFaxComfirm; }
        }

		private string _EmpNo = null;
		/// <summary>
		/// 申请员工工号
		/// </summary>
		public string EmpNo
		{
			get{return _EmpNo;}
			set{_EmpNo = value;}
		}

		private string _EmpName = null;
		/// <summary>
		/// 申请员工姓名
		/// </summary>
		public string EmpName
		{
			get{return _EmpName;}
			set{_EmpName = value;}
		}

		private string _jobgrade = null;
        public string JobGrade
        {
            get { return _jobgrade; }
            set { _jobgrade = value; }
        }
		private string _entitle = null;
        public string Entitle
        {
            get { return _entitle; }
            set { _entitle = value; }
        }
        

		private string _FeeCode = null;
		/// <summary>
		/// 公务号码
		/// </summary>
		public string FeeCode
		{
			get{return _FeeCode;}
			set{_FeeCode = value;}
		}

		private string _Area = null;
		/// <summary>
		/// 申请工厂区域
		/// </summary>
		public string Area
		{
			get{return _Area;}
			set{_Area = value;}
		}

		private string _Factory = null;
		/// <summary>
		/// 申请工厂
		/// </summary>
		public string Factory
		{
			get{return _Factory;}
			set{_Factory = value;}
		}

		private string _BU = null;
		/// <summary>
		/// 申请工厂BU
		/// </summary>
		public string BU
		{
			get{return _BU;}
			set{_BU = value;}
		}

		private string _ReqDept = null;
		/// <summary>
		/// 申请部门
		/// </summary>
		public string ReqDepartment
		{
			get{return _ReqDept;}
			set{_ReqDept = value;}
		}

		private string _Location = null;
		/// <summary>
		/// 申请员工具体位置
		/// </summary>
		public string Location
		{
			get{return _Location;}
			set{_Location = value;}
		}

		private string _Createby = null;
		/// <summary>
		/// 申请单接受人
		/// </summary>
		public string CreateBy
		{
			get{return _Createby;}
		}

		private string _CreateDt = null;
		/// <summary>
		/// 申请单接受时间
		/// </summary>
		public string CreateDate
		{
			get{return _CreateDt;}
		}

		/// <summary>
		/// Starts at Received; Load assigns this field directly from the stored number, bypassing
		/// the transition check in the setter.
		/// </summary>
		private EStatus _Status=EStatus.Received;
		/// <summary>
		/// 申请单状态，赋值时对状态进行检查
		/// </summary>
		public BasicInfo.EStatus Status
		{
			get{return _Status;}
			set
			{
				// Looks up the pair (current, requested) in the shared table. The status is
				// replaced only when the pair is allowed; otherwise nothing changes and the
				// exception below is thrown.
				if(_StatusBag.Get(_Status, value))
				{ 
					_Status = value;
				}
				else
				{
					// The message is built before any change, so it shows ReqNo and the status
					// that is still current.
					throw new Exception("[ReqNo:" + ReqNo + "]Status " + Status.ToString() + " cann't convert to status " + value.ToString() + ".");
				}
			}
		}

		private string _FinishconfigDt = null;
		/// <summary>
		/// 申请单结单时间
		/// </summary>
		public string FinishDate
		{
			get{return _FinishconfigDt;}
			set{_FinishconfigDt = value;}
		}

		private string _ArchiveNo = null;
		/// <summary>
		/// 归档号码
		/// </summary>
		public string ArchiveNo
		{
			get{return _ArchiveNo;}
			set{_ArchiveNo = value;}
		}

		private string _Note = null;
		/// <summary>
		/// 备忘录
		/// </summary>
		public string Note
		{
			get{return _Note;}
			set{_Note = value;}
		}

		private string _Remark = null;
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get{return _Remark;}
			set{_Remark = value;}
		}

		private string _Priority = null;
		/// <summary>
		/// 申请单优先级
		/// </summary>
		public string Priority
		{
			get{return _Priority;}
			set{_Priority = value;}
		}

		private string _Lasteditby = null;
		/// <summary>
		/// 最后修改人
		/// </summary>
		public string LastEditBy
		{
			get{return _Lasteditby;}
		}

		private string _Lasteditdt = null;
		/// <summary>
		/// 最后修改时间
		/// </summary>
		public string LastEditDate
		{
			get{return _Lasteditdt;}
		}

		private string _Phone = null;
		/// <summary>
		/// 电话
		/// </summary>
		public string Phone
		{
			get{return _Phone;}
			set{_Phone = value;}
		}

		private string _TotalFeecode = null;
		/// <summary>
		/// 总公务费代码
		/// </summary>
		public string TotalFeeCode
		{
			get{return _TotalFeecode;}
			set{_TotalFeecode = value;}
		}

		private string _email = null;
		/// <summary>
		/// E_mail地址
		/// </summary>
		public string Email
		{
			get{return _email;}
			set{_email = value;}
		}

        private string _mobilephone = null;
        /// <summary>
        /// 手机
        /// </summary>
        public string MobilePhone
        {
            get { return _mobilephone; }
            set { _mobilephone = value; }
        }

		private string _stationidFrom = null;
		/// <summary>
		/// 申请单来源工作单位id
		/// </summary>
		public string FromStationID
		{
			get{return _stationidFrom;}
			set{_stationidFrom = value;}
		}
		/// <summary>
		/// 申请单当前处理单位id数组(单数据建申请单)
		/// </summary>
		public string[] CurrentStationID
		{
			// Splits the comma-separated dispatch list and upper-cases each entry, so stored
			// 'st01,st02' reads back as ST01 and ST02. Entries are not trimmed, so a space after a
			// comma stays in the id.
			get{
				// Reading turns a null field into empty text as a side effect.
				if(_stationidDispatch == null) _stationidDispatch = "";
				if(_stationidDispatch!="")
				{
					string[] stations = _stationidDispatch.Split(',');
					for(int i=0;i<stations.Length;i++)
					{
						stations[i] = stations[i].ToUpper();
					}
					return stations;
				}
				else
				{
					// An empty or unset list gives a zero-length array, so callers that index
					// element 0 need at least one station.
					return new string[0];
				}
			}
			// Joins the array with commas without changing case, so upper-casing happens only on
			// read; an empty array stores empty text.
			set
			{
				_stationidDispatch = "";
				for (int i = 0; i < value.Length; i++)
				{
					_stationidDispatch += value[i];
					if (i < value.Length - 1)
					{
						_stationidDispatch += ",";
					}
				}
			}
		}

		/// <summary>
		/// Backing text for CurrentStationID, kept as one comma-separated string, the form Load
		/// reads and Update writes.
		/// </summary>
		private string _stationidDispatch = null;
		/// <summary>
		/// 申请单下一步工作单位
		/// </summary>
		public string NextStationID
		{
			//为了防止BasicInfo.ReqNo只有忘加载过滤数据，
			//没有从数据库中取数据，在此为NextStationID加载数据
			get
			{
				// Reads stationidTo from the database only while the field is still unset, so a value
				// loaded or assigned through the setter is kept.
				if (_ReqNo != null && _stationidTo == null)
				{
					_stationidTo = Load("stationidTo");
				}
				return  _stationidTo; 
			}
			set{_stationidTo = value;}
		}

		/// <summary>
		/// Null means not yet read. Load always sets it to text, because ToString of a DBNull value
		/// is empty text.
		/// </summary>
		private string _stationidTo = null;
		private string _Signer = null;
		/// <summary>
		/// 工作单位签核人员
		/// </summary>
		public string Signer
		{
			//为了防止BasicInfo.ReqNo只有忘加载过滤数据，
			//没有从数据库中取数据，在此为Signer加载数据
			get
			{
				// Same as NextStationID: the stored value is read only while _Signer is unset.
				if (null != _ReqNo && null == _Signer)
				{
					_Signer = Load("Signer");
				}
				return _Signer;
		    }
			set {_Signer = value;}
		}
        private string _AssignStationID = null;
        /// <summary>
        /// excel中B列
        /// </summary>
        public string AssignStationID
        {
            get { return _AssignStationID; }
            set { _AssignStationID = value; }
        }

        private string _Approveby = null;
        public string Approveby
        {
            get { return _Approveby; }
            set { _Approveby = value; }
        }

		#endregion //Property
		
		#region Private Function

		/// <summary>
		/// Reads the single header row for ReqNo through csRequest.Save_DS and copies each column
		/// into its field, replacing any values set in memory. Text columns are trimmed, and the
		/// three date columns go through Translate.ToDateTimeString.
		/// </summary>
		private void Load()
		{
			QueryParameterCollection sqlParams = new QueryParameterCollection();
			sqlParams.Add("@trantype","ONE");
			sqlParams.Add("@ReqNo",ReqNo);
			DataSet ds = new csRequest().Save_DS("csrequestmainsel_sp",sqlParams);
			// No row means the request number is unknown, so loading throws rather than leaving
			// the fields null.
			if(ds.Tables[0].Rows.Count < 1)
			{
				throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
			}
			_ReqType = ds.Tables[0].Rows[0]["ReqType"].ToString().Trim();
			// Inverts the stored flag: dreceive true means no fax confirmation is needed.
			_needFaxComfirm = !Convert.ToBoolean(ds.Tables[0].Rows[0]["dreceive"]);
			_EmpNo = ds.Tables[0].Rows[0]["EmpNo"].ToString().Trim();
			_EmpName = ds.Tables[0].Rows[0]["EmpName"].ToString().Trim();
			_jobgrade = ds.Tables[0].Rows[0]["jobgrade"].ToString().Trim();
			_entitle = ds.Tables[0].Rows[0]["entitle"].ToString().Trim();
			_FeeCode = ds.Tables[0].Rows[0]["FeeCode"].ToString().Trim();
			_Area = ds.Tables[0].Rows[0]["Area"].ToString().Trim();
			_Factory = ds.Tables[0].Rows[0]["Factory"].ToString().Trim();
			_BU = ds.Tables[0].Rows[0]["BU"].ToString().Trim();
			_ReqDept = ds.Tables[0].Rows[0]["ReqDept"].ToString().Trim();
			_Location = ds.Tables[0].Rows[0]["Location"].ToString().Trim();
			_Createby = ds.Tables[0].Rows[0]["Createby"].ToString().Trim();
			_CreateDt = BLL.TalneDor.Common.Translate.ToDateTimeString(ds.Tables[0].Rows[0]["CreateDt"]);  
			// The stored status is a number cast straight to EStatus, so the enum members keep
			// their fixed, non-sequential values. A number with no member still casts, and
			// EStatusKey then shows it as empty text.
			_Status = (EStatus) Convert.ToInt16(ds.Tables[0].Rows[0]["Status"].ToString().Trim());
			_FinishconfigDt = BLL.TalneDor.Common.Translate.ToDateTimeString(ds.Tables[0].Rows[0]["FinishconfigDt"]);
			_ArchiveNo = ds.Tables[0].Rows[0]["ArchiveNo"].ToString().Trim();
			_Note = ds.Tables[0].Rows[0]["Note"].ToString().Trim();
			_Remark = ds.Tables[0].Rows[0]["Remark"].ToString().Trim();
			_Priority = ds.Tables[0].Rows[0]["Priority"].ToString().Trim();
			_Lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString().Trim();
			_Lasteditdt = BLL.TalneDor.Common.Translate.ToDateTimeString(ds.Tables[0].Rows[0]["LastEditdt"]);
			_Phone = ds.Tables[0].Rows[0]["Phone"].ToString().Trim();
			_TotalFeecode = ds.Tables[0].Rows[0]["TotalFeecode"].ToString().Trim();
			_email = ds.Tables[0].Rows[0]["email"].ToString().Trim();
			_mobilephone = ds.Tables[0].Rows[0]["MobilePhone"].ToString().Trim();
			_stationidFrom = ds.Tables[0].Rows[0]["stationidFrom"].ToString().Trim();
			_stationidDispatch = ds.Tables[0].Rows[0]["stationidDispatch"].ToString().Trim();
			_stationidTo = ds.Tables[0].Rows[0]["stationidTo"].ToString().Trim();
			_Signer = ds.Tables[0].Rows[0]["Signer"].ToString().Trim();
			_AssignStationID = ds.Tables[0].Rows[0]["AssignStationID"].ToString().Trim();
			_Approveby = ds.Tables[0].Rows[0]["Approveby"].ToString().Trim();
		}

		/// <summary>
		/// Runs the same query as Load but returns one trimmed column by name and sets no field; a
		/// column name missing from the result makes the DataRow indexer throw.
		/// </summary>
		private string Load(string DBfield)
		{
			QueryParameterCollection sqlParams = new QueryParameterCollection();
			sqlParams.Add("@trantype", "ONE");
			sqlParams.Add("@ReqNo", ReqNo);
			DataSet ds = new csRequest().Save_DS("csrequestmainsel_sp", sqlParams);
			if (ds.Tables[0].Rows.Count < 1)
			{
				throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
			}
			string temp = ds.Tables[0].Rows[0][DBfield].ToString().Trim();
			return temp;
		}
		/// <summary>
		/// 更新申请单流转状态
		/// </summary>
		public void UpdateStatus ()
		{
			// Writes only the status through the updatestatus mode and does not reload, so other
			// fields in memory are neither saved nor refreshed.
			QueryParameterCollection sqlParams = new QueryParameterCollection();
			sqlParams.Add("@trantype","updatestatus");
			sqlParams.Add("@reqno",_ReqNo);
			sqlParams.Add("@status",_Status);
			new csRequest().Save("csrequestmainsave_sp",sqlParams); //更新相应的显示单流转状态
		}
		#endregion //Private Function

		#region Public Function
		/// <summary>
		/// 创建申请单，并将其转交给当前工作单位主管分派用户
		/// </summary>
		/// <param name="OperatorID">操作人工号</param>
		public void Creat (string OperatorID)
		{
			// _ReqNo is replaced by a fresh key before anything is saved, and it stays replaced if
			// a later step throws.
			_ReqNo = KeyGenerator.getInstance().getNextKey("REQUESTID", OperatorID);
			Station stationFrom = new Station(_stationidFrom);
			// The first handling station is chosen from the source station for this ReqType, so
			// FromStationID and ReqType must both be set before calling.
			string srcStationId = stationFrom.GetAssaginStation(ReqType).StationID;

			QueryParameterCollection sqlParams = new QueryParameterCollection();
			sqlParams.Add("@trantype","NEW");
			sqlParams.Add("@reqtype",_ReqType.ToString());
			sqlParams.Add("@reqno",_ReqNo);
			sqlParams.Add("@createby",OperatorID);
			sqlParams.Add("@empno",_EmpNo);
			sqlParams.Add("@empname",_EmpName);
			sqlParams.Add("@area",_Area);
			sqlParams.Add("@factory",_Factory);
			sqlParams.Add("@priority",_Priority);
			sqlParams.Add("@feecode",_FeeCode);
			sqlParams.Add("@bu",_BU);
			sqlParams.Add("@reqdept",_ReqDept);
			sqlParams.Add("@location",_Location);
			sqlParams.Add("@totalfeecode",_TotalFeecode);
			sqlParams.Add("@tel",_Phone);
			sqlParams.Add("@email",_email);
			sqlParams.Add("@entitle",_entitle);
			sqlParams.Add("@jobGrade",_jobgrade);
			sqlParams.Add("@stationidFrom",_stationidFrom);
			// The chosen station becomes both the dispatch list and the assign station, so after
			// the reload CurrentStationID holds that one station.
			sqlParams.Add("@stationidDispatch", srcStationId);
            sqlParams.Add("@assignStationid", srcStationId);
			// New requests are inserted as Received directly, without passing through the Status
			// setter.
			sqlParams.Add("@status",EStatus.Received);
			sqlParams.Add("@lasteditby",OperatorID);
            sqlParams.Add("@approveby", Approveby);

			new csRequest().Save("csrequestmainsave_sp",sqlParams); //加载该申请单

			// Reloading fills the fields the insert does not send, such as CreateBy, CreateDate,
			// Note, Remark, MobilePhone and Signer, with what the database now holds.
			Load();
		}
		/// <summary>
		/// 根据BasicInfo TO来更新
		/// </summary>
		/// <param name="OperatorID">操作人工号</param>
		public void Update (string OperatorID)
		{	
			// Sends every editable field, including the status held in memory, through the edit
			// mode. The raw _stationidTo and _Signer fields are sent, so the lazy reads in
			// NextStationID and Signer do not run here.
			QueryParameterCollection sqlParams = new QueryParameterCollection();
			sqlParams.Add("@trantype","edit");
			sqlParams.Add("@reqno",_ReqNo);
			sqlParams.Add("@empno",_EmpNo);
			sqlParams.Add("@empname",_EmpName);
			sqlParams.Add("@feecode",_FeeCode);
			sqlParams.Add("@area",_Area);
			sqlParams.Add("@factory",_Factory);
			sqlParams.Add("@bu",_BU);
			sqlParams.Add("@reqdept",_ReqDept);
			sqlParams.Add("@location",_Location);
			sqlParams.Add("@status",_Status);
			sqlParams.Add("@archiveno",_ArchiveNo);
			sqlParams.Add("@note",_Note);
			sqlParams.Add("@remark",_Remark);
			sqlParams.Add("@priority",_Priority);
			sqlParams.Add("@lasteditby",OperatorID);
			sqlParams.Add("@tel",_Phone);
			sqlParams.Add("@email",_email);
			sqlParams.Add("@totalfeecode",_TotalFeecode);
			sqlParams.Add("@jobgrade",_jobgrade);
			sqlParams.Add("@entitle",_entitle);
			sqlParams.Add("@stationidfrom",_stationidFrom);
			sqlParams.Add("@stationidto",_stationidTo);
			sqlParams.Add("@stationiddispatch",_stationidDispatch);
			sqlParams.Add("@assignstationid",_AssignStationID);
			sqlParams.Add("@signer",_Signer);
			sqlParams.Add("@mobilephone",_mobilephone);
			sqlParams.Add("@FinishconfigDt",_FinishconfigDt);
            sqlParams.Add("@approveby", _Approveby);
			new csRequest().Save("csrequestmainsave_sp",sqlParams); //加载该申请单
			// Reloading after the save makes the object match the stored row, including LastEditBy
			// and LastEditDate, which have no setters.
			Load();
		}
		/// <summary>
		/// 根据状态，设置Basicinfo相应值
		/// </summary>
		/// <param name="Status">设置的状态值</param>
		/// <param name="OperatorID">操作人工号</param>
		public void SetStatus(EStatus Status, string OperatorID)
		{
			// Goes through the Status setter, so a move missing from the transition table throws
			// before anything is written.
			this.Status = Status;
			// Saves the new status at once. Each later status move in this method is saved the
			// same way, and Update at the end saves the remaining fields.
			UpdateStatus();
            switch (Status)
            {
                case EStatus.WaitAssignSignFlow:
                    // Clears the signer so the sign flow can assign a new one.
                    Signer = "";    //set signer "";                  
                    // The sign flow is built from the request number. The request moves on only
                    // when every sign step is complete; otherwise it stays in WaitAssignSignFlow.
                    BLL.TalneDor.SignFLow signflow = new BLL.TalneDor.SignFLow(this.ReqNo);//根据申请单号读出簽核流程对象							
                    BLL.TalneDor.BasicInfo basicInfo = this;
                    // When the flow is complete, the first current station is passed as both
                    // source and target of the next hop. The status then steps through UnderSign
                    // to WaitDispatchStation, both registered moves, and each step is written
                    // before the next.
                    if (signflow.IsAllCompleted == true)
                    {
                        // if all the maintainers are signed,hand the form over to the Maintainer Executive Manager.
                        signflow.SetNextStation(ref basicInfo, this.CurrentStationID[0], this.CurrentStationID[0], OperatorID);

                        this.Status = EStatus.UnderSign;
                        UpdateStatus();

                        this.Status = EStatus.WaitDispatchStation;
                        UpdateStatus();
                        // Continues into the dispatch case with the status already at
                        // WaitDispatchStation.
                        goto case BasicInfo.EStatus.WaitDispatchStation;
                    }
                    break;
                // Reaching UnderSign directly adds no step here; only the final Update runs.
                case EStatus.UnderSign:
                    {
                        break;

                    }
                case EStatus.WaitDispatchStation:
                    {
				        // Builds a separate form object by request number and reads the source
				        // station and type from its BasicInfo, not from this instance.
				        EForm eform = new EForm(this.ReqNo);
					    Station station = new Station(eform.BasicInfo.FromStationID);
					    // With at most one delegate station for this type, dispatch is automatic
					    // to element 0, so this branch expects exactly one. With two or more, the
					    // request stays in WaitDispatchStation so that a person can choose.
					    if( ! (station.GetDelegateStations(eform.BasicInfo.ReqType).Length > 1))
					    {
						    StationNode [] stationNodes = new StationNode [1];
						    stationNodes[0] = new StationNode (station.GetDelegateStations(eform.BasicInfo.ReqType)[0].StationID);

						    // Dispatches as SYSTEM, completes the dispatch under the operator's
						    // id, and only then moves to Processing, a registered move from
						    // WaitDispatchStation.
						    eform.DispatchStation(stationNodes[0], "SYSTEM", true, true);
						    eform.CompleteDispatch(OperatorID);	//完成转单操作
                            this.Status = EStatus.Processing;
                            UpdateStatus();
                            // Processing has no further automatic step, so the chain ends there.
                            goto case BasicInfo.EStatus.Processing;						    
					    }
					    else
					    {
						    break;							//让处理人自己选择接单工作单位。
					    }
                    }
                case EStatus.Processing:
                    {
                        break;

                    }
                case EStatus.CheckStationsFinish:
                    {
                        // A station node counts as done only with status StationFinished; the loop
                        // stops at the first one found.
                        EForm eform = new EForm(ReqNo);
                        //确认作业中心完工后发送Email通知员工
                        bool exist_finish_station = false;
                        foreach (StationNode node in eform.StationNodes)
                        {
                            if (node.Status == StationNode.EStationStatus.StationFinished)
                            {
                                exist_finish_station = true;
                                break;
                            }
                        }
                        // Notices, the SMS and account creation run only when at least one station
                        // finished; otherwise nothing happens and the status stays
                        // CheckStationsFinish.
                        if (exist_finish_station)
                        {
                            // WWW, PBX and VOIP share the WWW_Finish mail template; every other
                            // type gets Finish_Note.
                            if (ReqType == EReqType.WWW || ReqType == EReqType.PBX || ReqType == EReqType.VOIP)
                            {
                                eform.SendEmailNote("WWW_Finish");
                            }
                            else
                            {
                                eform.SendEmailNote("Finish_Note");
                            }

                            //簡訊通知.
                            if (this.ReqType == EReqType.WWW)
                            {
                                // An SMS is sent only when a mobile phone is recorded and the
                                // password delivery field contains '1'.
                                if (!string.IsNullOrEmpty(this.MobilePhone))
                                {
                                    WWWDetailInfo info = eform.DetailInfo[0] as WWWDetailInfo;
                                    if (info.PWDGetWay.LastIndexOf('1') >= 0) // 1=> message.
                                        eform.SendSMSNote();
                                }
                            }

                            // 自動建立帳號
                            AccountInfo account = NeedAccountAction(this, eform);
                            // NeedAccountAction returns null for types and operations that create
                            // no account, and then nothing is recorded.
                            if (account != null)
                            {
                                eform.RecordNewAccount(account);
                            }
                        }
                        else
                        {
                            //若所有的中心全部拒接，需要相關人员做处理，暂时先让單子停在中心确认中		
                        }

				        break;					                       
                    }
                case EStatus.AllFinished:
                    {
                        // Stamps local time as text in yyyy-MM-dd HH:mm:ss form; the Update call
                        // below saves it.
                        FinishDate = System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss");
                        break;						
                    }
                // Received and any other value only reach the final Update.
                case EStatus.Received:
                default:
                    {
                        break;
                    }
            }
            // Saves all fields, including the latest status, and reloads, so changes made in the
            // cases above, such as the cleared Signer or FinishDate, reach the database.
            Update(OperatorID);
		}

        /// <summary>
        /// Builds the account to record from the form's first detail record, with the field mapping
        /// chosen by request type. WWW, Email and VPDN always yield an account. FTP, VOIP and SMS
        /// yield one only for a NEW operation, and PBX only for one fixed category code. Any other
        /// type returns null.
        /// </summary>
        private AccountInfo NeedAccountAction(BasicInfo basicInfo, EForm ef)
        {
            AccountInfo account = new AccountInfo();
            if (basicInfo.ReqType == EReqType.WWW)
            {
                WWWDetailInfo info = ef.DetailInfo[0] as WWWDetailInfo;
                account.AccountId = info.UserID;
                account.Password = info.Password;
                account.Remark = info.ReqNote;
                account.StartDate = null;
                account.ExpireDate = null;

                return account;
            }
            else if (basicInfo.ReqType == EReqType.Email)
            {
                EmailDetailInfo info = ef.DetailInfo[0] as EmailDetailInfo;
                // The account id is the mail address with a fixed mail domain suffix removed, and
                // no password is recorded.
                account.AccountId = info.EmailAdddress.Replace("@corpmail.example", "");
                account.Password = string.Empty;
                account.Remark = info.ReqNote;
                account.StartDate = null;
                account.ExpireDate = null;
                return account;
            }
            else if (basicInfo.ReqType == EReqType.VPDN)
            {
                VPDNDetailInfo info = ef.DetailInfo[0] as VPDNDetailInfo;
                account.AccountId = info.UserID;
                account.Password = info.Password;
                account.Remark = info.ReqNote;
                // Only VPDN accounts get dates. The start is the request creation time parsed from
                // CreateDate, and the expiry adds VpdnUseTime months to it, so a value of 6 gives
                // an expiry six months after creation.
                account.StartDate = DateTime.Parse(this.CreateDate);
                account.ExpireDate = account.StartDate == null ? (DateTime?)null : account.StartDate.Value.AddMonths(int.Parse(info.VpdnUseTime));
                return account;
            }
            else if (basicInfo.ReqType == EReqType.FTP)
            {
                FTPDetailInfo info = ef.DetailInfo[0] as FTPDetailInfo;
                // The comparison ignores case, so 'new' and 'NEW' both count; any other operation
                // creates no account.
                if (info.Operation.Equals("NEW", StringComparison.OrdinalIgnoreCase))
                {
                    account.AccountId = info.UserID;
                    account.Password = info.Password;
                    account.Remark = info.ReqNote;
                    account.StartDate = null;
                    account.ExpireDate = null;
                    return account;
                }
                else
                {
                    return null;
                }
            }
            else if (basicInfo.ReqType == EReqType.PBX)
            {
                PBXDetailInfo info = ef.DetailInfo[0] as PBXDetailInfo;
                // Only this category yields an account, and it carries no password.
                if (info.Category.Equals("BIZC-001", StringComparison.OrdinalIgnoreCase))
                {
                    account.AccountId = info.UserID;
                    account.Password = string.Empty;
                    account.Remark = info.ReqNote;
                    account.StartDate = null;
                    account.ExpireDate = null;
                    return account;
                }
                else
                {
                    return null;
                }
            }
            else if (basicInfo.ReqType == EReqType.VOIP)
            {
                VOIPDetailInfo info = ef.DetailInfo[0] as VOIPDetailInfo;
                if (info.Operation.Equals("new", StringComparison.OrdinalIgnoreCase))
                {
                    account.AccountId = info.UserID;
                    account.Password = info.Password;
                    account.Remark = info.ReqNote;
                    account.StartDate = null;
                    account.ExpireDate = null;
                    return account;
                }
                else
                {
                    return null;
                }
            }
            else if (basicInfo.ReqType == EReqType.SMS)
            {
                SMSDetailInfo info = ef.DetailInfo[0] as SMSDetailInfo;
                if (info.Operation.Equals("NEW", StringComparison.OrdinalIgnoreCase))
                {
                    account.AccountId = info.UserID;
                    account.Password = info.Password;
                    account.Remark = info.ReqNote;
                    account.StartDate = null;
                    account.ExpireDate = null;
                    return account;
                }
                else
                {
                    return null;
                }
            }
            // Types with no branch above, such as Special or Task, create no account.
            return null;
        }


        /// <summary>
        /// 記錄系統的所有狀態修改.
        /// </summary>
        /// <param name="ReqNo"></param>
        /// <param name="Action"></param>
        /// <param name="Detail"></param>
        /// <param name="RecordBy"></param>
        public static void InsertReqLog(string ReqNo, string Action, string Detail, string RecordBy)
        {
            // Appends one log entry for a request through csreqlogsave_sp; the method is static
            // and needs no loaded instance.
            SQLParam sqlParams = new SQLParam();
            sqlParams.SQLParams.Add("@trantype", "NEW");
            sqlParams.SQLParams.Add("@reqno", ReqNo);
            sqlParams.SQLParams.Add("@logaction", Action);
            sqlParams.SQLParams.Add("@logdetail", Detail);
            sqlParams.SQLParams.Add("@logby", RecordBy);
            new csRequest().Save("csreqlogsave_sp", sqlParams.SQLParams);
        }


        public string GetSSNO()
        {
            try
            {
                // The request number is bound as a parameter, not concatenated into the SQL text.
                string sql = "select ssno from cstmprequestmain WHERE reqno=@reqno";
                QueryParameterCollection sqlParams = new QueryParameterCollection();
                sqlParams.Add("@reqno", this.ReqNo);
                DataSet ds = new BLLBase().DBConn.ExecuteDataset(CommandType.Text, sql, sqlParams);
                return ds.Tables[0].Rows[0]["ssno"].ToString();
            }
            catch
            {
                // Any failure, including a request with no row in cstmprequestmain, yields empty
                // text instead of an exception.
                return "";
            }
        }
		#endregion //Public Function
	}
}
