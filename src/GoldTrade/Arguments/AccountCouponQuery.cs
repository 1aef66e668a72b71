/*
 * Plain property bag with no logic: strings start null, both ints 0, both DateTimes
 * DateTime.MinValue and Guid Guid.Empty until a caller sets them.
 */
using System;

namespace Arguments
{
    public class AccountCouponQuery
    {
        public string CouponCode { get; set; }
        public int CouponPercent { get; set; }
        public int CouponStatus { get; set; }
        public DateTime CouponTimeEnd { get; set; }
        public DateTime CouponTimeStart { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public string WebSiteMark { get; set; }
    }
}
