using System.Data;
using DALFactory;
using IDAL;

namespace BLL
{
    /// <summary>
    /// 用户角色操作类
    /// </summary>
    public class BllUserRole
    {
        /// <summary>
        /// Helper from DataAccess.createUserRole, created per instance.
        /// </summary>
        private IUserRoleHelper dal = DataAccess.createUserRole();

        /// <summary>
        /// 获取管理员模块信息
        /// </summary>
        /// <returns>Dataset</returns>
        public DataSet getUserModule()
        {
            return dal.getUserModule();
        }

        /// <summary>
        /// 角色列表初始化
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <returns>DataSet</returns>
        public DataSet getUserRole(string id)
        {
            // Role ids are passed as strings, and no checking happens in this class.
            return dal.getUserRole(id);
        }

        /// <summary>
        /// 获取角色权限
        /// </summary>
        /// <param name="roleID">角色ID</param>
        /// <returns>DataSet</returns>
        public DataSet getUserPower(string roleID)
        {
            return dal.getUserPower(roleID);
        }

        /// <summary>
        /// 新增角色
        /// </summary>
        /// <param name="roleName">角色名</param>
        /// <param name="remark">备注</param>
        /// <param name="currentUser">当前操作者用户名</param>
        /// <returns>1为成功其他为失败</returns>
        public string insertUserRole(string roleName, string remark, string currentUser)
        {
            return dal.insertUserRole(roleName, remark, currentUser);
        }

        /// <summary>
        /// 更新角色
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <param name="roleName">角色名</param>
        /// <param name="remark">备注</param>
        /// <param name="currentUser">当前操作者用户名</param>
        /// <returns>1为成功其他为失败</returns>
        public string updateUserRole(string id, string roleName, string remark, string currentUser)
        {
            return dal.updateUserRole(id, roleName, remark, currentUser);
        }

        /// <summary>
        /// 更新角色权限
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <param name="YHQX">权限</param>
        /// <param name="currentUser">当前操作者用户名</param>
        /// <returns>1为成功其他为失败</returns>
        public string updateUserPower(string id, int YHQX, string currentUser)
        {
           // YHQX is an int here, unlike the string arguments elsewhere, and it is passed
           // unchanged.
           return dal.updateUserPower(id, YHQX, currentUser);
        }

        /// <summary>
        /// 删除角色 
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <param name="currentUserName">操作者</param>
        /// <returns>1为成功其他为失败</returns>
        public string deleteUserRole(string id, string currentUserName)
        {
            return dal.deleteUserRole(id, currentUserName);
        }
        /// <summary>
        /// 修改角色重新设置权限
        /// </summary>
        /// <param name="roleID">当前选择的角色ID</param>
        /// <returns>1为成功其他为失败</returns>
        public string roleModuleUpdate(string roleID)
        {
            // Only the role id is passed. The string status comes from the data layer.
            return dal.roleModuleUpdate(roleID);
        }

        /// <summary>
        /// 同步当前角色的可缓存权限
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <returns></returns>       
        public DataSet getSimpleUserPower(string id)
        {
            // Takes the same role id as getUserPower but goes to a separate data-layer query.
            return dal.getSimpleUserPower(id);
        }

        public string updateModuleUserPower(string roleID, int YHQX, string MId, string currentUser)
        {
            // Adds MId to the arguments of updateUserPower. All four are passed in this order.
            return dal.updateModuleUserPower(roleID, YHQX, MId, currentUser);
        }
    }
}
