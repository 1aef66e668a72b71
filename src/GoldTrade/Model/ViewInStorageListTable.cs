/*
 * Holds one row of a storage-in listing: read, trade and storage-in values and prices, back-in
 * totals and averages, with order and server fields.
 */
using System;

namespace Model
{
    public class ViewInStorageListTable
    {
        /// <summary>
        /// Set independently of the other back-in fields; no property here is computed from
        /// another.
        /// </summary>
        public decimal BackInCountPrice { get; set; }
        public decimal BackInStoragePriceAvg { get; set; }
        public decimal BackInStorageSum { get; set; }
        public string CharacterName { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUsername { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal ReadPrice { get; set; }
        public decimal ReadValue { get; set; }
        public string SaleCode { get; set; }
        public int Status { get; set; }
        public decimal StorageInAvg { get; set; }
        public decimal StorageInValue { get; set; }
        public int StorageType { get; set; }
        /// <summary>
        /// Stored as given; nothing here derives it from TradePrice and TradeValue.
        /// </summary>
        public decimal TradeCountPrice { get; set; }
        public decimal TradePrice { get; set; }
        public decimal TradeValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
