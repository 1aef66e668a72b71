/*
 * Manages the T_lesson course catalogue: listing all courses or a page of them, counting them,
 * checking whether a course number exists, adding, editing, fetching and deleting a course, and a
 * combined name/number search. Text fields are quoted through Esc and lsID values go through Id,
 * while lsCredits, lsPrice, lsLength and lsExpLength are appended as the model holds them.
 * Deletion is keyed by lsNum, whereas lookup and edit use lsID.
 */
using System;
using DAL;
using System.Data;
using Model;
namespace BLL
{
    public class B_lesson
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_lesson()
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
        public DataSet GetLessionName()
        {
            return da.GetDataSet("select lsID,lsName from T_lesson ",1);
        }
        public DataSet GetLessionDataSet(int PageSize, int CurrentPageIndex) 
		{
			return da.GetDataSet(PageSize,CurrentPageIndex,"select * from T_lesson order by addDate",1);
		}
        public int GetLessionCount() 
		{
			return da.GetCount("select Count(*) from T_lesson",1);
		}
        /// <summary>
        /// Returns true when at least one course already uses this number, so callers can reject a
        /// duplicate before calling addlesson.
        /// </summary>
        public bool lsNum(string num) 
		{
			if(da.GetCount("select count(*) from T_lesson where lsNum='"+Esc(num)+"'",1) > 0)
				return true;
			else
				return false;
		}
        public void addlesson(T_lesson ls) 
		{
			// Convert.ToString formats addDate with the current culture, and the result is stored
			// as a quoted string.
			da.Insert("insert into T_lesson (lsName,lsNum,lsIntro,lsCredits,lsPrice,lsLength,addDate,lsExpLength) values ('"+Esc(ls.lsName)+"','"+Esc(ls.lsNum)+"','"+Esc(ls.lsIntro)+"',"+ls.lsCredits+","+ls.lsPrice+","+ls.lsLength+",'"+Esc(Convert.ToString(ls.addDate))+"',"+ls.lsExpLength+")",1);
		}
        public T_lesson GetLesson(string lsID) 
		{
			return (T_lesson)da.GetObject("select * from T_lesson where lsID="+Id(lsID),1,"Model.T_lesson");
		}
        public void editlesson(T_lesson ls)
        {
            // lsName and lsNum are not in the SET list, so an edit keeps the course's name and
            // number.
            da.Update("update T_lesson set lsIntro='" + Esc(ls.lsIntro) +"',lsCredits="+ls.lsCredits+",lsPrice="+ls.lsPrice+",lsLength="+ls.lsLength+",addDate='"+Esc(Convert.ToString(ls.addDate))+"',lsExpLength="+ls.lsExpLength+" where lsID ="+ls.lsID,1);
        }
        public void deletLesson(string lsNum) 
		{
			da.Delete("delete T_lesson where lsNum ='"+Esc(lsNum)+"'",1);
		}
        /// <summary>
        /// Each non-empty argument adds a LIKE condition, and two conditions are joined with OR.
        /// For example, ("math","") gives "where lsName like '%math%'", while ("","") gives no
        /// WHERE clause and returns every course.
        /// </summary>
        public DataSet searchByName(string lsName, string lsNum)
        {
            string str = "";
            if (lsName != "")
                if (str != "")
                    str = str + "lsName like '%" + Esc(lsName) + "%'";
                else
                    str = "lsName like '%" + Esc(lsName) + "%'";
            if (lsNum != "")
                if (str != "")
                    str = str + "or lsNum like '%" + Esc(lsNum) + "%'";
                else
                    str = "lsNum like '%" + Esc(lsNum) + "%'";
            return da.GetDataSet("select * from T_lesson" + (str != "" ? " where " + str : ""),1);
        }
    }
}
