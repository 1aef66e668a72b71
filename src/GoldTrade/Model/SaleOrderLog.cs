/*
 * Holds one log entry linked to an order by GuidOrder, with its author, content, order status and
 * both timestamps.
 */
using System;

namespace Model
{
    public class SaleOrderLog
    {
        public DateTime CreateTime { get; set; }
        public string CreateUserCode { get; set; }
        public string CreateUsername { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidOrder { get; set; }
        public string LogConetent { get; set; }
        public int OrderStatus { get; set; }
        public DateTime OrderTime { get; set; }
        public int State { get; set; }
    }
}
