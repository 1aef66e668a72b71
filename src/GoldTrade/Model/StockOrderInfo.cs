/*
 * Holds a stock order's contact, bank account, game account, lock, rate and total fields as public
 * settable properties with no validation.
 */
using System;

namespace Model
{
    public class StockOrderInfo
    {
        public string AccountBank { get; set; }
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public int BuyType { get; set; }
        public string CharacterName { get; set; }
        public string Code { get; set; }
        public string CreateIP { get; set; }
        /// <summary>
        /// The DateTime properties here default to DateTime.MinValue, so that value is what an
        /// unset PayTime, GoodsTime or PlanTime reads as.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public string CreateUserName { get; set; }
        public string GameAccountNickname { get; set; }
        public string GameServerCode { get; set; }
        public DateTime GoodsTime { get; set; }
        public Guid Guid { get; set; }
        /// <summary>
        /// Guid links read as Guid.Empty until set.
        /// </summary>
        public Guid GuidGameAccountPart { get; set; }
        public Guid GuidUser { get; set; }
        public string Linkman { get; set; }
        public string LockUserCode { get; set; }
        public string LockUserName { get; set; }
        public string MSNQQ { get; set; }
        /// <summary>
        /// A decimal rate paired with OrderRateName; nothing here keeps the two consistent.
        /// </summary>
        public decimal OrderRate { get; set; }
        public string OrderRateName { get; set; }
        public string PayID { get; set; }
        public DateTime PayTime { get; set; }
        public string PhoneOne { get; set; }
        public string PhoneTwo { get; set; }
        public DateTime PlanTime { get; set; }
        public decimal ReadPrice { get; set; }
        public decimal ReadValue { get; set; }
        public string Remark { get; set; }
        public string SaleOrderCode { get; set; }
        public int Status { get; set; }
        public string StockInUserName { get; set; }
        /// <summary>
        /// Status, BuyType and StockOrderType are plain ints, and no enum in this class constrains
        /// them.
        /// </summary>
        public int StockOrderType { get; set; }
        public decimal StockTotalPrice { get; set; }
        public decimal StockTotalValue { get; set; }
        /// <summary>
        /// Held as a plain string with a public getter, so anything given this object can read it.
        /// </summary>
        public string TradePwd { get; set; }
        public string WebSiteMark { get; set; }
        public string WebUserArea { get; set; }
        public string WebUserName { get; set; }
    }
}
