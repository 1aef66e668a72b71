/*
 * Business layer for administrators. Most methods pass their arguments to the IUserHelper data
 * helper, while userLogin reshapes the login query result into one row whose columns are the
 * permission modules.
 */
using System.Data;
using DALFactory;
using IDAL;

namespace BLL
{
    /// <summary>
    ///　管理员管理业务类
    /// </summary>
    public class BllUser
    {
        private IUserHelper dal = DataAccess.createUser();

        /// <summary>
        /// If the helper's table is null or empty it is returned unchanged, so callers must check
        /// for both cases. Otherwise the rows are pivoted into a single-row table named role.
        /// </summary>
        public DataTable userLogin(string userName, string password)
        {
            DataTable dt = dal.userLogin(userName, password);
           
            if (dt == null)
            {
                return dt;
            }
            if (dt.Rows.Count == 0)
            {
                return dt;
            }

            DataTable dtNew = new DataTable("role");
            DataColumn col1 = new DataColumn("ID", typeof(string));           
            dtNew.Columns.Add(col1);
            DataColumn col2 = new DataColumn("UserName", typeof(string));
            dtNew.Columns.Add(col2);
            DataColumn col3 = new DataColumn("UserDept", typeof(string));
            dtNew.Columns.Add(col3);
            //创建列
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each source row's MKDM value becomes a column name. MKDM values must therefore
                // be distinct and must not be ID, UserName or UserDept, or Columns.Add throws
                // DuplicateNameException.
                DataColumn col = new DataColumn(dt.Rows[i]["MKDM"].ToString(), typeof(string));
                dtNew.Columns.Add(col);
            }

            DataRow dr = dtNew.NewRow();
            // ID, UserName and UserDept come from the first row only; those fields in later rows
            // are ignored.
            dr["ID"] = dt.Rows[0]["ID"].ToString();
            dr["UserName"] = dt.Rows[0]["UserName"].ToString();
            dr["UserDept"] = dt.Rows[0]["UserDept"].ToString();
            //创建行
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Example: rows with MKDM A, YHQX 3 and MKDM B, YHQX 1 give one row holding ID,
                // UserName, UserDept, A = 3 and B = 1, all stored as strings.
                dr[dt.Rows[i]["MKDM"].ToString()] = dt.Rows[i]["YHQX"].ToString();
            }
            dtNew.Rows.Add(dr);
            
           

            return dtNew;
        }

        public string delUser(string ID, string currentUser)
        {
            return dal.delUser(ID, currentUser);
        }
        /// <summary>
        /// 管理员添加
        /// </summary>
        /// <param name="userName">管理员名字</param>
        /// <param name="password">管理员密码</param>
        /// <param name="userRole">管理员角色</param>
        /// <param name="userDept">管理员所属单位</param>
        /// <param name="currentUser">当前操作的管理员</param>
        /// <returns>1为成功其他为失败</returns>
        public string addUser(string userName, string password, string userRole, string userDept, string currentUser)
        {
            return dal.addUser(userName, password, userRole, userDept, currentUser);
        }
        ///根据条件查询用户        
        public DataSet getUser(string id, string deptID)
        {
            return dal.getUser(id, deptID);
        }
        
        public DataSet getAllUser()
        {
            return dal.getAllUser();
        }

        public string updateUserPwd(string id, string oldPassword, string password, string currentUser)
        {
            return dal.updateUserPwd(id, oldPassword, password, currentUser);
        }

        public string updateUser(string id, string password, string userRole, string userDept, string currentUser)
        {
            return dal.updateUser(id, password, userRole, userDept, currentUser);
        }
    }
}
