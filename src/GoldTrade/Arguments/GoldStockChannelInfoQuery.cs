/*
 * Settable values; GameServerCodes and Status are arrays starting null, and TimeStart and TimeEnd
 * are unchecked for order.
 */
using System;

namespace Arguments
{
    public class GoldStockChannelInfoQuery
    {
        public Guid ClientGuid { get; set; }
        public string[] GameServerCodes { get; set; }
        public string OrderCode { get; set; }
        public Guid SaleOrderGuid { get; set; }
        public int[] Status { get; set; }
        public DateTime TimeEnd { get; set; }
        public DateTime TimeStart { get; set; }
    }
}
