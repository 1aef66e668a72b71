/*
 * Declares department access: lookups by id, children of a department, insert, rename and delete,
 * granting and removing site (DDMC) permissions, and a lookup by name and password that returns a
 * DataTable.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 部门和部门的地点权限的数据访问
    /// </summary>
    public interface IUserDeptHelper
    {
        DataSet getDsDept(string id);
        DataSet getChildDept(string deptID);
        string insertDept(string deptName, string upperId, string currentUser);
        string updateDept(string id, string deptName, string currentUser);
        string deleteDept(string id, string currentUser);
        string insertDeptPower(string dept, string ddmc, string currentUser);
        string deleteDeptPower(string dept, string ddmc, string currentUser);
        DataSet getOpDept(string dept);
        DataTable getUserDept(string name, string pwd);
    }
}
