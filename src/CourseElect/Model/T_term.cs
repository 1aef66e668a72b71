/*
 * Plain holder for one term row; the begin and end times are DateTime values, while termOrder and
 * termInuse are plain ints.
 */
using System;

namespace Model
{
    /// <summary>A term (table T_term).</summary>
    public class T_term
    {
        public int termID { get; set; }
        public string termName { get; set; }
        public DateTime termBeginTime { get; set; }
        public DateTime termEndTime { get; set; }
        public int termOrder { get; set; }
        public int termInuse { get; set; }
    }
}
