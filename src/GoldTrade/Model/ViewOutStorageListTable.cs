/*
 * Holds one row of a storage-out listing: order and sale values, must-pay and paid money, cost,
 * profit and profit rate, with user, server and site fields.
 */
using System;

namespace Model
{
    public class ViewOutStorageListTable
    {
        public decimal BonusValue { get; set; }
        public string CharacterName { get; set; }
        public string CreateUserCode { get; set; }
        public decimal FactPayMoney { get; set; }
        public string GameCode { get; set; }
        public string GameServerCode { get; set; }
        public decimal GivenValue { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidGameAccountPart { get; set; }
        public decimal MustPayMoney { get; set; }
        public Guid OrderGuid { get; set; }
        /// <summary>
        /// OrderStatus and Status are separate ints, and nothing here relates them.
        /// </summary>
        public int OrderStatus { get; set; }
        public decimal OutStorageCost { get; set; }
        public decimal OutStorageFactRateMoney { get; set; }
        public decimal OutStorageMustRateMoney { get; set; }
        /// <summary>
        /// OutStorageProfit and OutStorageProfitRate are stored values; this class computes neither
        /// from the cost or money fields.
        /// </summary>
        public decimal OutStorageProfit { get; set; }
        public decimal OutStorageProfitRate { get; set; }
        public decimal OutStorageSum { get; set; }
        public string SaleOrderCode { get; set; }
        /// <summary>
        /// SaleOrderTime and StorageOutTime default to DateTime.MinValue when unset.
        /// </summary>
        public DateTime SaleOrderTime { get; set; }
        public decimal SaleTotalValue { get; set; }
        public int Status { get; set; }
        public DateTime StorageOutTime { get; set; }
        public int StorageType { get; set; }
        public string UserName { get; set; }
        public string WebSiteMark { get; set; }
        public string storageRateName { get; set; }
    }
}
