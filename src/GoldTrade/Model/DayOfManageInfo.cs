/*
 * Declares a time span from StartTime to EndTime attached to a ManageGuid.
 */
using System;

namespace Model
{
    public class DayOfManageInfo
    {
        public DateTime EndTime { get; set; }
        public Guid Guid { get; set; }
        public Guid ManageGuid { get; set; }
        public DateTime StartTime { get; set; }
    }
}
