/*
 * Holds one storage-out record for an account part and order: trade value, average, customer
 * price, int form type and status, and author details.
 */
using System;

namespace Model
{
    public class StorageOutInfo
    {
        public string Comments { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUserCode { get; set; }
        public string CreateUsername { get; set; }
        public decimal CustomerPrice { get; set; }
        public int FormType { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidGameAccountPart { get; set; }
        public Guid GuidOrder { get; set; }
        /// <summary>
        /// A plain int with no constraint on its values.
        /// </summary>
        public int Status { get; set; }
        public decimal StorageAvg { get; set; }
        public decimal TradeValue { get; set; }
    }
}
