/*
 * Models a station and the lookups tied to it. The id constructor loads the station row from
 * EStationSel_SP, then its department table and one Department per row. Other methods query
 * routing targets, signers and auto-dispatch departments on demand, turning returned ids into
 * Station, Operator and Department objects. Every Station built from an id runs its own Load, so
 * GetDelegateStations loads each target station and its departments in turn.
 */
using System;
using System.Data;
using Websharp.Base;
using BLL.CS;

namespace BLL.TalneDor
{
	/// <summary>
	/// Station 的摘要说明。
	/// </summary>
	public class Station
	{
		private string _StationID;
		private string _StationName;
		private bool _IsSuspend;
		private string _SuspendDate;
		private string _NotesOfLeader;
		private string _Fax;
		private string _Telephone;
		private string _LastEditBy;
		private string _LastEditDate;
		/// <summary>
		/// Kept so GetDepartment(bool) can filter without a new query; only Load fills it, so after
		/// the parameterless constructor it is null.
		/// </summary>
		private DataTable _TblDepartments;
		private Department[] _Departments;
		private bool _EnableTransmit;

		public Department[] Departments
		{
			get{return _Departments;}
		}

		//Create Property:StationID
		public string StationID
		{
			get{return _StationID;}
			set{_StationID = value;}
		}

		//Create Property:StationName
		public string StationName
		{
			get{return _StationName;}
			set{_StationName = value;}
		}

		public string NotesOfLeader
		{
			get{return _NotesOfLeader;}
			set{_NotesOfLeader = value;}
		}

		public string Fax
		{
			get{return _Fax;}
			set{_Fax = value;}
		}

		public string Telephone
		{
			get{return _Telephone;}
			set{_Telephone = value;}
		}

		public bool EnableTransmit
		{
			get{return _EnableTransmit;}
			set{_EnableTransmit = value;}
		}

		public Station(string StationID)
		{
			this._StationID = StationID;
			Load();
		}

		public Station()
		{
		}

		private void Load()
		{
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","BYID");
			QPC.Add("@StationID",StationID);

			DataSet DS = new csRequest().Save_DS("EStationSel_SP",QPC);
			if (DS.Tables[0].Rows.Count>=1)
			{
				_StationID = DS.Tables[0].Rows[0]["StationID"].ToString().Trim();
				_StationName = DS.Tables[0].Rows[0]["StationName"].ToString().Trim();
				// These flags are parsed from trimmed text, so the cells must read "True" or
				// "False" (any case); other text makes Convert.ToBoolean throw.
				_IsSuspend = Convert.ToBoolean(DS.Tables[0].Rows[0]["IsSuspend"].ToString().Trim());
				_SuspendDate = DS.Tables[0].Rows[0]["SuspendDate"].ToString().Trim();
				_NotesOfLeader = DS.Tables[0].Rows[0]["NotesOfLeader"].ToString().Trim();
				_Fax = DS.Tables[0].Rows[0]["Fax"].ToString().Trim();
				_Telephone = DS.Tables[0].Rows[0]["Tel"].ToString().Trim();
				_LastEditBy = DS.Tables[0].Rows[0]["LastEditBy"].ToString().Trim();
				_LastEditDate = DS.Tables[0].Rows[0]["LastEditDt"].ToString().Trim();
				_EnableTransmit = Convert.ToBoolean(DS.Tables[0].Rows[0]["EnableTransmit"].ToString().Trim());	//下传申请单授权
				// Departments come last, after StationID is refreshed from the row, because
				// GetDepartment queries by this.StationID.
				_TblDepartments = GetDepartment();
				_Departments = GetDepartment(_TblDepartments);
			}
			else
			{
				throw new Exception("[StationID:" + StationID + "]" + GetType().FullName + ":Cann't be loaded.");
			}
		}

		//base information
		private DataTable GetDepartment()
		{
			//按照分厂查询科室
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC = new QueryParameterCollection();
			QPC.Add("@trantype","ByStation");
			QPC.Add("@stationid",this.StationID);
			DataSet DS = new csRequest().Save_DS("csdepartmentsel_sp",QPC);
			return DS.Tables[0];
		}

		private Department[] GetDepartment(DataTable Table)
		{
			// One Department per table row, in the table's order.
			Department[] _Departments =new Department[Table.Rows.Count];
			for (int i=0;i<Table.Rows.Count;i++)
			{	
				_Departments[i] =new Department(Table.Rows[i]["deptid"].ToString());
			}
			return _Departments;
		}

