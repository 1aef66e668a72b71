/*
 * Implements the business rules for system accounts, departments, roles and modules on top of the
 * DAL.SysUserManage data layer. Most write methods share one scope check. When an operator SysUser
 * is passed, its department is looked up in the cached CacheManager.DeptNodeList tree, and the
 * target department must be the operator's own or be found by DeptNode.Contains among that node's
 * children. A null operator skips the check. Reads turn DataSet rows into model objects, mapping
 * DBNull to empty, zero or minimum values. Login runs GetUserInfo, then FillUser, then the
 * login-check records, and department and role writes also update CacheManager when
 * Common.RunAtForm is set.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using Model;
using static BLL.DAL;
using Entity;
using Common;
using Entity.Extend;

namespace BLL.Sys
{
    /// <summary>
    /// All members are static, and the nested Dept, Role and Module classes group the other entity
    /// operations; no state is shared here apart from what CacheManager holds.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Creates an account and its role links. Returns false on a duplicate user code, an
        /// out-of-scope department, an empty password, an empty role list or any failed insert.
        /// </summary>
        public static bool Add(Model.UserSystemInfo UserInfo, IList<UserRoleRelation> rolelist, SysUser user)
        {
            //验证此账号重复
            IList<UserSystemInfo> infolist = User.GetList(UserInfo.UserCode);
            // GetList returns null when the data layer gives no dataset, so only a non-empty
            // result counts as a duplicate code.
            if (infolist != null && infolist.Count > 0) return false;
            //新增操作账号的所属部门应是自己或自己下级
            if (user != null)
            {
                // The operator's own department must exist in the cached tree; if it has been
                // removed from the cache, every scoped write by that operator is refused.
                DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                if (findNode == null) { return false; }
                // Scope rule: the new account's department must equal the operator's department or
                // be found among the children of the operator's node.
                if (user.GuidDept != UserInfo.GuidDept && !DeptNode.Contains(findNode.Children, UserInfo.GuidDept)) { return false; }
            }

            // The stored password is the Common.String.MD5 hash of the given text, which is the
            // same form GetUserInfo and ChangePassword compare against.
            if (UserInfo.Password == string.Empty) { return false; }
            UserInfo.Password = global::Common.String.MD5(UserInfo.Password);
            bool result = DAL.SysUserManage.InsertUserSystemInfo(UserInfo);
            if (rolelist == null || rolelist.Count <= 0) { return false; }
            if (result)
            {
                // Role links are inserted one at a time, and the first failure stops the loop. Its
                // false is returned, and links already inserted stay in place.
                for (int i = 0; i < rolelist.Count; i++)
                {
                    result = DAL.SysUserManage.InsertUserRoleRelation(rolelist[i]);
                    if (!result)
                    {
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Updates an account and replaces all of its role links with rolelist.
        /// </summary>
        public static bool Edit(Model.UserSystemInfo UserInfo, IList<UserRoleRelation> rolelist, SysUser user)
        {
            //新增操作账号的所属部门应是自己或自己下级
            if (user != null)
            {
                DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                if (findNode == null) { return false; }
                if (user.GuidDept != UserInfo.GuidDept && !DeptNode.Contains(findNode.Children, UserInfo.GuidDept)) { return false; }
                // The account's current department is also checked, so an account outside the
                // operator's scope can't be taken over by giving it an in-scope department.
                UserSystemInfo olduser = DAL.SysUserManage.SelectUserSystemInfo(UserInfo.Guid);
                if (olduser != null && user.GuidDept != olduser.GuidDept && !DeptNode.Contains(findNode.Children, olduser.GuidDept)) { return false; }
            }

            Hashtable ht = new Hashtable();
            // A null or empty password leaves the stored hash unchanged, so editing other fields
            // doesn't require re-entering the password.
            if (UserInfo.Password != null && UserInfo.Password != string.Empty)
                ht.Add(Model.ARule.UserSystemInfo.Password, global::Common.String.MD5(UserInfo.Password));
            // Only these columns are written. CreateTime and any other columns keep their stored
            // values.
            ht.Add(Model.ARule.UserSystemInfo.Status, UserInfo.Status);
            ht.Add(Model.ARule.UserSystemInfo.UserCode, UserInfo.UserCode);
            ht.Add(Model.ARule.UserSystemInfo.Username, UserInfo.Username);
            ht.Add(Model.ARule.UserSystemInfo.GuidDept, UserInfo.GuidDept);
            bool result = DAL.SysUserManage.UpdateUserSystemInfo(ht, UserInfo.Guid);
            if (result)
            {
                // Role links are replaced rather than merged: every existing link of the account
                // is deleted by its own Guid, then each entry of rolelist is inserted.
                IList<UserRoleRelation> userrolelist = DAL.SysUserManage.SelectUserRoleRelation(UserInfo.Guid);
                for (int i = 0; i < userrolelist.Count; i++)
                {
                    result = DAL.SysUserManage.DeleteUserRoleRelation(userrolelist[i].Guid);
                    if (!result)
                    {
                        break;
                    }
                }
                for (int i = 0; i < rolelist.Count; i++)
                {
                    result = DAL.SysUserManage.InsertUserRoleRelation(rolelist[i]);
                    if (!result)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes an account together with its login-check record and role links, after the same
        /// two-department scope check that Edit uses.
        /// </summary>
        public static bool Detele(Model.UserSystemInfo UserInfo, SysUser user)
        {
            //新增操作账号的所属部门应是自己或自己下级
            if (user != null)
            {
                DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                if (findNode == null) { return false; }
                if (user.GuidDept != UserInfo.GuidDept && !DeptNode.Contains(findNode.Children, UserInfo.GuidDept)) { return false; }
                UserSystemInfo olduser = DAL.SysUserManage.SelectUserSystemInfo(UserInfo.Guid);
                if (olduser != null && user.GuidDept != olduser.GuidDept && !DeptNode.Contains(findNode.Children, olduser.GuidDept)) { return false; }
            }

            // The account row is removed first; the login-check and role-link deletions only run
            // when that succeeded.
            bool result = DAL.SysUserManage.DeleteUserSystemInfo(UserInfo.Guid);
            if (result)
            {
                DAL.SysUserManage.DeleteUserLoginCheck(UserInfo.Guid);
                IList<UserRoleRelation> userrolelist = DAL.SysUserManage.SelectUserRoleRelation(UserInfo.Guid);
                for (int i = 0; i < userrolelist.Count; i++)
                {
                    result = DAL.SysUserManage.DeleteUserRoleRelation(userrolelist[i].Guid);
                    if (!result)
                    {
                        break;
                    }
                }
                // Once the account row is gone the method reports true, whatever the role-link
                // deletions returned.
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Lists the accounts of exactly one department. When the operator is out of scope it
        /// returns an empty list, not null.
        /// </summary>
        public static IList<UserSystemInfo> GetList(Guid m_strDeptguid, SysUser user)
        {
            IList<UserSystemInfo> infolist = new List<UserSystemInfo>();
            if (user != null)
            {
                DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                if (findNode == null) { return infolist; }
                if (user.GuidDept != m_strDeptguid && !DeptNode.Contains(findNode.Children, m_strDeptguid))
                {
                    return infolist;
                }
            }
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.UserSystemInfo.GuidDept, m_strDeptguid);
            DataSet ds = DAL.SysUserManage.SelectUserSystemInfoList(ht);
            // With no dataset or no tables the empty list is returned, so callers can iterate
            // without a null check.
            if (ds == null || ds.Tables.Count <= 0) return infolist;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.UserSystemInfo info = new Model.UserSystemInfo();
                // Each nullable column falls back to a neutral value: DateTime.MinValue,
                // Guid.Empty, an empty string or a status of 0.
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidDept = dt.Rows[i]["GuidDept"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidDept"] : Guid.Empty;
                info.Password = dt.Rows[i]["Password"] != DBNull.Value ? dt.Rows[i]["Password"].ToString() : "";
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.UserCode = dt.Rows[i]["UserCode"] != DBNull.Value ? dt.Rows[i]["UserCode"].ToString() : "";
                info.Username = dt.Rows[i]["Username"] != DBNull.Value ? dt.Rows[i]["Username"].ToString() : "";
                infolist.Add(info);
            }
            // The table and dataset are disposed only on this path; the early returns above don't
            // reach it.
            dt.Dispose(); ds.Dispose();
            return infolist;
        }
        /// <summary>
        /// Lists every account visible to the operator: those in the operator's own department and
        /// in all departments below it in the cached tree.
        /// </summary>
        public static IList<UserSystemInfo> GetList(SysUser user)
        {
            IList<UserSystemInfo> infolist = new List<UserSystemInfo>();
            // Unlike the other list methods, a null operator gives null rather than an empty list.
            if (user == null) return null;
            DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
            if (findNode == null) { return infolist; }

            // A department with no children needs no list query, so it falls back to the
            // single-department overload. That overload's scope check passes because the Guid is
            // the operator's own.
            if (findNode.Children == null || findNode.Children.Count <= 0)
            {
                return GetList(findNode.Guid, user);
            }
            else
            {
                IList<DeptNode> deptlist = new List<DeptNode>();
                // GetAllDeptNodes fills deptlist by reference with the nodes under the operator's
                // children. The loop below adds each Guid once after the operator's own, so the
                // data layer receives a list with no duplicates.
                DeptNode.GetAllDeptNodes(findNode.Children, ref deptlist);
                IList<Guid> guidlist = new List<Guid>();
                guidlist.Add(findNode.Guid);
                for (int i = 0; i < deptlist.Count; i++)
                {
                    if (!guidlist.Contains(deptlist[i].Guid))
                        guidlist.Add(deptlist[i].Guid);
                }

                // One query over the whole department Guid list replaces a query per department.
                DataSet ds = DAL.SysUserManage.SelectUserByDeptList(guidlist);
                if (ds == null || ds.Tables.Count <= 0) return infolist;
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Model.UserSystemInfo info = new Model.UserSystemInfo();
                    info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.GuidDept = dt.Rows[i]["GuidDept"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidDept"] : Guid.Empty;
                    info.Password = dt.Rows[i]["Password"] != DBNull.Value ? dt.Rows[i]["Password"].ToString() : "";
                    info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                    info.UserCode = dt.Rows[i]["UserCode"] != DBNull.Value ? dt.Rows[i]["UserCode"].ToString() : "";
                    info.Username = dt.Rows[i]["Username"] != DBNull.Value ? dt.Rows[i]["Username"].ToString() : "";
                    infolist.Add(info);
                }
                dt.Dispose(); ds.Dispose();
                return infolist;
            }            
        }
        /// <summary>
        /// Reads the user-role view rows for one account, one item per role link, each carrying
        /// both account and role fields.
        /// </summary>
        public static IList<ViewUserRoleRelation> GetRoleList(Guid userguid)
        {
            IList<ViewUserRoleRelation> infolist = new List<ViewUserRoleRelation>();
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.ViewUserRoleRelation.UserGuid, userguid);
            DataSet ds = DAL.SysUserManage.SelectViewUserRoleRelation(ht);
            if (ds == null || ds.Tables.Count <= 0) return infolist;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.ViewUserRoleRelation info = new Model.ViewUserRoleRelation();
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.GuidDept = dt.Rows[i]["GuidDept"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidDept"] : Guid.Empty;
                info.Password = dt.Rows[i]["Password"] != DBNull.Value ? dt.Rows[i]["Password"].ToString() : "";
                info.RoleGuid = dt.Rows[i]["RoleGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["RoleGuid"] : Guid.Empty;
                info.RoleName = dt.Rows[i]["RoleName"] != DBNull.Value ? dt.Rows[i]["RoleName"].ToString() : "";
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.UserCode = dt.Rows[i]["UserCode"] != DBNull.Value ? dt.Rows[i]["UserCode"].ToString() : "";
                info.UserGuid = dt.Rows[i]["UserGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["UserGuid"] : Guid.Empty;
                info.Username = dt.Rows[i]["Username"] != DBNull.Value ? dt.Rows[i]["Username"].ToString() : "";
                infolist.Add(info);
            }
            dt.Dispose(); ds.Dispose();
            return infolist;
        }
        /// <summary>
        /// Looks up an account by user code and plain password for sign-in. It returns null for
        /// null, blank or unmatched input.
        /// </summary>
        public static UserSystemInfo GetUserInfo(string usercode, string password)
        {
            if (usercode == null || password == null) return null;
            // Both values are trimmed before use, so " admin " and "admin" match the same account.
            // A value that is empty after trimming returns null without a query.
            usercode = usercode.Trim();
            password = password.Trim();
            if (usercode == "" || password == "") return null;

            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.UserSystemInfo.UserCode, usercode);
            // The password is hashed and passed as a filter, so matching happens in the data
            // layer. A wrong password simply yields no rows.
            ht.Add(Model.ARule.UserSystemInfo.Password, global::Common.String.MD5(password));
            DataSet ds = DAL.SysUserManage.SelectUserSystemInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0) return null;
            DataTable dt = ds.Tables[0];
            // Only the first matching row is read; any further rows with the same code and hash
            // are ignored.
            if (dt.Rows.Count > 0)
            {
                Model.UserSystemInfo info = new Model.UserSystemInfo();
                info.CreateTime = dt.Rows[0]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[0]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
                info.GuidDept = dt.Rows[0]["GuidDept"] != DBNull.Value ? (Guid)dt.Rows[0]["GuidDept"] : Guid.Empty;
                info.Status = dt.Rows[0]["Status"] != DBNull.Value ? (int)dt.Rows[0]["Status"] : 0;
                info.UserCode = dt.Rows[0]["UserCode"] != DBNull.Value ? dt.Rows[0]["UserCode"].ToString() : "";
                info.Username = dt.Rows[0]["Username"] != DBNull.Value ? dt.Rows[0]["Username"].ToString() : "";
                info.Password = dt.Rows[0]["Password"] != DBNull.Value ? dt.Rows[0]["Password"].ToString() : string.Empty;
                dt.Dispose(); ds.Dispose();
                return info;
            }
            else { dt.Dispose(); ds.Dispose(); return null; }
        }
        /// <summary>
        /// Same lookup by user code alone, with the same trimming and first-row rule and no
        /// password filter.
        /// </summary>
        public static UserSystemInfo GetUserInfo(string usercode)
        {
            if (usercode == null) return null;
            usercode = usercode.Trim();
            if (usercode == "") return null;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.UserSystemInfo.UserCode, usercode);
            DataSet ds = DAL.SysUserManage.SelectUserSystemInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0) return null;
            DataTable dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                Model.UserSystemInfo info = new Model.UserSystemInfo();
                info.CreateTime = dt.Rows[0]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[0]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
                info.GuidDept = dt.Rows[0]["GuidDept"] != DBNull.Value ? (Guid)dt.Rows[0]["GuidDept"] : Guid.Empty;
                info.Status = dt.Rows[0]["Status"] != DBNull.Value ? (int)dt.Rows[0]["Status"] : 0;
                info.UserCode = dt.Rows[0]["UserCode"] != DBNull.Value ? dt.Rows[0]["UserCode"].ToString() : "";
                info.Username = dt.Rows[0]["Username"] != DBNull.Value ? dt.Rows[0]["Username"].ToString() : "";
                info.Password = dt.Rows[0]["Password"] != DBNull.Value ? dt.Rows[0]["Password"].ToString() : string.Empty;
                dt.Dispose(); ds.Dispose();
                return info;
            }
            else { dt.Dispose(); ds.Dispose(); return null; }
        }
        /// <summary>
        /// Loads one account by its Guid directly from the data layer, which decides what a missing
        /// account returns.
        /// </summary>
        public static UserSystemInfo GetUserInfo(Guid userguid)
        {
            return DAL.SysUserManage.SelectUserSystemInfo(userguid);
        }
        /// <summary>
        /// Lists all accounts with this exact user code, without trimming. It returns null when
        /// there is no dataset and an empty list when no row matches; Add relies on both meaning
        /// "not taken".
        /// </summary>
        public static IList<UserSystemInfo> GetList(string usercode)
        {
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.UserSystemInfo.UserCode, usercode);
            DataSet ds = DAL.SysUserManage.SelectUserSystemInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0) return null;
            IList<UserSystemInfo> infolist = new List<UserSystemInfo>();
            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.UserSystemInfo info = new Model.UserSystemInfo();
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidDept = dt.Rows[i]["GuidDept"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidDept"] : Guid.Empty;
                info.Password = dt.Rows[i]["Password"] != DBNull.Value ? dt.Rows[i]["Password"].ToString() : "";
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.UserCode = dt.Rows[i]["UserCode"] != DBNull.Value ? dt.Rows[i]["UserCode"].ToString() : "";
                info.Username = dt.Rows[i]["Username"] != DBNull.Value ? dt.Rows[i]["Username"].ToString() : "";
                infolist.Add(info);
            }
            dt.Dispose(); ds.Dispose();
            return infolist;
        }

        /// <summary>
        /// Signs in by code and password and builds the full SysUser with its role-derived access
        /// lists, or returns null when no account matches.
        /// </summary>
        public static SysUser GetUser(string usercode, string password)
        {
            UserSystemInfo userinfo = GetUserInfo(usercode, password);
            return FillUser(userinfo);
        }
        public static SysUser GetUser(Guid userguid)
        {
            UserSystemInfo userinfo = GetUserInfo(userguid);
            return FillUser(userinfo);
        }
        /// <summary>
        /// Builds a SysUser from an account row: it loads the account's role Guids, then merges
        /// each role's game-server codes, module codes and website marks into lowercase lists with
        /// no duplicates.
        /// </summary>
        private static SysUser FillUser(UserSystemInfo userinfo)
        {
            if (userinfo == null) return null;
            SysUser info = new SysUser(userinfo);
            // The role Guids come from the user-role view through Role.GetGuidUserRelation;
            // InitRole is expected to expose them as GuidRoleList, which the loop below reads.
            info.InitRole(User.Role.GetGuidUserRelation(userinfo.Guid, null));

            // The three lists are created before the no-roles return, so a user without roles
            // still gets empty lists rather than null.
            info.GameAndServerList = new List<string>();
            info.ModuleList = new List<string>();
            info.WebSiteMarkList = new List<string>();
            if (info.GuidRoleList == null || info.GuidRoleList.Count <= 0) return info;
            for (int i = 0; i < info.GuidRoleList.Count; i++)
            {
                IList<string> gameservercodelist = User.Role.GetCodeGameServerList(info.GuidRoleList[i], null);
                for (int j = 0; j < gameservercodelist.Count; j++)
                {
                    // A code holding a comma also adds its part before the first comma. For
                    // "Abc,S1" the list gains "abc" and then "abc,s1", so checks can match either
                    // the prefix alone or the full pair.
                    int indexOf = gameservercodelist[j].IndexOf(',');
                    if (indexOf > -1)
                    {
                        string server = gameservercodelist[j].Substring(0, indexOf).ToLower();
                        if (!info.GameAndServerList.Contains(server)) info.GameAndServerList.Add(server);
                    }
                    if (!info.GameAndServerList.Contains(gameservercodelist[j].ToLower()))
                        info.GameAndServerList.Add(gameservercodelist[j].ToLower());
                }
                // Module codes and website marks are merged the same way: lowercased and added
                // only if not already present, so a code shared by two roles appears once.
                IList<string> rolemodulelist = User.Role.GetCodeModulelList(info.GuidRoleList[i], null);
                for (int j = 0; j < rolemodulelist.Count; j++)
                    if (!info.ModuleList.Contains(rolemodulelist[j].ToLower()))
                        info.ModuleList.Add(rolemodulelist[j].ToLower());
                IList<string> webSiteMarkList = User.Role.GetWebSiteMarkList(info.GuidRoleList[i], null);
                for (int j = 0; j < webSiteMarkList.Count; j++)
                    if (!info.WebSiteMarkList.Contains(webSiteMarkList[j].ToLower()))
                        info.WebSiteMarkList.Add(webSiteMarkList[j].ToLower());
            }
            return info;
        }

        /// <summary>
        /// Signs in with args[0] as user code and args[1] as password. It returns the SysUser or
        /// null, and sets msg to the reason for a refusal or an expired password.
        /// </summary>
        public static SysUser Login(string[] args, ref string msg)
        {
            // Reading args[0] and args[1] assumes the array holds at least two entries.
            UserSystemInfo userinfo = GetUserInfo(args[0], args[1]);           
            List<SysUserLoginCheck> list = null;
            SysUserLoginCheck loginCheck=new SysUserLoginCheck();
            // Read on every call; bool.Parse throws when the isLoginCheck app setting is missing
            // or isn't "true" or "false".
            bool isLoginCheck = bool.Parse(System.Configuration.ConfigurationManager.AppSettings["isLoginCheck"]);
            // A status of zero or below means the account is disabled. Only a positive Status lets
            // sign-in continue.
            if (userinfo == null) { msg = "帐号或者密码错误！"; return null; }
            else if (!(userinfo.Status > 0)) { msg = "账号已被禁用！"; return null; }
            SysUser user = FillUser(userinfo);
            if (user == null) msg = "帐号或者密码错误！";
            else
            {
                if (isLoginCheck)
                {
                    list = User.GetUserLoginCheckInfo(user.Guid);
                    if (list != null && list.Count > 0)
                    {
                        // Passwords expire seven days after the last recorded change. A change
                        // stored at day 0 gives an effective date of day 7, and a login after that
                        // instant takes this branch. A missing change time reads back as
                        // DateTime.MinValue and so always counts as expired.
                        DateTime EffectiveDate = (list[0].LatestUpdatePwdTime).AddDays(7);
                        if (EffectiveDate < DateTime.Now)
                        {
                            msg = "您的密码已过期，请修改密码后登录！";
                            // An expired password still returns the user, flagged with LoginCheck
                            // and a message, so callers must test LoginCheck to send the user to a
                            // password change.
                            user.LoginCheck = true;
                            return user;
                        }
                        // The update object leaves LatestUpdatePwdTime at its default, which
                        // UpdateUserLoginCheckInfo skips, so recording a login never extends the
                        // password period.
                        loginCheck.LastLoginTime = DateTime.Now;
                        loginCheck.LoginCount = list[0].LoginCount + 1;
                        loginCheck.LoginIP = user.IP;
                        User.UpdateUserLoginCheckInfo(loginCheck, list[0].UserInfoGuid);
                    }
                    else
                    {
                        // The first login of an account creates its login-check record with a
                        // login count of 1 and a minimum password-change time.
                        loginCheck.Guid = System.Guid.NewGuid();
                        loginCheck.LastLoginTime = DateTime.Now;
                        loginCheck.LatestUpdatePwdTime = DateTime.MinValue;
                        loginCheck.LoginCount = 1;
                        loginCheck.LoginIP = user.IP;
                        loginCheck.UserInfoGuid = user.Guid;
                        User.InsertUserLoginCheckInfo(loginCheck);
                    }
                }
            }
            return user;
        }

        /// <summary>
        /// Reads login-check records, filtered to one account unless userGuid is Guid.Empty, in
        /// which case no filter is added. It returns null when no row is found.
        /// </summary>
        public static List<SysUserLoginCheck> GetUserLoginCheckInfo(Guid userGuid)
        {
            List<SysUserLoginCheck> list = new List<SysUserLoginCheck>();
            SysUserLoginCheck loginCheck;
            Hashtable parms = new Hashtable();
            if (userGuid != Guid.Empty)
                parms.Add(ARule.UserSystemLoginCheck.UserInfoGuid, userGuid);
            DataTable dt;
            DataSet ds = SysUserManage.SelectUserLoginCheck(parms);
            if (ds.Tables.Count < 0) return null;
            else dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    loginCheck = new SysUserLoginCheck();
                    // Columns are read by position: Guid, UserInfoGuid, LastLoginTime, LoginIP,
                    // LoginCount, LatestUpdatePwdTime and Remark, so the column order of the data
                    // layer's query must stay the same.
                    loginCheck.Guid = dt.Rows[i][0] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[i][0];
                    loginCheck.UserInfoGuid = dt.Rows[i][1] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[i][1];
                    // The date and count columns are parsed from their string form rather than
                    // cast, so they tolerate any column type whose text DateTime.Parse or
                    // int.Parse accepts.
                    loginCheck.LastLoginTime = dt.Rows[i][2] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(dt.Rows[i][2].ToString());
                    loginCheck.LoginIP = dt.Rows[i][3] == DBNull.Value ? string.Empty : dt.Rows[i][3].ToString();
                    loginCheck.LoginCount = dt.Rows[i][4] == DBNull.Value ? 0 : int.Parse(dt.Rows[i][4].ToString());
                    loginCheck.LatestUpdatePwdTime = dt.Rows[i][5] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(dt.Rows[i][5].ToString());
                    loginCheck.Remark = dt.Rows[i][6] == DBNull.Value ? string.Empty : dt.Rows[i][6].ToString();
                    list.Add(loginCheck);
                }
                return list;
            }
            else return null;
        }
        /// <summary>
        /// Writes only the fields of loginCheck that hold a meaningful value to the record of
        /// userGuid, and returns true when at least one row was changed.
        /// </summary>
        public static bool UpdateUserLoginCheckInfo(SysUserLoginCheck loginCheck,Guid userGuid)
        {
            int flag = 0;
            Hashtable ht = new Hashtable();
            if (loginCheck != null)
            {
                // Default password-change times are skipped, whether .NET's minimum or the
                // database's own minimum datetime, so a partially filled object can't overwrite
                // the stored change time.
                if (loginCheck.LatestUpdatePwdTime != DateTime.Parse("1753-1-1 0:00:00") && loginCheck.LatestUpdatePwdTime!=DateTime.MinValue)
                    ht.Add(ARule.UserSystemLoginCheck.LatestUpdatePwdTime, loginCheck.LatestUpdatePwdTime);
                // A login count of zero or less is treated as "not set" and left out.
                if (loginCheck.LoginCount > 0)
                    ht.Add(ARule.UserSystemLoginCheck.LoginCount, loginCheck.LoginCount);
                if (loginCheck.LastLoginTime != DateTime.MinValue && loginCheck.LastLoginTime != null)
                    ht.Add(ARule.UserSystemLoginCheck.LastLoginTime, loginCheck.LastLoginTime);
                // An empty or null IP is left out, so the stored IP stays as it was.
                if (loginCheck.LoginIP != string.Empty && loginCheck.LoginIP!=null)
                    ht.Add(ARule.UserSystemLoginCheck.LoginIP, loginCheck.LoginIP);
                flag = SysUserManage.UpdateUserLoginCheck(ht, userGuid);
                return flag > 0;
            }
            else return false;
        }
        /// <summary>
        /// Marks the account's password as changed now, restarting the seven-day window that Login
        /// checks. Guid.Empty returns false without touching the data layer.
        /// </summary>
        public static bool UpdateUserLoginCheckInfo(Guid userGuid)
        {
            int flag = 0;
            Hashtable ht = new Hashtable();
            if (userGuid != Guid.Empty)
            {
                ht.Add(ARule.UserSystemLoginCheck.LatestUpdatePwdTime, DateTime.Now);
                return SysUserManage.UpdateUserLoginCheck(ht, userGuid) > 0;
            }
            else return false;
        }
        /// <summary>
        /// Inserts a login-check record and reports success when the data layer returns a positive
        /// count.
        /// </summary>
        public static bool InsertUserLoginCheckInfo(SysUserLoginCheck loginCheck)
        {
            int flag = 0;
            flag = SysUserManage.InsertUserLoginCheck(loginCheck);
            return flag > 0;
        }

        /// <summary>
        /// Changes a password after verifying the old one. It returns 0 for an unknown account, -1
        /// for a wrong old password, 1 on success and -2 when the update fails.
        /// </summary>
        public static int ChangePassword(Guid userguid, string oldpassword, string newpassword)
        {
            UserSystemInfo userinfo = DAL.SysUserManage.SelectUserSystemInfo(userguid);
            if (userinfo == null) return 0;
            // The old password is checked by hashing it and comparing it with the stored hash.
            // Neither value is trimmed here, unlike in GetUserInfo.
            if (userinfo.Password != global::Common.String.MD5(oldpassword)) return -1;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.UserSystemInfo.Password, global::Common.String.MD5(newpassword));
            return DAL.SysUserManage.UpdateUserSystemInfo(ht, userguid) ? 1 : -2;
        }

        /// <summary>
        /// Department operations that keep the database and, when Common.RunAtForm is set, the
        /// CacheManager department cache in step.
        /// </summary>
        public class Dept
        {
            public static bool Add(Model.DeptInfo deptinfo, SysUser user)
            {
                if (user != null)
                {
                    DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                    if (findNode == null) { return false; }
                    // A new department's code must begin with the operator's department code. With
                    // an operator code of "01", "0103" passes and "0201" returns false.
                    if (deptinfo.DeptCode.IndexOf(findNode.DeptCode) != 0) { return false; }
                }
                if (DAL.SysUserManage.InsertDeptInfo(deptinfo))
                {
                    // The cache is only updated after a successful insert and only when
                    // Common.RunAtForm is set; otherwise the cached tree keeps its old contents.
                    if (Common.RunAtForm)
                        CacheManager.DeptInsert(deptinfo);
                    return true;
                }
                else return false;
            }

            /// <summary>
            /// Updates a department's code, name and status. The operator must pass both the
            /// code-prefix rule and the tree rule on the department's Guid.
            /// </summary>
            public static bool Edit(Model.DeptInfo deptinfo, SysUser user)
            {
                //新增操作账号的所属部门应是自己或自己下级
                if (user != null)
                {
                    DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                    if (findNode == null) { return false; }
                    if (deptinfo.DeptCode.IndexOf(findNode.DeptCode) != 0) { return false; }
                    if (user.GuidDept != deptinfo.Guid && !DeptNode.Contains(findNode.Children, deptinfo.Guid)) { return false; }
                }

                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.DeptInfo.DeptCode, deptinfo.DeptCode);
                ht.Add(Model.ARule.DeptInfo.DeptName, deptinfo.DeptName);
                ht.Add(Model.ARule.DeptInfo.Status, deptinfo.Status);
                if (DAL.SysUserManage.UpdateDeptInfo(ht, deptinfo.Guid))
                {
                    if (Common.RunAtForm)
                        CacheManager.DeptUpdate(deptinfo);
                    return true;
                }
                else return false;
            }
            /// <summary>
            /// 删除部门同时删除下属人员账号信息
            /// </summary>
            public static bool Delete(Model.DeptInfo deptinfo, SysUser user)
            {
                // A null department returns false before any scope check or query.
                if (deptinfo == null) return false;
                //删除操作账号的所属部门应是自己或自己下级
                if (user != null)
                {
                    DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                    if (findNode == null) { return false; }
                    if (user.GuidDept != deptinfo.Guid && !DeptNode.Contains(findNode.Children, deptinfo.Guid)) { return false; }
                }

                // Collects the Guids of the departments returned for this department code; these
                // are the departments whose accounts and roles are removed below.
                DataSet ds = DAL.SysUserManage.SelectDeptInfoList(deptinfo.DeptCode);
                List<Guid> selectguidlist = new List<Guid>();
                DataTable dt = null;
                if (ds != null) dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    selectguidlist.Add(dt.Rows[i]["Guid"] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[i]["Guid"]);
                }
                // When the code matches no department the method returns false and deletes
                // nothing.
                if (selectguidlist != null && selectguidlist.Count > 0)
                {
                    ds = DAL.SysUserManage.SelectUserByDeptList(selectguidlist);
                    DataTable dt2 = null;
                    List<Guid> guidlist = new List<Guid>();
                    if (ds != null) dt2 = ds.Tables[0];
                    for (int i = 0; i < dt2.Rows.Count; i++)
                    {
                        guidlist.Add(dt2.Rows[i]["Guid"] == DBNull.Value ? Guid.Empty : (Guid)dt2.Rows[i]["Guid"]);
                    }
                    if (guidlist != null && guidlist.Count > 0)
                    {
                        //删除部门下管理员
                        bool flag = DAL.SysUserManage.DeleteUserSystemInfo(guidlist);
                        if (!flag)
                        {
                            return false;
                        }
                    }

                    //删除部门下的角色
                    ds = DAL.SysUserManage.SelectRoleInfoList(selectguidlist);
                    DataTable dt3 = null;
                    if (ds != null) dt3 = ds.Tables[0];
                    List<Guid> roleguidlist = new List<Guid>();
                    for (int i = 0; i < dt3.Rows.Count; i++)
                    {
                        roleguidlist.Add(dt3.Rows[i]["Guid"] == DBNull.Value ? Guid.Empty : (Guid)dt3.Rows[i]["Guid"]);
                    }
                    if (roleguidlist != null && roleguidlist.Count > 0)
                    {
                        if (!DAL.SysUserManage.DeleteRole(roleguidlist))
                            return false;
                        if (Common.RunAtForm)
                        {
                            for (int i = 0; i < roleguidlist.Count; i++)
                                CacheManager.RoleRemove(roleguidlist[i]);
                        }
                    }

                    // The department row itself is deleted last, after its accounts and roles, and
                    // is then removed from the cache.
                    if (DAL.SysUserManage.DeleteDeptInfo(deptinfo))
                    {
                        if (Common.RunAtForm)
                            CacheManager.DeptRemove(deptinfo.Guid);
                        return true;
                    }
                    else return false;
                }
                else return false;
            }

            /// <summary>
            /// Returns the whole cached department list; the deptcode argument doesn't filter it.
            /// </summary>
            public static IList<Model.DeptInfo> GetList(string deptcode)
            {
                return CacheManager.DeptList;
            }

            /// <summary>
            /// Returns the cached department tree that the scope checks throughout this class walk.
            /// </summary>
            public static IList<DeptNode> GetNodeList()
            {
                return CacheManager.DeptNodeList;
            }
        }
        /// <summary>
        /// Role operations: scoped writes that keep CacheManager's role list in step, plus reads of
        /// a role's module, website and game-server links.
        /// </summary>
        public class Role
        {
            public static bool Add(Model.RoleInfo m_RoleInfo, IList<RoleModuleRelation> roleModuleRelation
                , IList<RoleSiteRaletion> roleSiteRaletion
                , IList<RoleGameServerRelation> roleGameServerRelation, SysUser user)
            {
                if (user != null)
                {
                    DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                    if (findNode == null) { return false; }
                    if (user.GuidDept != m_RoleInfo.GuidDept && !DeptNode.Contains(findNode.Children, m_RoleInfo.GuidDept)) { return false; }
                }

                // The role and its three relation lists are written in a single data-layer call,
                // and the cache is updated only when that call succeeds.
                if (DAL.SysUserManage.AddRole(m_RoleInfo, roleModuleRelation, roleSiteRaletion, roleGameServerRelation))
                {
                    if (Common.RunAtForm)
                        CacheManager.RoleInsert(m_RoleInfo);
                    return true;
                }
                else return false;
            }

            public static bool Edit(Model.RoleInfo m_RoleInfo, IList<RoleModuleRelation> roleModuleRelation
                , IList<RoleSiteRaletion> roleSiteRaletion
                , IList<RoleGameServerRelation> roleGameServerRelation, SysUser user)
            {
                if (user != null)
                {
                    DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                    if (findNode == null) { return false; }
                    if (user.GuidDept != m_RoleInfo.GuidDept && !DeptNode.Contains(findNode.Children, m_RoleInfo.GuidDept)) { return false; }
                    // As with accounts, both the role's new department and its currently stored
                    // department must be in the operator's scope.
                    Model.RoleInfo oldrole = DAL.SysUserManage.SelectRoleInfo(m_RoleInfo.Guid);
                    if (oldrole != null && user.GuidDept != oldrole.GuidDept && !DeptNode.Contains(findNode.Children, oldrole.GuidDept)) { return false; }
                }

                if (DAL.SysUserManage.UpdateRole(m_RoleInfo, roleModuleRelation, roleSiteRaletion, roleGameServerRelation))
                {
                    if (Common.RunAtForm)
                        CacheManager.RoleUpdate(m_RoleInfo);
                    return true;
                }
                else return false;
            }

            public static bool Delete(Guid m_Guid, SysUser user)
            {
                // The stored role is loaded first so the scope check uses its recorded department;
                // an unknown Guid returns false.
                Model.RoleInfo roleinfo = DAL.SysUserManage.SelectRoleInfo(m_Guid);
                if (roleinfo == null) return false;
                if (user != null)
                {
                    DeptNode findNode = DeptNode.FindNode(CacheManager.DeptNodeList, user.GuidDept);
                    if (findNode == null) { return false; }
                    if (user.GuidDept != roleinfo.GuidDept && !DeptNode.Contains(findNode.Children, roleinfo.GuidDept)) { return false; }
                }

                if (DAL.SysUserManage.DeleteRole(m_Guid))
                {
                    if (Common.RunAtForm)
                        CacheManager.RoleRemove(m_Guid);
                    return true;
                }
                else return false;
            }

            /// <summary>
            /// Returns the cached role list, not a fresh database read.
            /// </summary>
            public static IList<Model.RoleInfo> GetAllList()
            {
                return CacheManager.RoleList;
            }

            /// <summary>
            /// Inserts one game-server link directly, with no scope check or cache update.
            /// </summary>
            public static bool AddRoleGameServerInfo(RoleGameServerRelation info, SysUser user)
            {
                return DAL.SysUserManage.InsertRoleGameServerRelation(info);
            }

            public static List<Guid> SelectRoleGuidByGameServerCode(string gameservercode)
            {
                return DAL.SysUserManage.SelectRoleGuidByGameServerCode(gameservercode);
            }

            public static bool AddRoleSiteInfo(RoleSiteRaletion info, SysUser user)
            {
                return DAL.SysUserManage.InsertRoleSiteRaletion(info);
            }

            public static bool AddRoleModuleInfo(RoleModuleRelation info, SysUser user)
            {
                return DAL.SysUserManage.InsertRoleModuleRelation(info);
            }

            /// <summary>
            /// Returns the module codes linked to a role, skipping rows whose code is DBNull;
            /// FillUser merges these into ModuleList.
            /// </summary>
            public static IList<string> GetCodeModulelList(Guid roleguid, SysUser user)
            {
                IList<string> infolist = new List<string>();
                DataSet ds = DAL.SysUserManage.SelectRoleGetModuleList(roleguid);
                if (ds == null || ds.Tables.Count <= 0) return infolist;
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"] == DBNull.Value) continue;
                    infolist.Add(dt.Rows[i]["Code"].ToString());
                }
                dt.Dispose(); ds.Dispose();
                return infolist;
            }
            /// <summary>
            /// Returns the raw game-server codes of a role from the role/game-server view. Comma
            /// splitting and lowercasing happen in FillUser.
            /// </summary>
            public static IList<string> GetCodeGameServerList(Guid roleguid, SysUser user)
            {
                IList<string> infolist = new List<string>();
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.ViewRoleGameServerRelation.RoleGuid, roleguid);
                DataSet ds = DAL.SysUserManage.SelectViewRoleGameServerRelation(ht);
                if (ds == null || ds.Tables.Count <= 0) return infolist;
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["GameServerCode"] == DBNull.Value) continue;
                    infolist.Add(dt.Rows[i]["GameServerCode"].ToString());
                }
                dt.Dispose(); ds.Dispose();
                return infolist;
            }

            /// <summary>
            /// Returns the website marks linked to a role, skipping DBNull rows.
            /// </summary>
            public static IList<string> GetWebSiteMarkList(Guid roleguid, SysUser user)
            {
                IList<string> infolist = new List<string>();
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.ViewRoleSiteRaletion.RoleGuid, roleguid);
                DataSet ds = DAL.SysUserManage.SelectViewRoleSiteRaletion(ht);
                if (ds == null || ds.Tables.Count <= 0) return infolist;
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["WebSiteMark"] == DBNull.Value) continue;
                    infolist.Add(dt.Rows[i]["WebSiteMark"].ToString());
                }
                dt.Dispose(); ds.Dispose();
                return infolist;
            }

            /// <summary>
            /// Returns the role Guids linked to an account through the user-role view; FillUser
            /// passes them to InitRole.
            /// </summary>
            public static IList<Guid> GetGuidUserRelation(Guid userguid, SysUser user)
            {
                IList<Guid> infolist = new List<Guid>();
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.ViewUserRoleRelation.UserGuid, userguid);
                DataSet ds = DAL.SysUserManage.SelectViewUserRoleRelation(ht);
                if (ds == null || ds.Tables.Count <= 0) return infolist;
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["RoleGuid"] == DBNull.Value) continue;
                    infolist.Add((Guid)dt.Rows[i]["RoleGuid"]);
                }
                dt.Dispose(); ds.Dispose();
                return infolist;
            }

            /// <summary>
            /// Reads a role's game-server link rows. Unlike the code lists above, it returns null,
            /// not an empty list, when there is no dataset or no table.
            /// </summary>
            public static IList<RoleGameServerRelation> GetRoleGameServerList(Guid roleguid, SysUser user)
            {
                DataSet ds = DAL.SysUserManage.SelectRoleGameServerList(roleguid);
                if (ds == null || ds.Tables == null || ds.Tables.Count <= 0) return null;
                DataTable dt = ds.Tables[0];
                IList<RoleGameServerRelation> infolist = new List<RoleGameServerRelation>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Model.RoleGameServerRelation info = new Model.RoleGameServerRelation();
                    info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.GuidRole = dt.Rows[i]["GuidRole"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidRole"] : Guid.Empty;
                    infolist.Add(info);
                }

                return infolist;
            }
            /// <summary>
            /// Reads a role's website link rows, returning null when there is no dataset or no
            /// table.
            /// </summary>
            public static IList<RoleSiteRaletion> GetRoleSiteList(Guid roleguid, SysUser user)
            {
                DataSet ds = DAL.SysUserManage.SelectRoleWebSiteList(roleguid);
                if (ds == null || ds.Tables == null || ds.Tables.Count <= 0) return null;
                DataTable dt = ds.Tables[0];
                IList<RoleSiteRaletion> infolist = new List<RoleSiteRaletion>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Model.RoleSiteRaletion info = new Model.RoleSiteRaletion();
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.GuidRole = dt.Rows[i]["GuidRole"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidRole"] : Guid.Empty;
                    info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                    infolist.Add(info);
                }

                return infolist;
            }
            /// <summary>
            /// Reads a role's module link rows, returning null when there is no dataset or no
            /// table.
            /// </summary>
            public static IList<RoleModuleRelation> GetRoleModuleList(Guid roleguid, SysUser user)
            {
                DataSet ds = DAL.SysUserManage.SelectRoleModuleList(roleguid);
                if (ds == null || ds.Tables == null || ds.Tables.Count <= 0) return null;
                DataTable dt = ds.Tables[0];
                IList<RoleModuleRelation> infolist = new List<RoleModuleRelation>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Model.RoleModuleRelation info = new Model.RoleModuleRelation();
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.GuidModule = dt.Rows[i]["GuidModule"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidModule"] : Guid.Empty;
                    info.GuidRole = dt.Rows[i]["GuidRole"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidRole"] : Guid.Empty;
                    infolist.Add(info);
                }

                return infolist;
            }
        }

        /// <summary>
        /// Module operations; each successful write raises Trigger.SysModuleChanageCall so that
        /// listeners can react to the change.
        /// </summary>
        public class Module
        {
            public static bool Add(Model.ModuleInfo m_ModuleInfo)
            {
                bool flag = DAL.SysUserManage.InsertModuleInfo(m_ModuleInfo);
                if (flag)
                    Trigger.SysModuleChanageCall(BLL.Event.EventType.Add, m_ModuleInfo);
                return flag;
            }
            public static bool Edit(Model.ModuleInfo info, Guid moduleguid)
            {
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.ModuleInfo.Code, info.Code);
                ht.Add(Model.ARule.ModuleInfo.Name, info.Name);
                ht.Add(Model.ARule.ModuleInfo.Status, info.Status);
                bool flag = DAL.SysUserManage.UpdateModuleInfo(ht, moduleguid);
                if (flag)
                {
                    // The edit event carries the edited module info, while the update itself is
                    // keyed by the separate moduleguid.
                    Trigger.SysModuleChanageCall(BLL.Event.EventType.Edit, info);
                }
                return flag;
            }

            public static bool Delete(Guid m_Guid)
            {
                bool flag = DAL.SysUserManage.DeleteModuleInfo(m_Guid);
                // The remove event carries only the module Guid, not a ModuleInfo, so handlers
                // must accept both payload types.
                if (flag) Trigger.SysModuleChanageCall(BLL.Event.EventType.Remove, m_Guid);
                return flag;
            }

            /// <summary>
            /// Loads every module with an empty filter, mapping DBNull to empty, zero or minimum
            /// values.
            /// </summary>
            public static IList<Model.ModuleInfo> GetAllModuleList()
            {
                IList<Model.ModuleInfo> infolist = new List<Model.ModuleInfo>();
                Hashtable ht = new Hashtable();
                DataSet ds = DAL.SysUserManage.SelectModuleInfoList(ht);
                if (ds == null || ds.Tables.Count <= 0) return infolist;
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Model.ModuleInfo info = new Model.ModuleInfo();
                    info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                    info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.Name = dt.Rows[i]["Name"] != DBNull.Value ? dt.Rows[i]["Name"].ToString() : "";
                    info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                    infolist.Add(info);
                }
                dt.Dispose(); ds.Dispose();
                return infolist;

            }
            public static List<Guid> SelectRoleGuidByModule(Guid moduleGuid)
            {
                return DAL.SysUserManage.SelectRoleGuidByModule(moduleGuid);
            }
            public static bool DeleteRelationByModuleGuid(Guid m_guid)
            {
                return DAL.SysUserManage.DeleteRelationByModuleGuid(m_guid);
            }
            /// <summary>
            /// Returns true when at least one module already has this code, and false when none
            /// does or no table comes back.
            /// </summary>
            public static bool CheckModuleCodeIsUsefull(string code)
            {
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.ModuleInfo.Code, code);
                DataSet ds = DAL.SysUserManage.SelectModuleInfoList(ht);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                    return true;
                else return false;

            }
        }
    }
}
