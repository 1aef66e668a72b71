/*
 * Two times only, each DateTime.MinValue until set, unchecked for order.
 */
using System;

namespace Arguments.CRM
{
    public class DayOfManageQuery
    {
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
    }
}
