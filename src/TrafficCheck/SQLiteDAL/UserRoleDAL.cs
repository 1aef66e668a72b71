/*
 * Reads and edits roles, the MODULE list and each role's ROLEPOWER rows, one row per module, each
 * holding a YHQX power value. roleModuleUpdate creates those rows. Both power updates only change
 * rows that already exist, so a role needs its rows set up before its powers can be edited.
 */
using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 角色 (USERROLE) and their power (YHQX) on each module (ROLEPOWER, MODULE)
    /// </summary>
    public class UserRoleDAL : IUserRoleHelper
    {
        public DataSet getUserModule()
        {
            return DbHelper.Query("select * from MODULE order by ID");
        }

        /// <summary>the role id, or all roles when it is empty</summary>
        public DataSet getUserRole(string id)
        {
            return DbHelper.Query("select * from USERROLE where (@p0='' or ID=@p0) order by ID", id);
        }

        public DataSet getUserPower(string roleID)
        {
            return DbHelper.Query("select p.ID,p.MKID,m.MKDM,m.MKMC,p.YHQX from ROLEPOWER p join MODULE m on m.ID=p.MKID where p.ROLEID=@p0 order by m.ID", roleID);
        }

        public string insertUserRole(string roleName, string remark, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增角色", "insert into USERROLE(ROLENAME,REMARK) values(@p0,@p1)", roleName, remark);
        }

        public string updateUserRole(string id, string roleName, string remark, string currentUser)
        {
            return DbHelper.Change(currentUser, "更新角色", "update USERROLE set ROLENAME=@p1,REMARK=@p2 where ID=@p0", id, roleName, remark);
        }

        /// <summary>one power row (ROLEPOWER.ID)</summary>
        public string updateUserPower(string id, int YHQX, string currentUser)
        {
            // Keyed by the ROLEPOWER row's own ID, as getUserPower returns it;
            // updateModuleUserPower reaches the same row by role and module instead.
            return DbHelper.Change(currentUser, "更新角色权限", "update ROLEPOWER set YHQX=@p1 where ID=@p0", id, YHQX);
        }

        public string deleteUserRole(string id, string currentUserName)
        {
            // The role's power rows are removed before the role itself, both in one
            // DbHelper.Change call.
            return DbHelper.Change(currentUserName, "删除角色", "delete from ROLEPOWER where ROLEID=@p0;delete from USERROLE where ID=@p0", id);
        }

        /// <summary>重新设置权限: one row for each module, with no power</summary>
        public string roleModuleUpdate(string roleID)
        {
            // @p0 serves both statements. With five modules, the role ends with five rows of power
            // 0, whatever it held before.
            return DbHelper.Change(null, null, "delete from ROLEPOWER where ROLEID=@p0;insert into ROLEPOWER(ROLEID,MKID,YHQX) select @p0,ID,0 from MODULE", roleID);
        }

        public DataSet getSimpleUserPower(string id)
        {
            // Same rows and module order as getUserPower, with only the code and the power.
            return DbHelper.Query("select m.MKDM,p.YHQX from ROLEPOWER p join MODULE m on m.ID=p.MKID where p.ROLEID=@p0 order by m.ID", id);
        }

        public string updateModuleUserPower(string roleID, int YHQX, string MId, string currentUser)
        {
            return DbHelper.Change(currentUser, "更新角色权限", "update ROLEPOWER set YHQX=@p1 where ROLEID=@p0 and MKID=@p2", roleID, YHQX, MId);
        }
    }
}
