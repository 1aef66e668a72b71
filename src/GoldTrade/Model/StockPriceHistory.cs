/*
 * Holds one stock price for a server and site at its creation time.
 */
using System;

namespace Model
{
    public class StockPriceHistory
    {
        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal StockPrice { get; set; }
        public string WebSiteMark { get; set; }
    }
}
