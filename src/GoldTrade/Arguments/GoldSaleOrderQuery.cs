/*
 * A wide set of settable filter flags and values with no behaviour; bools start false, ints 0,
 * DateTimes DateTime.MinValue and SqlGuid Guid.Empty.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class GoldSaleOrderQuery
    {
        public string ADType { get; set; }
        public string BonusValues { get; set; }
        public string CharName { get; set; }
        public string CouponCode { get; set; }
        /// <summary>
        /// Couponcodeisexactitude and Emailisexactitude are separate bools beside CouponCode and
        /// Email; both start false.
        /// </summary>
        public bool Couponcodeisexactitude { get; set; }
        public string Email { get; set; }
        public bool Emailisexactitude { get; set; }
        public DateTime EndTime { get; set; }
        public int ExtendFlags { get; set; }
        public DateTime FindEndTime { get; set; }
        public DateTime FindStartTime { get; set; }
        public DateTime Finishorderfrom { get; set; }
        public DateTime Finishorderto { get; set; }
        public string Flag { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// GameServers and WebSties are string arrays while WebSites is a separate
        /// List&lt;string&gt;; setting one leaves the others null.
        /// </summary>
        public string[] GameServers { get; set; }
        public string IP { get; set; }
        public bool IsHand { get; set; }
        public bool IsOver { get; set; }
        public bool IsProblem { get; set; }
        public bool IsShowPayPrice { get; set; }
        public bool IsTuiJian { get; set; }
        /// <summary>
        /// A string, unlike the bool Is properties around it.
        /// </summary>
        public string IsVip { get; set; }
        public string ListIp { get; set; }
        /// <summary>
        /// MinValue and MaxValue are ints starting 0; nothing keeps MinValue at or below MaxValue.
        /// </summary>
        public int MaxValue { get; set; }
        public int MinValue { get; set; }
        public string OrderCode { get; set; }
        /// <summary>
        /// PageCount, PageIndex and PageSize all start at 0.
        /// </summary>
        public int PageCount { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public List<string> Payment { get; set; }
        public string PriceId { get; set; }
        public DateTime Problemorderfrom { get; set; }
        public DateTime Problemorderto { get; set; }
        public int PromotionType { get; set; }
        public int ResendStatus { get; set; }
        public Guid SqlGuid { get; set; }
        public DateTime StartTime { get; set; }
        public string Status { get; set; }
        public List<string> WebSites { get; set; }
        public string[] WebSties { get; set; }
    }
}
