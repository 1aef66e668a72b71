/*
 * Plain holder for one row of the teacher view: a teacher's public profile plus the class name,
 * with no login or password fields.
 */
namespace Model
{
    /// <summary>A teacher with the class (view V_teacherInf).</summary>
    public class V_teacherInf
    {
        public int tcID { get; set; }
        public string tcRealName { get; set; }
        public string tcTitle { get; set; }
        public string tcGender { get; set; }
        public string tcEmail { get; set; }
        public string tcPhone { get; set; }
        public string tcResearch { get; set; }
        public string tcResume { get; set; }
        public string className { get; set; }
    }
}
