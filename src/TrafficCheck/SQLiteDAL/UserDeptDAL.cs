using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 部门 (DEPT, a tree by UPPERID) and the sites each may query (DEPTPOWER)
    /// </summary>
    public class UserDeptDAL : IUserDeptHelper
    {
        /// <summary>the department id, or all when it is empty</summary>
        public DataSet getDsDept(string id)
        {
            return DbHelper.Query("select * from DEPT where (@p0='' or ID=@p0) order by ID", id);
        }

        public DataSet getChildDept(string deptID)
        {
            return DbHelper.Query("select * from DEPT where UPPERID=@p0 order by ID", deptID);
        }

        public string insertDept(string deptName, string upperId, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增部门", "insert into DEPT(DEPTNAME,UPPERID) values(@p0,@p1)", deptName, upperId);
        }

        public string updateDept(string id, string deptName, string currentUser)
        {
            return DbHelper.Change(currentUser, "更新部门", "update DEPT set DEPTNAME=@p1 where ID=@p0", id, deptName);
        }

        public string deleteDept(string id, string currentUser)
        {
            return DbHelper.Change(currentUser, "删除部门", "delete from DEPTPOWER where DEPTID=@p0;delete from DEPT where ID=@p0", id);
        }

        /// <summary>let the department query the site of code (DDBH) ddmc</summary>
        public string insertDeptPower(string dept, string ddmc, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增部门权限", "insert into DEPTPOWER(DEPTID,DDID) select @p0,ID from DDXX where DDBH=@p1", dept, ddmc);
        }

        public string deleteDeptPower(string dept, string ddmc, string currentUser)
        {
            return DbHelper.Change(currentUser, "删除部门权限", "delete from DEPTPOWER where DEPTID=@p0 and DDID in (select ID from DDXX where DDBH=@p1)", dept, ddmc);
        }

        /// <summary>the sites the department may not yet query</summary>
        public DataSet getOpDept(string dept)
        {
            return DbHelper.Query("select * from DDXX where ID not in (select DDID from DEPTPOWER where DEPTID=@p0) order by DDBH", dept);
        }

        /// <summary>the sites (ID, DDMC) the department of the user (name, password) may query</summary>
        public DataTable getUserDept(string name, string pwd)
        {
            return DbHelper.Query("select d.ID,d.DDMC from DDXX d join DEPTPOWER p on p.DDID=d.ID join USERINFO u on u.USERDEPT=p.DEPTID " +
                "where u.USERNAME=@p0 and u.PASSWORD=@p1 order by d.ID", name, pwd).Tables[0];
        }
    }
}
