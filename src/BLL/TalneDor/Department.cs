/*
 * Loads one department row through the csdepartmentSel_SP procedure and exposes its fields as
 * properties. The constructor that takes an id loads at once and throws when no row matches. The
 * parameterless constructor leaves every field unset. Only DepartmentName, FeeCode and IsSuspend
 * have setters, and nothing here writes them back.
 */
using System;
using System.Data;
using BLL.CS;
using Websharp.Base;

namespace BLL.TalneDor
{
	/// <summary>
	/// 工作站组织结构中的部门
	/// </summary>
	public class Department
	{
		private string _StationID;
		private string _DepartmentID;
		private string _FeeCode;
		private string _DepartmentName;
		private bool _IsSuspend;
		private string _SuspendDate;
		private string _LastEditBy;
		private string _LastEditDate;

		public string StationID
		{
			get
			{
				return _StationID;
			}
		}
		public string DepartmentID
		{
			get
			{
				return _DepartmentID;
			}
		}
		public string DepartmentName
		{
			set
			{
				_DepartmentName = value;
			}
			get
			{
				return _DepartmentName;
			}
		}
		public string FeeCode
		{
			set
			{
				_FeeCode = value;
			}
			get
			{
				return _FeeCode;
			}
		}

		public bool IsSuspend
		{
			set
			{
				_IsSuspend = value;
			}
			get
			{
				return _IsSuspend;
			}
		}
		public string SuspendDate
		{
			get
			{
				return _SuspendDate;
			}
		}
		public string LastEditBy
		{
			get
			{
				return _LastEditBy;
			}
		}
		public string LastEditDate
		{
			get
			{
				return _LastEditDate;
			}
		}

		/// <summary>
		/// 部门
		/// </summary>
		/// <param name="DepartmentID">部门ID</param>
		public Department(string DepartmentID)
		{
			this._DepartmentID = DepartmentID;
            this._StationID = StationID;
			// Load fills every other field from the database, so the object is either complete or
			// the constructor throws.
			Load();
		}

		public Department()
		{
		}
		/// <exception cref="Exception">[DepartmentID:StationID:PostOrder] [type]:Cann't be loaded.</exception>
		private void Load()
		{
			QueryParameterCollection param = new QueryParameterCollection();
			// trantype ONE with @DeptID asks for a single department. Only the first row of the
			// first table is read.
			param.Add("@trantype", "ONE");
			param.Add("@DeptID", this.DepartmentID);
			
			DataSet dsDepartment = new csRequest().Save_DS("csdepartmentSel_SP", param);
			if (dsDepartment.Tables[0].Rows.Count >= 1)
			{
				this._StationID = dsDepartment.Tables[0].Rows[0]["StationID"].ToString().Trim();
				_DepartmentName = dsDepartment.Tables[0].Rows[0]["DeptName"].ToString().Trim();
				_FeeCode = dsDepartment.Tables[0].Rows[0]["FeeCode"].ToString().Trim();
				// A DBNull IsSuspend reads as false. The date fields stay as trimmed text, and a
				// DBNull date becomes an empty string.
				_IsSuspend = dsDepartment.Tables[0].Rows[0]["IsSuspend"] != System.DBNull.Value && Convert.ToBoolean(dsDepartment.Tables[0].Rows[0]["IsSuspend"]);
				_SuspendDate = dsDepartment.Tables[0].Rows[0]["SuspendDate"].ToString().Trim();
				_LastEditBy = dsDepartment.Tables[0].Rows[0]["LastEditBy"].ToString().Trim();
				_LastEditDate = dsDepartment.Tables[0].Rows[0]["LastEditDt"].ToString().Trim();
			}
			else
			{
				// When no row matches the id, a plain Exception naming the id and the type is
				// thrown.
				throw new Exception("[DepartmentID:" + this.DepartmentID + "]" + this.GetType().FullName + ":Cann't be loaded.");
			}
		}
	}
}
