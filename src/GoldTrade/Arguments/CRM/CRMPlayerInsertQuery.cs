/*
 * Holds two times only, each DateTime.MinValue until set, with no order check.
 */
using System;

namespace Arguments.CRM
{
    public class CRMPlayerInsertQuery
    {
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
    }
}
