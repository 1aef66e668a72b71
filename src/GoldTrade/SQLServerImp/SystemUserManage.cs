/*
 * Keeps back-office users, departments, modules and roles, and the links from roles to modules,
 * sites and game servers. Single rows go through the Table helpers, and filtered statements go
 * through Sql or Connection. A role is saved as its RoleInfo row followed by its relation rows.
 * Updating a role deletes all three kinds of relation rows and inserts the given ones again, so
 * the lists passed in must be complete. Departments form a tree by code prefix. Nothing here opens
 * a transaction, so when a step fails, the steps before it stay applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SystemUserManage
    {
        /// <summary>
        /// The role row is inserted first, and its relations only after that succeeds. If a
        /// relation insert fails, the method returns false with the role and the earlier relations
        /// still stored.
        /// </summary>
        public bool AddRole(RoleInfo m_RoleInfo, IList<RoleModuleRelation> roleModuleRelation, IList<RoleSiteRaletion> roleSiteRaletion, IList<RoleGameServerRelation> roleGameServerRelation)
        {
            if (!Table.Insert(m_RoleInfo)) return false;
            return InsertRelations(roleModuleRelation, roleSiteRaletion, roleGameServerRelation);
        }

        /// <summary>
        /// For code "01" the LIKE pattern is "01%", which matches "01", "0101", "012" and any other
        /// code beginning with "01". The result is true when at least one row was deleted.
        /// </summary>
        public bool DeleteDeptInfo(DeptInfo deptinfo)
        {
            // the department and the ones below it, whose codes begin with its code
            return Connection.Execute("DELETE FROM DeptInfo WHERE Guid = @p0 OR DeptCode LIKE @p1 || '%'", deptinfo.Guid, deptinfo.DeptCode) > 0;
        }

        public bool DeleteModuleInfo(Guid m_Guid)
        {
            return Table.Delete<ModuleInfo>(m_Guid);
        }

        /// <summary>
        /// Unlinks the module from every role. A module with no links still counts as success,
        /// because zero deleted rows passes the &gt;= 0 test.
        /// </summary>
        public bool DeleteRelationByModuleGuid(Guid m_guid)
        {
            return Connection.Execute("DELETE FROM RoleModuleRelation WHERE GuidModule = @p0", m_guid) >= 0;
        }

        /// <summary>
        /// Each link table is cleared of these roles before the RoleInfo rows are deleted, so no
        /// link is left pointing at a removed role. The result reflects only the RoleInfo delete:
        /// true when at least one role row went.
        /// </summary>
        public bool DeleteRole(List<Guid> m_Guid)
        {
            // Table names come from this fixed array and are joined into the SQL text. The role
            // Guids go through Sql.List as the IN list.
            foreach (string table in new string[] { "RoleModuleRelation", "RoleSiteRaletion", "RoleGameServerRelation", "UserRoleRelation" })
                new Sql().List("GuidRole IN ({0})", m_Guid).Execute("DELETE FROM " + table);
            return new Sql().List("Guid IN ({0})", m_Guid).Execute("DELETE FROM RoleInfo") > 0;
        }
        /// <summary>
        /// Deletes only the RoleInfo row. Unlike the list overload, it leaves the role's relation
        /// and user rows in place.
        /// </summary>
        public bool DeleteRole(Guid m_Guid)
        {
            return Table.Delete<RoleInfo>(m_Guid);
        }

        public void DeleteUserLoginCheck(Guid Guid)
        {
            Connection.Execute("DELETE FROM SysUserLoginCheck WHERE UserInfoGuid = @p0", Guid);
        }

        public bool DeleteUserRoleRelation(Guid Guid)
        {
            return Table.Delete<UserRoleRelation>(Guid);
        }

        public bool DeleteUserSystemInfo(Guid Guid)
        {
            return Table.Delete<UserSystemInfo>(Guid);
        }
        /// <summary>
        /// True when at least one of the listed users was deleted.
        /// </summary>
        public bool DeleteUserSystemInfo(List<Guid> Guid)
        {
            return new Sql().List("Guid IN ({0})", Guid).Execute("DELETE FROM UserSystemInfo") > 0;
        }

        public string GetPassWordByUserEmail(string userEmail, string username, string webSiteMark, int num)
        {
            // the web user of that site, name and e-mail gets the number as new password, salted as
            // the web users' passwords are
            object guid = Connection.Scalar("SELECT l.Guid FROM UserWebLogin l JOIN UserWebInfo i ON i.GuidUser = l.Guid"
                + " WHERE l.WebSiteMark = @p0 AND l.Username = @p1 AND i.Email = @p2", webSiteMark, username, userEmail);
            // If no web login matches site, name and e-mail together, nothing is changed and null
            // is returned.
            if (guid == null) return null;
            // The salt is the hundredths of a second of the current time, two digits, so it takes
            // one of 100 values. For example, at 07.43 seconds the salt is "43".
            string password = num.ToString(), salt = DateTime.Now.ToString("ff");
            // The salt comes before the password in the hashed ASCII text. For num 123456 and salt
            // "43" the input is "43123456".
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(salt + password));
            // The stored value is the 32 lower-case hex digits of the MD5 hash, a colon, then the
            // salt. Keeping the salt after the colon lets the same hash be recomputed from a typed
            // password.
            Connection.Execute("UPDATE UserWebLogin SET Password = @p0 WHERE Guid = @p1", BitConverter.ToString(hash).Replace("-", "").ToLower() + ":" + salt, guid);
            // The plain number goes back to the caller, and only its hash is stored.
            return password;
        }

        public bool InsertDeptInfo(DeptInfo deptinfo)
        {
            return Table.Insert(deptinfo);
        }

        public bool InsertModuleInfo(ModuleInfo m_ModuleInfo)
        {
            return Table.Insert(m_ModuleInfo);
        }

        public bool InsertRoleGameServerRelation(RoleGameServerRelation info)
        {
            return Table.Insert(info);
        }

        public bool InsertRoleModuleRelation(RoleModuleRelation info)
        {
            return Table.Insert(info);
        }

        public bool InsertRoleSiteRaletion(RoleSiteRaletion info)
        {
            return Table.Insert(info);
        }

        /// <summary>
        /// Turns the insert's success into 1 and its failure into 0.
        /// </summary>
        public int InsertUserLoginCheck(SysUserLoginCheck loginCheck)
        {
            return Table.Insert(loginCheck) ? 1 : 0;
        }

        public bool InsertUserRoleRelation(UserRoleRelation userRoleRelation)
        {
            return Table.Insert(userRoleRelation);
        }

        public bool InsertUserSystemInfo(UserSystemInfo UserInfo)
        {
            return Table.Insert(UserInfo);
        }

        public DataSet SelectDeptInfoList(Hashtable DeptCode)
        {
            return Table.List<DeptInfo>(DeptCode);
        }
        /// <summary>
        /// The department of the code and those below it (whose codes start with it).
        /// </summary>
        public DataSet SelectDeptInfoList(string DeptCode)
        {
            // An empty code makes the pattern "%", which matches every department.
            return DAL.Database.Connection.Query("SELECT * FROM DeptInfo WHERE DeptCode LIKE @p0 || '%'", DeptCode);
        }

        public DataSet SelectModuleInfoList(Hashtable ht)
        {
            return Table.List<ModuleInfo>(ht);
        }

        public DataSet SelectRoleGameServerList(Guid roleguid)
        {
            return Table.List<RoleGameServerRelation>(new Hashtable { { "GuidRole", roleguid } });
        }

        public DataSet SelectRoleGetModuleList(Guid roleguid)
        {
            // Only modules linked to the role come back, through the join. A module linked twice
            // appears twice.
            return Connection.Query("SELECT m.* FROM ModuleInfo m JOIN RoleModuleRelation r ON r.GuidModule = m.Guid WHERE r.GuidRole = @p0", roleguid);
        }

        public List<Guid> SelectRoleGuidByGameServerCode(string gameservercode)
        {
            // DISTINCT returns each role once, even if it holds the server through several rows.
            return Guids(Connection.Query("SELECT DISTINCT GuidRole FROM RoleGameServerRelation WHERE GameServerCode = @p0", gameservercode));
        }

        public List<Guid> SelectRoleGuidByModule(Guid moduleGuid)
        {
            // DISTINCT returns each role once, even if it is linked to the module more than once.
            return Guids(Connection.Query("SELECT DISTINCT GuidRole FROM RoleModuleRelation WHERE GuidModule = @p0", moduleGuid));
        }

        public RoleInfo SelectRoleInfo(Guid m_Guid)
        {
            return Table.Select<RoleInfo>(m_Guid);
        }

        public DataSet SelectRoleInfoList(Hashtable selectguidlist)
        {
            return Table.List<RoleInfo>(selectguidlist);
        }
        /// <summary>
        /// The roles of the given departments.
        /// </summary>
        public DataSet SelectRoleInfoList(List<Guid> selectguidlist)
        {
            Hashtable where = new Hashtable();
            where["GuidDept"] = selectguidlist;
            return Table.List<RoleInfo>(where);
        }

        public DataSet SelectRoleModuleList(Guid roleguid)
        {
            return Table.List<RoleModuleRelation>(new Hashtable { { "GuidRole", roleguid } });
        }

        public DataSet SelectRoleWebSiteList(Guid roleguid)
        {
            return Table.List<RoleSiteRaletion>(new Hashtable { { "GuidRole", roleguid } });
        }

        public DataSet SelectUserByDeptList(IList<Guid> guidlist)
        {
            return new Sql().In("GuidDept", guidlist).Set("SELECT * FROM UserSystemInfo");
        }
        /// <summary>
        /// The cast makes the call bind to the IList overload. Without it, overload resolution
        /// picks this List overload again and the method calls itself.
        /// </summary>
        public DataSet SelectUserByDeptList(List<Guid> guidlist)
        {
            return SelectUserByDeptList((IList<Guid>)guidlist);
        }

        public DataSet SelectUserLoginCheck(Hashtable parms)
        {
            return Table.List<SysUserLoginCheck>(parms);
        }

        public IList<UserRoleRelation> SelectUserRoleRelation(Guid Guid)
        {
            return Table.Rows<UserRoleRelation>(Table.List<UserRoleRelation>(new Hashtable { { "GuidUser", Guid } }).Tables[0]);
        }

        public UserSystemInfo SelectUserSystemInfo(Guid userguid)
        {
            return Table.Select<UserSystemInfo>(userguid);
        }

        public DataSet SelectUserSystemInfoList(Hashtable ht)
        {
            return Table.List<UserSystemInfo>(ht);
        }

        public DataSet SelectViewRoleGameServerRelation(Hashtable ht)
        {
            return new Sql().Equal(ht).Set("SELECT * FROM ViewRoleGameServerRelation");
        }

        public DataSet SelectViewRoleSiteRaletion(Hashtable ht)
        {
            return new Sql().Equal(ht).Set("SELECT * FROM ViewRoleSiteRaletion");
        }

        public DataSet SelectViewUserRoleRelation(Hashtable ht)
        {
            return new Sql().Equal(ht).Set("SELECT * FROM ViewUserRoleRelation");
        }

        public bool UpdateDeptInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<DeptInfo>(ht, Guid);
        }

        public bool UpdateModuleInfo(Hashtable ht, Guid moduleguid)
        {
            return Table.Update<ModuleInfo>(ht, moduleguid);
        }

        /// <summary>
        /// Replaces rather than merges. Once the RoleInfo row is updated, every module, site and
        /// server link of the role is deleted and the given lists are inserted. A link missing from
        /// the lists is lost, and a null list clears that kind of link. User-role rows are not
        /// touched.
        /// </summary>
        public bool UpdateRole(RoleInfo m_RoleInfo, IList<RoleModuleRelation> roleModuleRelation, IList<RoleSiteRaletion> roleSiteRaletion, IList<RoleGameServerRelation> roleGameServerRelation)
        {
            // A failed role update returns before any relation is deleted.
            if (!Table.Update(m_RoleInfo)) return false;
            foreach (string table in new string[] { "RoleModuleRelation", "RoleSiteRaletion", "RoleGameServerRelation" })
                Connection.Execute("DELETE FROM " + table + " WHERE GuidRole = @p0", m_RoleInfo.Guid);
            return InsertRelations(roleModuleRelation, roleSiteRaletion, roleGameServerRelation);
        }

        public bool UpdateRoleByGameServerCode(string gameservercode, List<Guid> gameservercodeguids)
        {
            // the given roles, and only they, hold the server
            Connection.Execute("DELETE FROM RoleGameServerRelation WHERE GameServerCode = @p0", gameservercode);
            foreach (Guid role in gameservercodeguids)
                if (!Table.Insert(new RoleGameServerRelation { Guid = System.Guid.NewGuid(), GuidRole = role, GameServerCode = gameservercode })) return false;
            return true;
        }

        public int UpdateUserLoginCheck(Hashtable ht, Guid userGuid)
        {
            return new Sql().And("UserInfoGuid = {0}", userGuid).Update("SysUserLoginCheck", ht);
        }

        public bool UpdateUserSystemInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<UserSystemInfo>(ht, Guid);
        }

        /// <summary>
        /// Gathers modules, then sites, then servers into one list, skipping null lists, and
        /// inserts them in that order. It returns false at the first failure, keeping the rows
        /// inserted before it. It returns true when there are no relations at all.
        /// </summary>
        private static bool InsertRelations(IList<RoleModuleRelation> modules, IList<RoleSiteRaletion> sites, IList<RoleGameServerRelation> servers)
        {
            List<object> relations = new List<object>();
            if (modules != null) foreach (object r in modules) relations.Add(r);
            if (sites != null) foreach (object r in sites) relations.Add(r);
            if (servers != null) foreach (object r in servers) relations.Add(r);
            foreach (object r in relations)
                if (!Table.Insert(r)) return false;
            return true;
        }

        private static List<Guid> Guids(DataSet ds)
        {
            List<Guid> list = new List<Guid>();
            // Reads the first column of each row as a Guid. The unboxing cast needs the column to
            // hold Guid values; a string there throws InvalidCastException.
            foreach (DataRow row in ds.Tables[0].Rows) list.Add((Guid)row[0]);
            return list;
        }
    }
}
