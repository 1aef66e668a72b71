/*
 * Settable values; the three Guids start Guid.Empty, and TradePrice and TradeValue are decimals,
 * whereas GoldSaleOrderHandleArgs keeps TradeValue as an int.
 */
using System;

namespace Arguments
{
    public class GoldStockChannelInfoHandleArgs
    {
        public Guid ChannelInfoGuid { get; set; }
        public Guid ClientGuid { get; set; }
        public string ClientName { get; set; }
        public Guid OrderGuid { get; set; }
        public DateTime OrderTime { get; set; }
        public string Remark { get; set; }
        public decimal TradePrice { get; set; }
        public decimal TradeValue { get; set; }
    }
}
