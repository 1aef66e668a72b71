using System;
using System.Data;

namespace Weldedor.DAL
{
    /// <summary>The roles (T_Role) and the modules that each may use (T_Module, T_ModuleRole).</summary>
    public class D_Role
    {
        public DataTable GetModeule()
        {
            return SqlHelper.Table("select * from T_Module order by ModuleID");
        }

        /// <summary>The new role's id, "-1" when a role has that name already.</summary>
        public string CreateRole(string RoleName, string RolesDesc)
        {
            if (Convert.ToInt32(SqlHelper.Scalar("select count(*) from T_Role where RoleName=@p0", RoleName)) > 0)
                return "-1";
            return Convert.ToString(SqlHelper.Scalar("insert into T_Role (RoleName, RolesDesc) values (@p0,@p1); select last_insert_rowid()", RoleName, RolesDesc));
        }

        /// <summary>Gives the role a module; false when there is no such module.</summary>
        public bool CreateModuleInRole(string RoleID, string ModuleID)
        {
            return SqlHelper.Execute("insert into T_ModuleRole (RoleID, ModuleID) select @p0, ModuleID from T_Module where ModuleID=@p1", RoleID, ModuleID) > 0;
        }

        /// <summary>Deletes the role with its modules.</summary>
        public void DeleteT_ModuleRole(string RoleID)
        {
            SqlHelper.Execute("delete from T_ModuleRole where RoleID=@p0; delete from T_Role where RoleID=@p0", RoleID);
        }

        public DataTable showRoleList()
        {
            return SqlHelper.Table("select * from T_Role order by RoleID");
        }

        /// <summary>msg: RoleName, RolesDesc.</summary>
        public bool upDateRole(string[] msg, string RoleID)
        {
            return SqlHelper.Execute("update T_Role set RoleName=@p0, RolesDesc=@p1 where RoleID=@p2", msg[0], msg[1], RoleID) > 0;
        }

        /// <summary>The role's module ids (first column).</summary>
        public DataTable GetModuleID(string RoleID)
        {
            return SqlHelper.Table("select ModuleID from T_ModuleRole where RoleID=@p0 order by ModuleID", RoleID);
        }

        /// <summary>The module ids of an admin's role (first column).</summary>
        public DataTable GetAdminModuleID(string RoleID)
        {
            return GetModuleID(RoleID);
        }

        /// <summary>Sets the role's modules to a list of ids ("1,3").</summary>
        public void upModeuleInRole(string RoleID, string ModuleID)
        {
            SqlHelper.Execute("delete from T_ModuleRole where RoleID=@p0", RoleID);
            foreach (string s in ModuleID.Split(','))
                if (s != "")
                    CreateModuleInRole(RoleID, s);
        }
    }
}
