/*
 * Turns a role's stored power codes into a two-column table of BranchID and DepID pairs. The role
 * filters in Branch and Department match against this table.
 */
using System;
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// PowerSet
	/// </summary>
	public partial class PowerSet
	{
		private readonly MelmeRix.SQLServerDAL.MR.PowerSet dal=new MelmeRix.SQLServerDAL.MR.PowerSet();
		public PowerSet()
		{}
		#region  BasicMethod

		/// <summary>
		/// 根据角色ID获得其权限代码List
		///  roleID:当前角色ID
		/// </summary>
		public DataSet GetPowerList(int roleID)
		{
			DataSet dsPower=new MelmeRix.SQLServerDAL.Sys.Power().GetListByRoleID(roleID);
			DataSet powerdataSet=new DataSet();
			powerdataSet.Tables.Add();
			powerdataSet.Tables[0].Columns.Add("BranchID");
			powerdataSet.Tables[0].Columns.Add("DepID");

			for(int i=0;i<dsPower.Tables[0].Rows.Count;i++)
			{
				// Each powerCode has the form "branch|dep,dep". For "3|10,11" it yields rows
				// (3,10) and (3,11). A code without "|" throws IndexOutOfRangeException on arr[1],
				// and "3|" yields one row with an empty DepID.
				string[] arr,arr1;
				//公司ID|部门ID
				arr=dsPower.Tables[0].Rows[i]["powerCode"].ToString().Split('|');
				//部门ID
				arr1=arr[1].Split(',');

				for(int j=0;j<arr1.Length;j++)
				{
					string[] tempArr={arr[0].ToString(),arr1[j].ToString()};
					powerdataSet.Tables[0].Rows.Add(tempArr);
				}
			}

			return powerdataSet;
		}

		#endregion  BasicMethod
	}
}
