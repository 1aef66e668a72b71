/*
 * A coupon for a site and game: its code, integer type and rate type, a decimal percent, a
 * validity window, enable and used flags held as integers, and a creation time.
 */
using System;

namespace Model
{
    public class PLCouponInfo
    {
        /// <summary>
        /// Names seven members by identifier, matching property names; CouponEnable, CouponPercent,
        /// CreateTime, IsUsed and RateType have no entry.
        /// </summary>
        public enum Member
        {
            CouponCode,
            CouponType,
            CouponTimeEnd,
            CouponTimeStart,
            WebSiteMark,
            Guid,
            GameCode,
        }
        public string CouponCode { get; set; }
        public int CouponEnable { get; set; }
        public decimal CouponPercent { get; set; }
        public DateTime CouponTimeEnd { get; set; }
        public DateTime CouponTimeStart { get; set; }
        public int CouponType { get; set; }
        public DateTime CreateTime { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public int IsUsed { get; set; }
        public int RateType { get; set; }
        public string WebSiteMark { get; set; }
    }
}
