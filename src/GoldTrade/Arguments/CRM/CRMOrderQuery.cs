/*
 * Settable values with paging; Status is int?, so null marks it unset, unlike the plain ints that
 * start at 0.
 */
using System;

namespace Arguments.CRM
{
    public class CRMOrderQuery
    {
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
        public string Owner { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int RecordCount { get; set; }
        public int? Status { get; set; }
    }
}
