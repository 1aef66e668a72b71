/*
 * Adds enum AccountCoupon to partial class ARule; its eight members run from Guid, 0, to GameCode,
 * 7.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum AccountCoupon
        {
            Guid,
            CouponCode,
            CouponPercent,
            CouponTimeStart,
            CouponTimeEnd,
            WebSiteMark,
            CouponStatus,
            GameCode,
        }
    }
}
