/*
 * Declares a stock record plus a nested Value enum that names six of its string properties, valued
 * 0 to 5 in order.
 */
using System;

namespace Model
{
    public class AccountStockInfo
    {
        public enum Value
        {
            AccountId,
            AccountName,
            PaypalEmail,
            PlayerName,
            PlayerPhone,
            RoleName,
        }
        public string AccountId { get; set; }
        public string AccountName { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        /// <summary>
        /// PayTime is a string, unlike the DateTime CreateTime, so it gets no date checking from
        /// its type.
        /// </summary>
        public string PayTime { get; set; }
        public string PaypalEmail { get; set; }
        public string PlayerName { get; set; }
        public string PlayerPhone { get; set; }
        public string RoleName { get; set; }
        public decimal StockPrice { get; set; }
    }
}
