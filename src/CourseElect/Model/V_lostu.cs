/*
 * Plain holder for one row of the student-elective view: the election, opened-lesson and student
 * IDs, the names, an authorized int, and the scores with their descriptions.
 */
namespace Model
{
    /// <summary>A student's elective with its scores (view V_lostu).</summary>
    public class V_lostu
    {
        public int electID { get; set; }
        public int loID { get; set; }
        public int stID { get; set; }
        public string stName { get; set; }
        public string stRealName { get; set; }
        public string lsName { get; set; }
        public string lsNum { get; set; }
        public int authorized { get; set; }
        public string performance { get; set; }
        /// <summary>
        /// Scores are strings, so a missing score stays null rather than turning into 0.
        /// </summary>
        public string experimentScore { get; set; }
        public string experimentDescription { get; set; }
        public string practiceScore { get; set; }
        public string practiceDescription { get; set; }
        public string comment { get; set; }
        public string score { get; set; }
    }
}
