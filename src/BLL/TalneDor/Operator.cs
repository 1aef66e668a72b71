/*
 * Represents a logged-on user and acts for that user in approval flows. The ID constructor loads
 * the profile from euserssel_sp by logon name and decodes the stored password. The LogonStationID,
 * LogonDepartmentID and LogonType fields are not loaded and must be set by the caller. The
 * approval methods forward to the form's SignFlow and pass ID as the acting user.
 */
using System;
using System.Data;
using Websharp.Base;
using BLL.CS;
using CommonFuns;

namespace BLL.TalneDor
{
	public class Operator
	{
		private string _ID;
		private string _Password;
		private string _EmpName;
		private string _EmpNo;
		private bool _IsAdmin;
		private string _MobilePhone;
		private string _Email;
		private string _LastEditBy;
		private string _LastEditDate;
		private string _LogonStationID;
		private string _LogonDepartmentID;
		private string _LogonType;
		private string _Phone;
		private string _LoginUrl;

		#region properties

		public string ID
		{
			get {return _ID;}
		}

		/// <summary>
		/// Holds the value after Encrypt.Decode, not the stored text.
		/// </summary>
		public string Password
		{
			get {return _Password;}
		}

		public string EmpName
		{
			get { return _EmpName; }
			set { _EmpName = value; }
		}

		public string EmpNo
		{
			get { return _EmpNo; }
			set { _EmpNo = value; }
		}

		public bool IsAdmin
		{
			get { return _IsAdmin; }
			set { _IsAdmin = value; }
		}

		public string MobilePhone
		{
			get { return _MobilePhone; }
			set { _MobilePhone = value; }
		}

		public string Email
		{
			get { return _Email; }
			set { _Email = value; }
		}

		public string LastEditBy
		{
			get { return _LastEditBy; }
			set { _LastEditBy = value; }
		}

		public string LastEditDate
		{
			get { return _LastEditDate; }
			set { _LastEditDate = value; }
		}

		public string LogonStationID
		{
			get { return _LogonStationID; }
			set { _LogonStationID = value; }
		}

		public string LogonDepartmentID
		{
			get { return _LogonDepartmentID; }
			set { _LogonDepartmentID = value; }
		}

		public string LogonType
		{
			get { return _LogonType; }
			set { _LogonType = value; }
		}

		public string Phone
		{
			get { return _Phone; }
			set { _Phone = value; }
		}

		public string LoginUrl
		{
			get { return _LoginUrl; }
			set { _LoginUrl = value; }
		}

		#endregion

		public Operator(string ID)
		{
			_ID = ID;
			Load();
		}

		public Operator()
		{
		}

		private void Load()
		{
			QueryParameterCollection cp = new QueryParameterCollection();
			cp.Add("@trantype","one");
			cp.Add("@logonname",_ID);

			csRequest req = new csRequest();
			DataSet ds = req.Save_DS("euserssel_sp", cp);

			if(ds.Tables[0].Rows.Count >= 1)
			{
				// ID is replaced with the trimmed logonname from the row, so later calls use the
				// stored spelling.
				_ID = ds.Tables[0].Rows[0]["logonname"].ToString().Trim();
				_EmpName = ds.Tables[0].Rows[0]["FullName"].ToString().Trim();
				_EmpNo = ds.Tables[0].Rows[0]["EmpNo"].ToString().Trim();
				// Convert.ToBoolean on text accepts only True or False in any case. A value such
				// as 1 throws a FormatException.
				_IsAdmin = Convert.ToBoolean(ds.Tables[0].Rows[0]["Isadmin"].ToString().Trim());
				_MobilePhone = ds.Tables[0].Rows[0]["MobilePhone"].ToString().Trim();
				_Email = ds.Tables[0].Rows[0]["Email"].ToString().Trim();
				_LastEditBy = ds.Tables[0].Rows[0]["lasteditby"].ToString().Trim();
				_LastEditDate = ds.Tables[0].Rows[0]["lasteditdt"].ToString().Trim();
				_Phone = ds.Tables[0].Rows[0]["phone"].ToString().Trim();
				_LoginUrl = ds.Tables[0].Rows[0]["LoginUrl"].ToString().Trim();

				Encrypt en = new Encrypt();
				_Password = en.Decode(ds.Tables[0].Rows[0]["Password"].ToString().Trim());
			}
			else
			{
				// Without a matching row, construction fails, and the ID appears in the message.
				throw new Exception("[ID:" + ID + "]" + GetType().FullName + ":Cann't be loaded.");
			}
		}

		#region Approval
		public void Sign(EForm ef,CommonFuns.INetTracer netTracer)
		{
			// BasicInfo is copied to a local because a property cannot be passed by ref.
			BasicInfo basicInfo = ef.BasicInfo;
			ef.SignFlow.Sign(ref basicInfo,ID,netTracer);
		}

		public void Refuse(EForm ef, string Reason)
		{
			ef.SignFlow.Refuse(Reason,ID);
		}

		public void CompleteAssign(EForm ef, string ActionStation)
		{
			BasicInfo basicInfo = ef.BasicInfo;
			ef.SignFlow.CompleteAssign(ref basicInfo,ID,ActionStation);
		}

		/// <summary>
		/// Both Append overloads add to the sign flow as this user, one with a whole node and one
		/// with only a remark.
		/// </summary>
		public void Append(SignNode NewNode, EForm ef)
		{
			ef.SignFlow.Append(NewNode,ID);
		}

		public void Append(string SignRemark,EForm ef)
		{
			ef.SignFlow.Append(SignRemark,ID);
		}

		/// <summary>
		/// LogonStationID must be set before this call because Load leaves it null. It is passed
		/// alongside the target station's id.
		/// </summary>
		public void SetNextStation(Station Station, EForm ef)
		{
			BasicInfo basicInfo = ef.BasicInfo;
			ef.SignFlow.SetNextStation(ref basicInfo,LogonStationID,Station.StationID,ID);
		}

		public void SetCurrentStation(Station Station, EForm ef)
		{
			BasicInfo basicInfo = ef.BasicInfo;
			ef.SignFlow.SetCurrentStation(ref basicInfo,LogonStationID,Station.StationID,ID);
		}
		#endregion
	}
}
