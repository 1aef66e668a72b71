/*
 * Plain holder for one student row, with the login count and last login kept alongside;
 * stLastlogin is text, not a DateTime, so it is never parsed.
 */
namespace Model
{
    /// <summary>A student (table T_student).</summary>
    public class T_student
    {
        public int stID { get; set; }
        public string stName { get; set; }
        public string stPwd { get; set; }
        public string stRealName { get; set; }
        public int classID { get; set; }
        public int statusID { get; set; }
        public string stLastIP { get; set; }
        public int stLoginTimes { get; set; }
        public string stLastlogin { get; set; }
    }
}
