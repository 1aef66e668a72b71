using System;
using System.Data;
using Weldedor.Model;

namespace Weldedor.DAL
{
    /// <summary>The administrators (table T_Admin, with the role name from T_Role).</summary>
    public class D_Admin
    {
        private const string List = "select a.*, r.RoleName from T_Admin a left join T_Role r on a.RoleID = r.RoleID";

        /// <summary>Msg: AdminName, UserName, Password (hashed), Email, RoleID.</summary>
        public bool CreateAdmin(string[] Msg)
        {
            return SqlHelper.Execute("insert into T_Admin (AdminName, UserName, Password, Email, RoleID) values (@p0,@p1,@p2,@p3,@p4)", Msg) > 0;
        }

        /// <summary>Msg: UserName, Email.</summary>
        public bool UpdateAdmin(string[] Msg, string AdminName)
        {
            return SqlHelper.Execute("update T_Admin set UserName=@p0, Email=@p1 where AdminName=@p2", Msg[0], Msg[1], AdminName) > 0;
        }

        /// <summary>
        /// AdminName is joined into the statement between quotes, as the callers give it: B_Admin may add
        /// the old-password test to it ("name' and  Password='hash").
        /// </summary>
        public bool UpdatePwd(string Newpwd, string AdminName)
        {
            return SqlHelper.Execute("update T_Admin set Password=@p0 where AdminName='" + AdminName + "'", Newpwd) > 0;
        }

        /// <summary>The admins of the where clause (all when it is empty).</summary>
        public int GetCount(string where)
        {
            return Convert.ToInt32(SqlHelper.Scalar("select count(*) from T_Admin" + SqlHelper.Where(where)));
        }

        public bool UpdateRole(string RoleID, string AdminName)
        {
            return SqlHelper.Execute("update T_Admin set RoleID=@p0 where AdminName=@p1", RoleID, AdminName) > 0;
        }

        public DataTable GetRole()
        {
            return SqlHelper.Table("select * from T_Role");
        }

        public DataTable GetAdminByDataTable()
        {
            return SqlHelper.Table(List + " order by a.AdminID");
        }

        public bool Delete(string AdminName)
        {
            return SqlHelper.Execute("delete from T_Admin where AdminName=@p0", AdminName) > 0;
        }

        public DataRow GetAdminDataRow(string AdminName)
        {
            return SqlHelper.Row(List + " where a.AdminName=@p0", AdminName);
        }

        /// <summary>The admin of this name, null when there is none.</summary>
        public M_admin login(string name)
        {
            return SqlHelper.Fill<M_admin>(GetAdminDataRow(name));
        }

        public void updateLoginTimes(string name, string ip, string time)
        {
            SqlHelper.Execute("update T_Admin set LoginTimes=LoginTimes+1, LastLoginIP=@p0, LastLoginTime=@p1 where AdminName=@p2", ip, time, name);
        }
    }
}
