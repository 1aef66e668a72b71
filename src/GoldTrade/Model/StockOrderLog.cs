/*
 * Holds one log entry for an order linked by GuidOrder: author code and name, content, order
 * status and time.
 */
using System;

namespace Model
{
    public class StockOrderLog
    {
        public DateTime CreateTime { get; set; }
        public string CreateUsercode { get; set; }
        public string CreateUsername { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidOrder { get; set; }
        public string LogContent { get; set; }
        public int OrderStatus { get; set; }
    }
}
