/*
 * Business rules for administrator accounts. Most calls are handed on to one D_Admin object held
 * in a field. The password paths remove single quotes and hash with GetStrByMd5Base64 before
 * calling that object, so creation, password change and login all work with the same hashed form.
 * A successful login loads the account by name, compares hashes, and writes a "xhhqzx" cookie
 * holding the client IP, the account name, the role's comma-separated module list from
 * GetPurvieList, the real name and the role name. It then records the login through the data
 * layer.
 */
using System;
using System.Data;
using Weldedor.DAL;
using System.Web;
using Weldedor.Model;

namespace Weldedor.Bll
{
    /// <summary>
    /// 管理员管理 通过调用DAL层完成基本功能
    /// 管理一类ＢＬＬ数据。
    /// </summary>
    public class B_Admin
    {
        /// <summary>
        /// Created with each B_Admin instance; every method except GetPurvieList goes through it.
        /// </summary>
        D_Admin da = new D_Admin();
        #region 创建修改与操作管理员
        /// <summary>
        /// 创建管理员
        /// </summary>
        public bool CreateAdmin(string[] Msg)
        {
            // Only elements 0 and 2 lose their single quotes, and element 2 is then hashed the
            // same way login hashes an entered password. A Msg with fewer than three elements
            // throws before anything is written.
            Msg[0] = Msg[0].Replace("'", "");
            Msg[2] = Msg[2].Replace("'", "");
            Msg[2] = Common.Strings.Strings.GetStrByMd5Base64(Msg[2].ToString()); //一次加密
            return da.CreateAdmin(Msg);
        }
        /// <summary>
        /// 更新管理员信息
        /// </summary>
        public bool UpdateAdmin(string[] Msg, string AdminName)
        {
            // Msg and AdminName are passed on unchanged, without the quote removal the password
            // methods apply.
            return da.UpdateAdmin(Msg, AdminName);
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public bool UpdatePwd(string oldpwd, string Newpwd, string AdminName)
        {
            // Both passwords get the same quote removal and hashing as CreateAdmin and login, so
            // the old hash can match the stored one.
            oldpwd = Common.Strings.Strings.GetStrByMd5Base64(oldpwd.Replace("'", ""));
            Newpwd = Common.Strings.Strings.GetStrByMd5Base64(Newpwd.Replace("'", ""));
            AdminName = AdminName.Replace("'", "");
            // The appended text closes a quoted name and adds a Password condition. If the data
            // layer places AdminName between single quotes, the update then matches only when the
            // old password hash also matches. For example, "admin" becomes "admin' and
            // Password='<old hash>".
            AdminName = AdminName + "' and  Password='" + oldpwd;
            return da.UpdatePwd(Newpwd, AdminName);
        }
        /// <summary>
        /// 管理员更新密码
        /// </summary>
        public bool UpdatePwd(string Newpwd, string AdminName)
        {
            // Administrator reset: there is no old-password check, so only the name limits which
            // row is updated.
            Newpwd = Common.Strings.Strings.GetStrByMd5Base64(Newpwd.Replace("'", ""));
            AdminName = AdminName.Replace("'", "");
            return da.UpdatePwd(Newpwd, AdminName);
        }


        /// <summary>
        /// 判断登录账号存在
        /// </summary>
        public bool GetCountAdmin(string AdminName)
        {
            // Quotes are doubled rather than removed, and null counts as an empty name. For
            // example, O'Neil becomes AdminName='O''Neil'. The result is inverted: true means no
            // row has this name, so it is free to use, and false means it is taken.
            if (da.GetCount("AdminName='" + (AdminName ?? "").Replace("'", "''") + "'") > 0)
                return false;
            return true;
        }
        /// <summary>
        /// 返回管理员数
        /// </summary>
        public int GetCountAdmin()
        {
            // Passes an empty condition, where the other overload passes an AdminName filter.
            return da.GetCount("");
        }
        /// <summary>
        /// 更改角色
        /// </summary>
        public bool updateRole(string RoleID, string AdminName)
        {
            // RoleID and AdminName reach the data layer without any quote handling.
            return da.UpdateRole(RoleID, AdminName);
        }
        /// <summary>
        /// 得到角色列表
        /// </summary>
        public DataTable GetRoleList()
        {
            return da.GetRole();
        }
        /// <summary>
        /// 得到所有管理员
        /// </summary>
        public DataTable GetAdminByDataTable()
        {
            return da.GetAdminByDataTable();
        }
        public bool Delete(string AdminName)
        {
            return da.Delete(AdminName);
        }
        /// <summary>
        /// 获得管理员表
        /// </summary>
        public DataRow GetAdminDataRow(string AdminName)
        {
            return da.GetAdminDataRow(AdminName);
        }


        #endregion






        /// <summary>
        /// 后台登录
        /// </summary>
        public bool login(string name, string pwd)
        {
            M_admin m = new M_admin();
            // Only the password is cleaned and hashed; the name goes to da.login as given.
            string Password = Common.Strings.Strings.GetStrByMd5Base64(pwd.Replace("'", ""));
            m = da.login(name);
            // No account with that name: return false and write no cookie.
            if (m == null)
                return false;//没有该用户

            // An ordinal, case-sensitive comparison of the two hash strings.
            if (m.Password == Password)
            {
                string MyIp = Common.Strings.Strings.GetClientIP(); //取得IP
                string MyLimit = GetPurvieList(m.RoleID.ToString()); //取得权限列表
                //将相关信息存储到Cookie中
                HttpCookie cookie = new HttpCookie("xhhqzx");
                cookie.Values.Add("IP", MyIp);//IP地址
                cookie.Values.Add("admin", HttpUtility.UrlEncode(m.AdminName));//管理员
                cookie.Values.Add("Purview", HttpUtility.UrlEncode(MyLimit));//权限ID
                cookie.Values.Add("Realadmin", HttpUtility.UrlEncode(m.UserName));//真实姓名
                cookie.Values.Add("RoleName", HttpUtility.UrlEncode(m.RoleName));//角色名
                // Needs HttpContext.Current, so login can only run inside a web request.
                HttpContext.Current.Response.AppendCookie(cookie);
                // The login record is written only after the cookie has been added, and the time
                // uses the current culture's DateTime format.
                da.updateLoginTimes(name, MyIp, DateTime.Now.ToString());
                return true;
            }
            else
            {
                return false;//没有该密码
            }
        }

        /// <summary>
        /// Joins the first column of each row from D_Role.GetAdminModuleID into one string. Rows 3,
        /// 7 and 12 give "3,7,12".
        /// </summary>
        public string GetPurvieList(string RoleID)
        {
           Weldedor.DAL.D_Role  dro = new Weldedor.DAL.D_Role();
            DataTable dt = dro.GetAdminModuleID(RoleID);
            string strLimit = "";
            // A null table, or one with no rows, gives an empty string.
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The first value is written without a leading comma; each later value gets
                    // one.
                    if (strLimit == "")
                    {
                        strLimit = dt.Rows[i][0].ToString();
                    }
                    else
                    {
                        strLimit = strLimit + "," + dt.Rows[i][0].ToString();
                    }

                }
            }

            return strLimit;
        }
    }
}
