/*
 * Settable values; OtherData is typed object, so readers must cast it, and TradeValue is an int.
 */
using System;

namespace Arguments
{
    public class GoldSaleOrderHandleArgs
    {
        public string HandleLog { get; set; }
        public Guid OrderGuid { get; set; }
        public DateTime OrderTime { get; set; }
        public object OtherData { get; set; }
        public int TradeValue { get; set; }
    }
}
