/*
 * Reads lesson-open rows from the V_lo view, either whole or filtered, lists the offerings of a
 * class and the teacher of an offering, and deletes a batch of T_lessonOpen rows.
 */
using DAL;
using System.Data;
using Model;
namespace BLL
{
    public class B_lo
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_lo()
        { 
        }
        private static string Id(string value)
        {
            return long.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Runs every comma-separated part through Id, so "4,09" becomes "4,9"; an empty part
        /// throws.
        /// </summary>
        private static string IdList(string value)
        {
            string[] ids = value.Split(',');
            for (int i = 0; i < ids.Length; i++)
                ids[i] = Id(ids[i]);
            return string.Join(",", ids);
        }
        public DataSet GetAlllo()
        {
            string sql="select * from V_lo";
            return da.GetDataSet(sql,1);

        }

        /// <summary>
        /// hw becomes the whole WHERE condition, so it must be a valid SQL predicate over V_lo
        /// columns.
        /// </summary>
        public DataSet GetAlllo(string hw)
        {
            string sql="select * from V_lo where "+hw;
            return da.GetDataSet(sql,1);  
        }
        

        public DataSet Getls(string id)
        {
            string sql="select loID,lsName from V_lo where classID="+Id(id);
            return da.GetDataSet(sql,1);   
        }
        public DataSet GetTeacher(string id)
        {
            string sql="select tcID,tcRealName from V_lo where loID="+Id(id);
            return da.GetDataSet(sql,1);  
        }
        public void Delete(string id) 
		{
			// Removes every listed offering in one statement; id "4,9" gives "where loID in
			// (4,9)".
			da.Delete("delete T_lessonOpen where loID in ("+IdList(id)+")",1);
		}
    }
}
