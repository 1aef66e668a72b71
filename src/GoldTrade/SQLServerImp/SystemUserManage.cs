using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SystemUserManage
    {
        public bool AddRole(RoleInfo m_RoleInfo, IList<RoleModuleRelation> roleModuleRelation, IList<RoleSiteRaletion> roleSiteRaletion, IList<RoleGameServerRelation> roleGameServerRelation)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool DeleteDeptInfo(DeptInfo deptinfo)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool DeleteModuleInfo(Guid m_Guid)
        {
            return Table.Delete<ModuleInfo>(m_Guid);
        }

        public bool DeleteRelationByModuleGuid(Guid m_guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool DeleteRole(List<Guid> m_Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
        public bool DeleteRole(Guid m_Guid)
        {
            return Table.Delete<RoleInfo>(m_Guid);
        }

        public void DeleteUserLoginCheck(Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool DeleteUserRoleRelation(Guid Guid)
        {
            return Table.Delete<UserRoleRelation>(Guid);
        }

        public bool DeleteUserSystemInfo(Guid Guid)
        {
            return Table.Delete<UserSystemInfo>(Guid);
        }
        public bool DeleteUserSystemInfo(List<Guid> Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public string GetPassWordByUserEmail(string userEmail, string username, string webSiteMark, int num)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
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

        public int InsertUserLoginCheck(SysUserLoginCheck loginCheck)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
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
            return DAL.Database.Connection.Query("SELECT * FROM DeptInfo WHERE DeptCode LIKE @p0 || '%'", DeptCode);
        }

        public DataSet SelectModuleInfoList(Hashtable ht)
        {
            return Table.List<ModuleInfo>(ht);
        }

        public DataSet SelectRoleGameServerList(Guid roleguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectRoleGetModuleList(Guid roleguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public List<Guid> SelectRoleGuidByGameServerCode(string gameservercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public List<Guid> SelectRoleGuidByModule(Guid moduleGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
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
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectRoleWebSiteList(Guid roleguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectUserByDeptList(IList<Guid> guidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
        public DataSet SelectUserByDeptList(List<Guid> guidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectUserLoginCheck(Hashtable parms)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public IList<UserRoleRelation> SelectUserRoleRelation(Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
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
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectViewRoleSiteRaletion(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectViewUserRoleRelation(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateDeptInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<DeptInfo>(ht, Guid);
        }

        public bool UpdateModuleInfo(Hashtable ht, Guid moduleguid)
        {
            return Table.Update<ModuleInfo>(ht, moduleguid);
        }

        public bool UpdateRole(RoleInfo m_RoleInfo, IList<RoleModuleRelation> roleModuleRelation, IList<RoleSiteRaletion> roleSiteRaletion, IList<RoleGameServerRelation> roleGameServerRelation)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateRoleByGameServerCode(string gameservercode, List<Guid> gameservercodeguids)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public int UpdateUserLoginCheck(Hashtable ht, Guid userGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateUserSystemInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<UserSystemInfo>(ht, Guid);
        }
    }
}
