/*
 * Holds a game's per-site trade settings: two decimal limits, a trade address and an int time
 * limit.
 */
using System;

namespace Model
{
    public class StockGameInfo
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public decimal LimitBig { get; set; }
        public decimal LimitSmall { get; set; }
        public string TradeAddress { get; set; }
        public int TradeTimeLimit { get; set; }
        public string WebSiteMark { get; set; }
    }
}
