/*
 * Settable values with paging and no logic; strings and collections start null, ints 0, times
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class AccountSaleOrderQuery
    {
        public string AccountId { get; set; }
        public Guid AccountInfoGuid { get; set; }
        public string Code { get; set; }
        public string CouponCode { get; set; }
        public DateTime CreatetimeEnd { get; set; }
        public DateTime CreatetimeStart { get; set; }
        public string FullName { get; set; }
        public string GameCode { get; set; }
        public string GameServerCode { get; set; }
        /// <summary>
        /// OrderStatus is a List&lt;int&gt; and Status a separate int[]; setting one leaves the
        /// other null.
        /// </summary>
        public List<int> OrderStatus { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string PayCode { get; set; }
        public string PaypalEmail { get; set; }
        public int[] Status { get; set; }
        public string WebSitemark { get; set; }
        public string[] Websites { get; set; }
    }
}
