using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 管理员 (USERINFO), with their role and department
    /// </summary>
    public class UserDAL : IUserHelper
    {
        private const string List = "select u.ID,u.USERNAME,u.USERROLE,r.ROLENAME,u.USERDEPT,d.DEPTNAME from USERINFO u left join USERROLE r on r.ID=u.USERROLE left join DEPT d on d.ID=u.USERDEPT";

        /// <summary>
        /// 登录: one row for each module power (MKDM, YHQX) of the user's role; none when the name or password is wrong
        /// </summary>
        public DataTable userLogin(string userName, string password)
        {
            return DbHelper.Query("select u.ID,u.USERNAME as UserName,u.USERDEPT as UserDept,m.MKDM,p.YHQX from USERINFO u join ROLEPOWER p on p.ROLEID=u.USERROLE " +
                "join MODULE m on m.ID=p.MKID where u.USERNAME=@p0 and u.PASSWORD=@p1 order by m.ID", userName, password).Tables[0];
        }

        public string delUser(string ID, string currentUser)
        {
            return DbHelper.Change(currentUser, "删除管理员", "delete from USERINFO where ID=@p0", ID);
        }

        public string addUser(string userName, string password, string userRole, string userDept, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增管理员", "insert into USERINFO(USERNAME,PASSWORD,USERROLE,USERDEPT) values(@p0,@p1,@p2,@p3)", userName, password, userRole, userDept);
        }

        /// <summary>by id and department (each empty: any)</summary>
        public DataSet getUser(string id, string deptID)
        {
            return DbHelper.Query(List + " where (@p0='' or u.ID=@p0) and (@p1='' or u.USERDEPT=@p1) order by u.ID", id, deptID);
        }

        public DataSet getAllUser()
        {
            return DbHelper.Query(List + " order by u.ID");
        }

        /// <summary>"0" when the old password is wrong</summary>
        public string updateUserPwd(string id, string oldPassword, string password, string currentUser)
        {
            return DbHelper.Change(currentUser, "修改密码", "update USERINFO set PASSWORD=@p2 where ID=@p0 and PASSWORD=@p1", id, oldPassword, password);
        }

        public string updateUser(string id, string password, string userRole, string userDept, string currentUser)
        {
            return DbHelper.Change(currentUser, "更新管理员", "update USERINFO set PASSWORD=@p1,USERROLE=@p2,USERDEPT=@p3 where ID=@p0", id, password, userRole, userDept);
        }
    }
}