		public Station[] GetDelegateStations(BasicInfo.EReqType ReqType)
		{
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","ByStationID");
			QPC.Add("@stationid",StationID);
			DataSet DS = new csRequest().Save_DS("estationtargetsel_sp",QPC);
			// The enum name is matched against Bizid in a DataTable filter; for example Special
			// gives Bizid='Special'.
			DataRow[] DRow = DS.Tables[0].Select("Bizid='"+ReqType+"'");
			int Len=DRow.Length;
			Station[] Stations = new Station[Len];
			
			for (int i=0;i<Len;i++)
			{
				Stations[i]=new Station(DRow[i]["acceptstationid"].ToString());
			}
			return Stations ;
		}		

		public Station GetAssaginStation(BasicInfo.EReqType ReqType)
		{
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","ByStationID");
			QPC.Add("@stationid",StationID);
			DataSet DS = new csRequest().Save_DS("estationtargetsel_sp",QPC);
			// Takes the first target marked IsDispatch for this type; none found throws rather
			// than returning null.
			DataRow[] DRow = DS.Tables[0].Select("Bizid='"+ReqType+"' and IsDispatch=true ");
			if(DRow.Length > 0){
				return new Station(DRow[0]["acceptstationid"].ToString());
			}else{
				throw new Exception("[StationID:" + StationID + "]" + GetType().FullName + ":AssaginStation not found.");
			}
		}
		
		public Operator[] GetSigners(BasicInfo.EReqType ReqType,SignNode.ESignLevel SignLevel)
		{
			//Valid rights
			string RightsString="authorize";
			// Any level not listed keeps the default "authorize", the same as Approve.
			switch (SignLevel)
			{
				case SignNode.ESignLevel.Approve:
					RightsString = "authorize";
					break;
				case SignNode.ESignLevel.Security:
					RightsString = "authorizeSecurity";
					break;
				case SignNode.ESignLevel.Confirm:
					RightsString = "authorizeManager";
					break;
			}

			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","GetSigners");
			QPC.Add("@ReqType",ReqType.ToString());
			QPC.Add("@rights",RightsString);
			QPC.Add("@stationid",StationID);
			DataSet DS = new csRequest().Save_DS("SignNodesSel_SP",QPC);
			int Len = DS.Tables[0].Rows.Count;
			Operator[] Operators = new Operator[Len];
			for (int i=0;i<Len;i++)
			{
				// Signers come back as logon names, each wrapped in an Operator.
				Operators[i] = new Operator(DS.Tables[0].Rows[i]["logonname"].ToString());
			}
			return Operators;
		}

		//auto dispatch department
		public Department[] GetAutoDispatchDepartment(BasicInfo.EReqType ReqType)
		{
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","ONE");
			QPC.Add("@stationid",StationID);
			QPC.Add("@bizid",ReqType.ToString());
			DataSet DS = new csRequest().Save_DS("estationautodispatchsel_sp",QPC);
			if(DS.Tables[0].Rows.Count>0){
				// inchargedept holds a comma-separated id list; "D01, D02" yields two departments,
				// D01 and D02, after trimming. A blank value or no row gives an empty array, never
				// null.
				if (DS.Tables[0].Rows[0]["inchargedept"].ToString().Trim() != "")
				{
					string[] Departments =(DS.Tables[0].Rows[0]["inchargedept"].ToString()).Split(',');
					Department[] Departs=new Department[Departments.Length];
					for (int i=0;i<Departments.Length;i++)
					{
						Departs[i] = new Department(Departments[i].Trim());
					}
					return Departs;
				}
				else
					return new Department[0];
			}
			else
			{
				return new Department[0];
			}
		}

		/// <summary>
		/// The filter reads "issuspend=True" or "issuspend=False" from bool's ToString, and it
		/// needs _TblDepartments from Load.
		/// </summary>
		public Department[] GetDepartment(bool IsSuspend)
		{
			//按照分厂查询科室,修改支持多功能的分厂
			DataRow[] DRow = _TblDepartments.Select("issuspend="+IsSuspend);
			Department[] _Departments=new Department[DRow.Length];
			for (int i=0;i<DRow.Length;i++)
			{	
				_Departments[i] =new Department(DRow[i]["deptid"].ToString());
			}
			return _Departments;
		}

	}
}
