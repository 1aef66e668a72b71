/*
 * Lists the students of one lesson offering from V_lostu, searches that view with a caller-written
 * condition, and reads one enrolment by electID. It also writes seven score and comment columns
 * back to T_elect and returns the bool that UpdateData gives.
 */
using DAL;
using System.Data;
using Model;
namespace BLL
{
    public class B_student_E_lo
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_student_E_lo()
        {
        }
        private static string Id(string value)
        {
            return long.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        public DataSet GetStu_lo(string loID)
        {
            return da.GetDataSet("select * from V_lostu where loID="+Id(loID),1);
        }
        public bool uptateSocore(string[] sorce,string electID)
        {
            // These seven T_elect column names run from performance to score and are sent together
            // with sorce.
            string[] temp ={"performance","experimentScore","experimentDescription","practiceScore","practiceDescription"
                          ,"comment","score"};
            return da.UpdateData("T_elect",temp,sorce,"electID="+Id(electID));
        }
        public DataSet Get_Sercher(string where)
        {
            return da.GetDataSet("select * from V_lostu where " + where,1);
        }
        public V_lostu GetLostInf(string electID)
        {

            return (V_lostu)da.GetObject("select * from V_lostu where electID=" + Id(electID), 1, "Model.V_lostu");  
        }
    }
}
