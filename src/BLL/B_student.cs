/*
 * Looks up a student for login by stName, skipping rows whose statusID is 3. It records a login by
 * storing the IP, adding one to stLoginTimes and stamping stLastlogin.
 */
using System;
using DAL;
using Model;
namespace BLL
{
    public class B_student
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_student()
        {
        }
        private static string Esc(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        public T_student login(string name) 
		{
			return (T_student)da.GetObject("select * from T_student  where statusID!=3 and stName='"+Esc(name)+"'",1,"Model.T_student");
		}
        public void updateIP(string name, string ip) 
		{
			// DateTime.Now is concatenated using the current culture's format, so the stored text
			// follows the server's regional settings.
			da.Update("update T_student set stLastIP='"+Esc(ip)+"',stLoginTimes=stLoginTimes+1,stLastlogin='"+System.DateTime.Now+"' where stName='"+Esc(name)+"'",1);
		}
        
    }
}
