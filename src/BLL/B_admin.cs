/*
 * Reads and changes T_admin rows: a login lookup by name, recording the login IP, and insert, edit
 * and delete of admin accounts. Text values pass through Esc before being quoted into the SQL, and
 * adminID values pass through Id. Each statement is built as a plain string and handed to one
 * shared SQLhelper instance.
 */
using System;
using DAL;
using Model;
namespace BLL
{
    public class B_admin
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_admin()
        { 
        }
        /// <summary>
        /// Doubles each single quote so the value stays inside its literal: "O'Hara" becomes
        /// "O''Hara". Null is passed through, and concatenating null into the SQL yields an empty
        /// literal ''.
        /// </summary>
        private static string Esc(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// Parses the text as a long and prints it back, so " 12" becomes "12"; non-numeric input
        /// throws FormatException.
        /// </summary>
        private static string Id(string value)
        {
            return long.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        public void UpdateadminEmail(string adminEmail, string id) 
		{
			da.Update("update [T_admin] set adminEmail='"+Esc(adminEmail)+"' where [adminID]="+Id(id),1);
			}

        /// <summary>
        /// The query matches on adminName only and has no password condition; any password
        /// comparison is made on the returned object.
        /// </summary>
        public Model.T_admin login(string name) 
			{
				return (T_admin)da.GetObject("select * from T_admin  where adminName='"+Esc(name)+"'",1,"Model.T_admin");
			}
        public void updateIP(string name,string IP) 
			{
				da.Update("update T_admin set adminIP='"+Esc(IP)+"' where adminName='"+Esc(name)+"'",1);
			}
        public void Add(string adminEmail,string adminIP,string adminName,string adminPwd,string adminRealName,string adminTel) 
		{
			da.Insert("insert into [T_admin] ( [adminEmail], [adminIP], [adminName], [adminPwd], [adminRealName], [adminTel])values('"+Esc(adminEmail)+"','"+Esc(adminIP)+"','"+Esc(adminName)+"','"+Esc(adminPwd)+"','"+Esc(adminRealName)+"','"+Esc(adminTel)+"')",1);
		}
        public void Update(string adminEmail,string adminRealName,string adminTel,string adminID) 
		{
			da.Update("update [T_admin] set adminEmail='"+Esc(adminEmail)+"',adminRealName='"+Esc(adminRealName)+"',adminTel='"+Esc(adminTel)+"' where [adminID]="+Id(adminID)+"",1);
		}
        public void Delete(string id) 
		{
			da.Update("delete from [T_admin] where [adminID]="+Id(id),1);
		}
    }
}
