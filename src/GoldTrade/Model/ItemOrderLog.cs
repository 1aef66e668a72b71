/*
 * One text log entry for an order, linked by OrderGuid, with user name and time.
 */
using System;

namespace Model
{
    public class ItemOrderLog
    {
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public string LogText { get; set; }
        public Guid OrderGuid { get; set; }
        public string UserName { get; set; }
    }
}
