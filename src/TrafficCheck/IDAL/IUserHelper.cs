/*
 * Declares administrator accounts: a lookup by name and password, add, delete, update, a password
 * change that takes the old password, and lookups by id and department or of all users.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 管理员的数据访问
    /// </summary>
    public interface IUserHelper
    {
        DataTable userLogin(string userName, string password);
        string delUser(string ID, string currentUser);
        string addUser(string userName, string password, string userRole, string userDept, string currentUser);
        DataSet getUser(string id, string deptID);
        DataSet getAllUser();
        string updateUserPwd(string id, string oldPassword, string password, string currentUser);
        string updateUser(string id, string password, string userRole, string userDept, string currentUser);
    }
}
