/*
 * Two times and a Status int, all at type defaults until set.
 */
using System;

namespace Arguments
{
    public class CRMSaleOrderArgs
    {
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
        public int Status { get; set; }
    }
}
