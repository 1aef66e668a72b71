/*
 * Adds enum SaleCouponInfo to ARule: twelve members valued 0 to 11.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SaleCouponInfo
        {
            CouponCode,
            CouponStatus,
            /// <summary>
            /// Used, 2, and IsUse, 11, are separate members with separate values.
            /// </summary>
            Used,
            CouponTimeStart,
            CouponTimeEnd,
            WebSiteMark,
            GameServerCode,
            AccessMode,
            DiscountType,
            CreateTime,
            CreateTimeEnd,
            IsUse,
        }
    }
}
