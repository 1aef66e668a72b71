/*
 * Settable values; Status is a single int while StatusCollection is a separate string, and neither
 * is derived from the other.
 */
using System;

namespace Arguments.CRM
{
    public class AnalyseQuery
    {
        public string CouponCode { get; set; }
        public string Email { get; set; }
        public DateTime EndTime { get; set; }
        public Guid ManageGuid { get; set; }
        public DateTime StartTime { get; set; }
        public int Status { get; set; }
        public string StatusCollection { get; set; }
    }
}
