/*
 * Adds enum StockChannelInfo to ARule: nine members, LockUserCode 0 through GameServerCode 8; the
 * CreateTimeComparer pair holds 6 and 7.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StockChannelInfo
        {
            LockUserCode,
            LockUserName,
            GuidClient,
            GuidOrder,
            OrderCode,
            ChannelStatus,
            CreateTimeComparerStart,
            CreateTimeComparerEnd,
            GameServerCode,
        }
    }
}
