/*
 * Plain holder for one row of the opened-lesson view, carrying the lesson's name, number, credits
 * and hours with the teacher, class and term names; loID is its only ID.
 */
namespace Model
{
    /// <summary>An opened lesson with its lesson, teacher, class and term (view V_showlesson).</summary>
    public class V_showlesson
    {
        public int loID { get; set; }
        public string lsName { get; set; }
        public string lsNum { get; set; }
        public string lsIntro { get; set; }
        public int lsCredits { get; set; }
        public int lsLength { get; set; }
        public int lsExpLength { get; set; }
        public string tcRealName { get; set; }
        public string className { get; set; }
        public string termName { get; set; }
        public string JPKCname { get; set; }
        public string indexURL { get; set; }
        public string picURL { get; set; }
    }
}
