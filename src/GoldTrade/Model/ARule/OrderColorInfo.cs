/*
 * Adds enum OrderColorInfo to ARule: seven members, OrderColor 0 through OrderStatus 6, in
 * declaration order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum OrderColorInfo
        {
            OrderColor,
            OrderType,
            SiteWebMark,
            GameServerCode,
            OrderSign,
            OrderSort,
            OrderStatus,
        }
    }
}
