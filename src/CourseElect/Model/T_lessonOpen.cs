/*
 * Plain holder for one opened-lesson row: a lesson, class, teacher and term joined by their IDs,
 * with the page and resource links kept as strings.
 */
namespace Model
{
    /// <summary>A lesson opened for a class in a term (table T_lessonOpen).</summary>
    public class T_lessonOpen
    {
        public int loID { get; set; }
        public int lsID { get; set; }
        public int classID { get; set; }
        public int tcID { get; set; }
        /// <summary>
        /// A string, so the stored date text is copied as it is and never parsed.
        /// </summary>
        public string openDate { get; set; }
        public string courswwareURL { get; set; }
        public string commentURL { get; set; }
        public string experimentURL { get; set; }
        public string textURL { get; set; }
        public string practiceURL { get; set; }
        public string examURL { get; set; }
        public string indexURL { get; set; }
        public string lsIndex { get; set; }
        public string JPKCname { get; set; }
        public string picURL { get; set; }
        public int termID { get; set; }
    }
}
