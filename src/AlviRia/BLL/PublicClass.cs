/*
 * Looks up data tied to an employee by chaining loaders: an employee code gives a department code,
 * the department gives a SERVERID, and that value serves as an area ID. Each loader gets an info
 * object with its key set, and the code reads the loaded fields back from that same object. It
 * also flattens a department subtree into one table and reads a system name from the parameter
 * table.
 */
using System;
using System.Data;
using AlviRia.DataModel;
using AlviRia.Eums;

namespace AlviRia.BLL
{
	/// <summary>
	/// PublicClass 的摘要说明。
	/// </summary>
	public class PublicClass
	{
		public PublicClass()
		{
		}

		/// <summary>
		/// This is a two-step lookup, employee to department code and then department to SERVERID.
		/// int.Parse of its string form throws if that value is empty or not numeric.
		/// </summary>
		public int GetServerIDByEmpCode(string strEmpCode)
		{
			BASE_EMP obj = new BASE_EMP();
			BASE_EMPInfo obj1 = new BASE_EMPInfo();
			obj1.EMPCODE = strEmpCode;
			obj.Load(obj1);
			string strDptCode = obj1.DPTCODE;
			BASE_DEPT objDept = new BASE_DEPT();
			BASE_DEPTInfo objDept1 = new BASE_DEPTInfo();
			objDept1.DPTCODE = strDptCode;
			objDept.LoadNew(objDept1);

			return int.Parse(objDept1.SERVERID.ToString());
		}

		public string GetAreaName(string strEmpCode)
		{
			BASE_EMP obj = new BASE_EMP();
			BASE_EMPInfo obj1 = new BASE_EMPInfo();
			obj1.EMPCODE = strEmpCode;
			obj.Load(obj1);
			string strDptCode = obj1.DPTCODE;

			BASE_DEPT objDept = new BASE_DEPT();
			BASE_DEPTInfo objDept1 = new BASE_DEPTInfo();
			objDept1.DPTCODE = strDptCode;
			objDept.LoadNew(objDept1);
			// Only the area lookup is guarded. A failure loading the employee or the department
			// still propagates, while any failure in the area lookup returns an empty string.
			try
			{
				BASE_AREA objArea = new BASE_AREA();
				BASE_AREAInfo objArea1 = new BASE_AREAInfo();
				objArea1.AREAID = objDept1.SERVERID;
				objArea.Load(objArea1);

				return objArea1.AREANAME;
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// The starting department itself is not added. Only its descendants appear, each value
		/// stored as a string in these eight columns.
		/// </summary>
		public DataTable GetAllChildrenDept(string strDptCode)
		{
			DataTable dtDept = new DataTable();
			dtDept.Columns.Add("DPTCODE",System.Type.GetType("System.String"));
			dtDept.Columns.Add("DPTNAME",System.Type.GetType("System.String"));
			dtDept.Columns.Add("DPTCODE_P",System.Type.GetType("System.String"));
			dtDept.Columns.Add("ISMNG",System.Type.GetType("System.String"));
			dtDept.Columns.Add("ACCPTY",System.Type.GetType("System.String"));
			dtDept.Columns.Add("ACCCODE",System.Type.GetType("System.String"));
			dtDept.Columns.Add("DEVMNG",System.Type.GetType("System.String"));
			dtDept.Columns.Add("SERVERID",System.Type.GetType("System.String"));
			GetChildrenDept(strDptCode,ref dtDept);

			return dtDept;
		}

		//取员工的姓名
		public string GetEmpName(string EmpCode)
		{
			BASE_EMPInfo obj1 = new BASE_EMPInfo();
			BASE_EMP obj = new BASE_EMP();
			obj1.EMPCODE = EmpCode;		
			obj.Load(obj1);
			return obj1.EMPNAME;
		}

		public string SysName()
		{
			string syn;
			//读取SYSTEM_NAME
			BASE_SYSPARA baseSysPara = new BASE_SYSPARA();
			DataSet dsSys;
			try
			{
				dsSys = baseSysPara.GetAllDS();
			}
			catch(System.Exception ex1)
			{
				throw new Exception(ex1.Message);
			}
		 // Reads the second column of the first row of the first table, and throws if that table
		 // has no rows.
		 syn=dsSys.Tables[0].Rows[0][1].ToString();
		 return syn;
		}
		
		

		/// <summary>
		/// Works depth-first: each child row is appended and its own subtree follows it before the
		/// next sibling, so a parent always comes before its descendants. Recursion ends only at
		/// departments that return no children.
		/// </summary>
		private void GetChildrenDept(string strDptCode,ref DataTable dtDept)
		{
			DataSet dsDept = new DataSet();
			BASE_DEPT obj = new BASE_DEPT();
			dsDept = obj.GetByParentDS(strDptCode);
			for(int i=0;i<dsDept.Tables[0].Rows.Count;i++)
			{
				DataRow dr = dtDept.NewRow();
				dr["DPTCODE"] = dsDept.Tables[0].Rows[i]["DPTCODE"].ToString();
				dr["DPTNAME"] = dsDept.Tables[0].Rows[i]["DPTNAME"].ToString();
				dr["DPTCODE_P"] = dsDept.Tables[0].Rows[i]["DPTCODE_P"].ToString();
				dr["ISMNG"] = dsDept.Tables[0].Rows[i]["ISMNG"].ToString();
				dr["ACCPTY"] = dsDept.Tables[0].Rows[i]["ACCPTY"].ToString();
				dr["ACCCODE"] = dsDept.Tables[0].Rows[i]["ACCCODE"].ToString();
				dr["DEVMNG"] = dsDept.Tables[0].Rows[i]["DEVMNG"].ToString();
				dr["SERVERID"] = dsDept.Tables[0].Rows[i]["SERVERID"].ToString();
				
				dtDept.Rows.Add(dr);

				GetChildrenDept(dsDept.Tables[0].Rows[i]["DPTCODE"].ToString(),ref dtDept);
			}
		}
	}
}
