/*
 * Holds one channel record: price, value and int status, linked by Guid to a client and an order,
 * with lock user fields and creation details.
 */
using System;

namespace Model
{
    public class StockChannelInfo
    {
        public decimal ChannelPrice { get; set; }
        public int ChannelStatus { get; set; }
        public decimal ChannelValue { get; set; }
        public string CharacterName { get; set; }
        public string ClientName { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Left unset, this stays DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public string CreateUsername { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidClient { get; set; }
        public Guid GuidOrder { get; set; }
        public string LockUserCode { get; set; }
        public string LockUserName { get; set; }
        public string OrderCode { get; set; }
    }
}
