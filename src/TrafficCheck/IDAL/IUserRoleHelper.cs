/*
 * Declares roles and their module permissions: module and role lookups, role insert, update and
 * delete, and permission updates taking an integer YHQX either for the whole role or for one
 * module MId.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 角色和角色的模块权限的数据访问
    /// </summary>
    public interface IUserRoleHelper
    {
        DataSet getUserModule();
        DataSet getUserRole(string id);
        DataSet getUserPower(string roleID);
        string insertUserRole(string roleName, string remark, string currentUser);
        string updateUserRole(string id, string roleName, string remark, string currentUser);
        string updateUserPower(string id, int YHQX, string currentUser);
        string deleteUserRole(string id, string currentUserName);
        string roleModuleUpdate(string roleID);
        DataSet getSimpleUserPower(string id);
        string updateModuleUserPower(string roleID, int YHQX, string MId, string currentUser);
    }
}
