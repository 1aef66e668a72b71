/*
 * Holds one storage-in record for an account part and order: trade and storage values, averages, a
 * rate with its name, and int form, storage and status codes.
 */
using System;

namespace Model
{
    public class StorageInInfo
    {
        public DateTime CreateTime { get; set; }
        public string CreateUsername { get; set; }
        public int FormType { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidGameAccountPart { get; set; }
        public Guid GuidOrder { get; set; }
        public string Remark { get; set; }
        public int Status { get; set; }
        public decimal StockOrderAvg { get; set; }
        public decimal StorageInAvg { get; set; }
        public decimal StorageInValue { get; set; }
        public int StorageType { get; set; }
        public decimal TradePrice { get; set; }
        public decimal TradeValue { get; set; }
        /// <summary>
        /// A decimal rate kept beside storageRateName; nothing here ties the two together.
        /// </summary>
        public decimal storageRate { get; set; }
        public string storageRateName { get; set; }
    }
}
