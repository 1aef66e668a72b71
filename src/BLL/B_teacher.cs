/*
 * Covers T_teacher accounts: login lookup and login recording, name availability, password check
 * and change, status changes, deletion, registration from a value array, and several lists. fillDg
 * builds a teacher grid by left-joining class, series, school and status, so teachers missing any
 * of these still appear with null names; its overload appends a caller condition. Most ids go
 * through Id and text through Esc, but Updateteacher runs the caller's statement as given.
 */
using System;
using DAL;
using System.Data;
using Model;
namespace BLL
{
    public class B_teacher
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_teacher()
        {
        }
        private static string Esc(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        private static string Id(string value)
        {
            return long.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public DataSet GetTeacherName(string id)
        {
            // Lists only the teachers in the given class whose statusID is 4.
            return da.GetDataSet("select tcID,tcRealName from T_teacher where statusID=4 and classID=" + Id(id),1);
        }
        public DataSet fillDg()
        {
            return da.GetDataSet("select tc.tcID,tc.tcRegDate,tc.tcName,tc.tcRealName,tc.statusID,tc.tcTitle,class.classID,class.className,series.seriesID,series.seriesName,school.schoolID,school.schoolName,status.statusName from T_teacher as tc  left outer join T_class as class  on tc.classID=class.classID left outer join T_series as series on class.seriesID=series.seriesID left outer join T_school as school on series.schoolID=school.schoolID left join T_status as status on tc.statusID=status.statusID order by tcID desc",1);
        }
        /// <summary>
        /// serch is inserted as the WHERE condition, so it must use the tc, class, series, school
        /// or status aliases, for example "tc.statusID=4".
        /// </summary>
        public DataSet fillDg(string serch)
        {
            return da.GetDataSet("select tc.tcID,tc.tcRegDate,tc.tcName,tc.tcRealName,tc.statusID,tc.tcTitle,class.classID,class.className,series.seriesID,series.seriesName,school.schoolID,school.schoolName,status.statusName from T_teacher as tc  left outer join T_class as class  on tc.classID=class.classID left outer join T_series as series on class.seriesID=series.seriesID left outer join T_school as school on series.schoolID=school.schoolID left join T_status as status on tc.statusID=status.statusID where " + serch + " order by tcID desc",1);
        }
        public T_teacher GetTeacher(string tcID) 
		{
			// tcID is quoted here as escaped text rather than parsed.
			return (T_teacher)da.GetObject("select * from T_teacher where tcID='"+Esc(tcID)+"'",1,"Model.T_teacher");
		}
        public void delete(string id)
		{
			da.Delete("delete T_teacher where tcID="+Id(id),1);
		}
        public void UpdateStatus(string id, string type) 
		{
			da.Update("update T_teacher set statusID = '"+Esc(type)+ "' where tcID="+Id(id),1);
		}
        public void UpdatePwd(string id, string pwd) 
		{
			da.Update("update T_teacher set tcPwd='"+Esc(pwd)+"' where tcID="+Id(id),1);
		}
        /// <summary>
        /// Returns true only when a row matches both the id and the exact password text.
        /// </summary>
        public bool checkPwd(string id, string pwd) 
		{
			if(da.GetCount("select count(*) from T_teacher where tcPwd='"+Esc(pwd)+"' and tcID="+Id(id),1)>0)
				return true;
			else
				return false;
		}
        public void Updateteacher(string sql) 
		{
			da.Update(sql,1);
		}
        public DataSet GetTeacher()
        {
            return da.GetDataSet("select tcID,tcRealName from T_teacher",1);
        }
        public T_teacher login(string name) 
		{
			// This query never matches rows with statusID 3.
			return (T_teacher)da.GetObject("select * from T_teacher  where statusID!=3 and  tcName='"+Esc(name)+"'",1,"Model.T_teacher");
		}
        public void updateIP(string name, string IP) 
		{
			da.Update("update T_teacher set tcLastlogin='"+System.DateTime.Now+"', tcLoginTimes=tcLoginTimes+1, tcLastIP='"+Esc(IP)+"' where tcName='"+Esc(name)+"'",1);
		}
        /// <summary>
        /// Returns true when the name is free; any matching row makes the result false.
        /// </summary>
        public bool Valida(string name)
        {
            int a = da.GetCount("select * from T_teacher where tcName='"+Esc(name)+"'",1);
            if(a>0)
                return false;
            else 
                return true;
        }
        public void insert(string[] msg)
        {
            // Lists the 18 T_teacher column names that are sent alongside msg.
            string[] filed = new string[] { "tcName", "tcPwd", "tcRealName", "tcTitle", "edID", "classID", "tcPhone", "tcMobile", "tcEmail", 
            "tcAddress" ,"tcResearch","tcResume","tcRegDate","tcLastlogin","tcLoginTimes","tcLastIP","tcGender","statusID"};

            da.Insert("T_teacher",filed,msg);
        }

        public DataSet T_LoBYteacherID(string tcID)
        {
            // Lists the offerings tied to this teacher from the V_t_lo view.
            return da.GetDataSet("select * from V_t_lo where tcID=" + Id(tcID), 1);  
        }
        public DataSet GetStatus()
        {
            string sql = "select * from T_status";
            return da.GetDataSet(sql, 1);
        }

    }
}
