/*
 * Plain holder for one teacher row with contact details, research, resume and login counters.
 * tcRegDate and tcLastlogin are strings, so their stored text is copied without any date parsing.
 */
namespace Model
{
    /// <summary>A teacher (table T_teacher).</summary>
    public class T_teacher
    {
        public int tcID { get; set; }
        public string tcName { get; set; }
        public string tcPwd { get; set; }
        public string tcRealName { get; set; }
        public string tcTitle { get; set; }
        public int edID { get; set; }
        public int classID { get; set; }
        public string tcPhone { get; set; }
        public string tcMobile { get; set; }
        public string tcEmail { get; set; }
        public string tcAddress { get; set; }
        public string tcResearch { get; set; }
        public string tcResume { get; set; }
        public string tcRegDate { get; set; }
        public string tcLastlogin { get; set; }
        /// <summary>
        /// An int, so a NULL column leaves it at 0, because SQLhelper.GetObject skips DBNull
        /// values.
        /// </summary>
        public int tcLoginTimes { get; set; }
        public string tcLastIP { get; set; }
        public string tcGender { get; set; }
        public int statusID { get; set; }
    }
}
