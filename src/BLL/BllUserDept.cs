/*
 * Department business layer: most methods pass department and department-permission operations,
 * with the acting user where one is taken, to the IUserDeptHelper data helper and return its
 * result unchanged. deptID is the only method that computes anything. It joins the ID column of a
 * permission table into one comma-separated string and pairs it with a permission value in a
 * one-row table.
 */
using System.Data;
using DALFactory;
using IDAL;

using Model;

namespace BLL
{
    /// <summary>
    ///　部门管理
    /// </summary>
    public class BllUserDept
    {
        private readonly IUserDeptHelper dal = DataAccess.createUserDept();
        public DataSet getDsDept(string id)
        {
            return dal.getDsDept(id);
        }


        public DataSet getChildDept(string deptID)
        {
            return  dal.getChildDept(deptID);
        }
        /// <summary>
        /// 插入部门
        /// </summary>
        /// <param name="deptName"></param>
        /// <param name="upperId"></param>
        /// <param name="currentUser"></param>
        /// <returns></returns>
        public string insertDept(string deptName,string upperId,string currentUser)
        {
            return dal.insertDept(deptName, upperId, currentUser);
        }

        /// <summary>
        /// 更新部门
        /// </summary>
        /// <param name="id">部门id</param>
        /// <param name="deptName">部门名</param>
        /// <param name="currentUser">当前操作的人</param>
        /// <returns></returns>
        public string updateDept(string id, string deptName, string currentUser)
        {
            return dal.updateDept(id,deptName,currentUser);
        }
        /// <summary>
        /// 删除部门
        /// </summary>
        /// <param name="id">待删除id</param>
        /// <param name="currentUser">当前操作人</param>
        /// <returns></returns>
        public string deleteDept(string id, string currentUser)
        {
            return dal.deleteDept(id, currentUser);
        }
        /// <summary>
        /// 为管理员添加可以查询权限
        /// </summary>
        /// <param name="dept">部门号</param>
        /// <param name="ddmc">地点编码</param>
        /// <param name="currentUser">操作着</param>
        /// <returns></returns>
        public string insertDeptPower(string dept, string ddmc, string currentUser)
        {
            // The department number and place code go through unchanged; deleteDeptPower below
            // takes the same pair to remove the grant.
            return dal.insertDeptPower(dept, ddmc, currentUser);
        }
        /// <summary>
        /// 减少权限
        /// </summary>
        /// <param name="dept">部门号</param>
        /// <param name="ddmc">地点编码</param>
        /// <param name="currentUser">操作着</param>
        /// <returns></returns>
        public string deleteDeptPower(string dept, string ddmc, string currentUser)
        {
            return dal.deleteDeptPower(dept, ddmc, currentUser);
        }

        /// <summary>
        /// 封装difference方法
        /// </summary>
        /// <param name="dept">部门id</param>
        /// <returns></returns>
        public DataSet getOpDept(string dept)
        {
            return dal.getOpDept(dept);
        }

        /// <summary>
        /// 通过name获取DeptID dept
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="pwd">密码</param>
        /// <returns></returns>
        public DataTable getUserDept(string name, string pwd)
        {
            // The name and password are passed on unchanged; any lookup or matching happens in the
            // helper.
            return dal.getUserDept(name, pwd);
        }

        /// <summary>
        /// Builds a table named dept with a string ddid column and an int deptPower column. With ID
        /// values 3, 7 and 9 and power "2", the single row holds ddid "3,7,9" and deptPower 2. An
        /// input table with no rows gives the two columns and no rows.
        /// </summary>
        public DataTable deptID(DataTable dtDeptPower, string power)
        {
            string dId = string.Empty;
            for (int i = 0; i < dtDeptPower.Rows.Count; i++)
            {
                // The last ID is added without a comma, so the joined string has no trailing
                // separator.
                if (i == dtDeptPower.Rows.Count - 1)
                {
                    dId = dId + dtDeptPower.Rows[i]["ID"].ToString();
                }
                else
                {
                    dId = dId + dtDeptPower.Rows[i]["ID"].ToString() + ",";
                }
            }

            DataTable dt = new DataTable("dept");
            DataColumn col1 = new DataColumn("ddid", typeof(string));
            DataColumn col2 = new DataColumn("deptPower", typeof(int));
            dt.Columns.Add(col1);
            dt.Columns.Add(col2);
            if (dtDeptPower.Rows.Count != 0)
            {
                DataRow dr = dt.NewRow();
                dr["ddid"] = dId;
                // power is a string stored in an int column, so it must convert to an integer or
                // setting the value throws.
                dr["deptPower"] = power;
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
