/*
 * Records one price change for a game server on a site: old and new decimal prices, the operator's
 * name and the creation time.
 */
using System;

namespace Model
{
    public class GoldSalePriceUpdateLog
    {
        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal NewPrice { get; set; }
        public decimal OldPrice { get; set; }
        public string OperateUserName { get; set; }
        public string WebSiteMark { get; set; }
    }
}
