namespace Arguments
{
    public static partial class Named
    {
        public enum CouponAccessModeType
        {
            AllAccessDisability,
            AllAccessEnable,
            WebSingleGameMulitDisability,
            WebSiteDisability,
            GameDisability,
        }
    }
}
