/*
 * Settable values; VisitCheckID and Status start 0, times DateTime.MinValue, Remark null.
 */
using System;

namespace Arguments.CRM
{
    public class VisitCheckHandleArgs
    {
        public DateTime EndTime { get; set; }
        public string Remark { get; set; }
        public DateTime StartTime { get; set; }
        public int Status { get; set; }
        public int VisitCheckID { get; set; }
    }
}
