/*
 * One order log row: content, operator name, order status, creation time and an OrderGuid.
 */
using System;

namespace IOSS3.Item.Model
{
    public class Itm_OrderLogInfo
    {
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public string LogContent { get; set; }
        public string OperatorName { get; set; }
        public Guid OrderGuid { get; set; }
        public int OrderStatus { get; set; }
    }
}
