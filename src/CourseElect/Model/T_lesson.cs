/*
 * Plain holder for one lesson row. When SQLhelper.GetObject fills it, Convert.ChangeType turns the
 * stored text into the DateTime addDate and the stored number into the decimal lsPrice.
 */
using System;

namespace Model
{
    /// <summary>A lesson (table T_lesson).</summary>
    public class T_lesson
    {
        public int lsID { get; set; }
        public string lsName { get; set; }
        public string lsNum { get; set; }
        public string lsIntro { get; set; }
        public int lsCredits { get; set; }
        public decimal lsPrice { get; set; }
        public int lsLength { get; set; }
        public DateTime addDate { get; set; }
        public int lsExpLength { get; set; }
    }
}
