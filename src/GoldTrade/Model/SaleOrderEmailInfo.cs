/*
 * Holds one e-mail tied to an order by OrderGuid, with its recipient, subject, body, order type
 * and creation time.
 */
using System;

namespace Model
{
    public class SaleOrderEmailInfo
    {
        public string Body { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public Guid OrderGuid { get; set; }
        public string OrderType { get; set; }
        public string Subject { get; set; }
        public string ToEmail { get; set; }
    }
}
