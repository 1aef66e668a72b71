/*
 * Handles course offerings in T_lessonOpen, each identified by loID. Offerings are inserted and
 * updated from a fixed column-name array sent with a value array, listed and counted through the
 * V_l_lo_tc view, read one at a time through V_showlesson or T_lessonOpen, given a picture name,
 * and deleted. The insert names 15 columns, while updatebyID names only 9 URL, index and name
 * columns, leaving course, class, teacher, date, picture and term untouched.
 */
using System;
using DAL;
using System.Data;
using Model;
namespace BLL
{
    public class B_lessonOpen
    {
        SQLhelper da = new SQLhelper();
        public B_lessonOpen()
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

        public void InsertLessonOpen(string[] msg)
        {
            string[] lstFiled =new string[]{"lsID","classID","tcID","openDate","courswwareURL","commentURL","experimentURl","textURL","practiceURL","examURL","indexURL","lsIndex","JPKCname","picURL","termID"};
            da.Insert("T_lessonOpen",lstFiled,msg);
        }
        
        public DataSet GetLessonList(int PageSize,int CurrentPageIndex) 
		{
			// Only these eight columns are selected, with the view aliased as ls.
			string str="select ls.loID,ls.lsNum,ls.lsName,ls.JPKCname,ls.lsCredits,ls.indexURL,ls.lsID,ls.tcRealName from V_l_lo_tc as ls";
		    return da.GetDataSet(PageSize,CurrentPageIndex,str,1);
		}
        public int GetCountLessonlist() 
		{
			string str="select count(*) from V_l_lo_tc ";
			return da.GetCount(str,1);
		}
        public V_showlesson showLesson(string id) 
			{
				return (V_showlesson)da.GetObject("select * from V_showlesson  where loID="+Id(id),1,"Model.V_showlesson");
			}
        public void Delete(string id) 
		{
			da.Delete("delete T_lessonOpen where loID="+Id(id),1);
		}
        public T_lessonOpen GetLessonOpen(string id) 
		{
			return (T_lessonOpen)da.GetObject("select * from T_lessonOpen where loID="+Id(id),1,"Model.T_lessonOpen");
		}
        public void updatebyID(string[] msg,string loID)
        {
            string[] lstFiled = new string[]{"courswwareURL","commentURL","experimentURL","textURL","practiceURL","examURL","indexURL","lsIndex","JPKCname"};
            da.UpdateData("T_lessonOpen",lstFiled,msg,"loID="+Id(loID));
        }
        public void addphoto(string newName,string loID)
        {
            // picURL receives the name passed in, and loID is compared here as an escaped quoted
            // literal.
            string sql = "update T_lessonOpen set picURL='"+Esc(newName)+"' where loID='"+Esc(loID)+"'";
            da.Update(sql,1);
        }
	   
            
    }
}
