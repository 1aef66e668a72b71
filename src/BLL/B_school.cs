/*
 * Supplies lookup lists for the school, series and class hierarchy, plus the status, education
 * level, year and grade tables. Getseries(id) and GetClass(id) list the children of a school or a
 * series. GetClassSeries and GetSeriesClass go the other way, giving the series of a class and the
 * school of a series, so a caller can start from a class and rebuild every level. The
 * parameterless overloads return the full tables.
 */
using System;
using DAL;
using System.Data;
using Model;
namespace BLL
{
    public class B_school
    {
        SQLhelper da = new SQLhelper();
        public B_school()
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
        public DataSet makeStatus()
        {
           string sql = "select * from T_status";
           return da.GetDataSet(sql,1);
        }
        public DataSet Getseries(string id)
        {
            // schoolID is compared as a quoted literal, so the id is escaped with Esc rather than
            // parsed.
            string sql = "select seriesID,seriesName from T_series where schoolID = '" + Esc(id) +"'";
            return da.GetDataSet(sql,1);
        }
        public DataSet GetClassSeries(string id)
        {
            string sql = "select seriesID from T_class where classID=" + Id(id);
            return da.GetDataSet(sql,1);
        }
        public DataSet GetClass(string id)
        {
            string sql = "select classID,className from T_class where seriesID = '" + Esc(id) + "'";
            return da.GetDataSet(sql,1);
        }
        public DataSet Getseries()
        {
            string sql = "select seriesID,seriesName from T_series ";
            return da.GetDataSet(sql,1);
        }
        public DataSet GetClass()
        {
            string sql = "select classID,className from T_class ";
            return da.GetDataSet(sql,1);
        }
        public DataSet GetSchool()
        {
            string sql = "select schoolID,schoolName from T_school";
            return da.GetDataSet(sql,1);
        }
        public DataSet GetSeriesClass(string id)
        {
            string sql = "select schoolID  from T_series where seriesID=" + Id(id);
            return da.GetDataSet(sql,1);
        }
        public string GetStatus(string id)
        {
            // Only the statusName text of the fetched value is returned, through ToString.
            return da.GetObject("select statusName from T_status where statusID=" + Id(id),1).ToString();
        }
        public DataSet GetEdu()  
        {
            return da.GetDataSet("select * from T_eduLevel",1);
        }
        public DataSet GegYear()
        {
            return da.GetDataSet("select * from T_year",1);
        }
        /// <summary>
        /// Both ids must parse as integers; yearID "2" with classID "15" selects grades where
        /// classID=15 and yearID=2.
        /// </summary>
        public DataSet getGrade(string yearID,string classID)
        {
            return da.GetDataSet("select * from T_grade where classID=" + Id(classID) + " and yearID=" + Id(yearID),1);
        }
    }
}
