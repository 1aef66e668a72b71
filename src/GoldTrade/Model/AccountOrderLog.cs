/*
 * Declares a log-entry record that ties content, a creator name and an int OrderStatus to an order
 * through GuidOrder.
 */
using System;

namespace Model
{
    public class AccountOrderLog
    {
        public DateTime CreateTime { get; set; }
        public string CreateUsername { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidOrder { get; set; }
        public string LogContent { get; set; }
        public int OrderStatus { get; set; }
    }
}
