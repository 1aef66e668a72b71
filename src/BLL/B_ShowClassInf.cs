/*
 * Looks up a single class introduction row from V_ShowClassIntro, or a single teacher row from
 * V_teacherInf, by numeric ID and casts the fetched object to the matching Model view type.
 */
using DAL;
using Model;
namespace BLL
{
    public class B_ShowClassInf
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_ShowClassInf()
        {
        }
        /// <summary>
        /// Re-emits the ID as canonical digits, so "007" becomes "7"; non-numeric text or a value
        /// beyond long's range throws before any SQL is built.
        /// </summary>
        private static string Id(string value)
        {
            return long.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        public V_ShowClassInf ShowClassInfBy(string ClassID) 
			{
                return (V_ShowClassInf)da.GetObject("select * from V_ShowClassIntro where classID=" + Id(ClassID),1,"Model.V_ShowClassInf");

            }
        public V_teacherInf ShowteacherInfBy(string tcID)
        {
            return (V_teacherInf)da.GetObject("select * from V_teacherInf where tcID=" +Id(tcID),1,"Model.V_teacherInf");  
        }
    }
}
