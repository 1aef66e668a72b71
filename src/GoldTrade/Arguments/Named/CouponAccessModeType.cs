/*
 * Access modes with explicit values: AllAccessDisability is -1 and the rest run 1 to 4, so the
 * default 0 names no member.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum CouponAccessModeType
        {
            AllAccessDisability = -1,
            AllAccessEnable = 1,
            WebSingleGameMulitDisability = 2,
            WebSiteDisability = 3,
            GameDisability = 4,
        }
    }
}
