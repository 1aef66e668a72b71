/*
 * Business layer for roles over a D_Role field. Most methods forward to it. CreateRole first
 * creates the role, then links each module ID from a comma-separated list, and removes the role's
 * module links and reports false if any link fails. GetModuleID turns a role's module rows back
 * into a comma-separated string, or "0" when it has none.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Weldedor.DAL;

namespace Weldedor.Bll
{
    /// <summary>
    /// 角色管理 通过调用DAL层完成基本功能
    /// 管理一类ＢＬＬ数据。
    /// </summary>
    public class B_Role
    {
        /// <summary>
        /// Created per B_Role instance; every method uses it.
        /// </summary>
        D_Role da = new D_Role();
        /// <summary>
        /// 得到模块列表
        /// </summary>
        public DataTable GetModeule()
        {
            return da.GetModeule();
        }
        /// <summary>
        /// 创建角色
        /// </summary>
        public bool CreateRole(string RoleName,string RolesDesc,string MouleID)
        {
            // Splitting on a literal comma keeps empty pieces. "1,2,," gives "1", "2", "" and "",
            // and the empty ones are skipped below.
            Regex myReg = new Regex(@",");
            string[] RoleMoule = myReg.Split(MouleID);
            // "-1" signals that the role was not created; then no links are attempted and false is
            // returned.
            string ReturnRoleID=da.CreateRole(RoleName, RolesDesc);
            bool ssu = true;
            if (ReturnRoleID != "-1")
            {
                foreach (string s in RoleMoule)
                {
                    if (s != "")
                    {
                        // On a failed link the role's module links are deleted and the result
                        // becomes false.
                        if (!da.CreateModuleInRole(ReturnRoleID, s))
                        {
                            da.DeleteT_ModuleRole(ReturnRoleID);
                            ssu= false;
                        }

                    }
                }
                return ssu;
            }
            return false;
        }

        public DataTable showRoleList()
        {
            return da.showRoleList();
        }
        public bool upDateRoel(string[] msg, string RoleID)
        {
            return da.upDateRole(msg, RoleID);
        }
        public void DeleteRole(string RoleID)
        {
            // Calls the same D_Role method CreateRole uses to undo module links.
            da.DeleteT_ModuleRole(RoleID);
        }
        public string GetModuleID(string RoleID)
        {
            DataTable dt = da.GetModuleID(RoleID);
            string Moudleid = "";
            // Rows 2 and 5 give "2,5". With no rows the result is "0", whereas
            // B_Admin.GetPurvieList returns "" in that case.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (Moudleid == "")
                    {
                        Moudleid = dt.Rows[i][0].ToString();
                    }
                    else
                    {
                        Moudleid = Moudleid + "," + dt.Rows[i][0].ToString();
                    }

                }
            }
            else
                Moudleid = "0";
            return Moudleid;
        }
        public void upModeuleInRole(string RoleID, string ModuleID)
        {
            da.upModeuleInRole(RoleID, ModuleID);
        }

    }
}
