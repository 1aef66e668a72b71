/*
 * Adds enum StockGameInfo to ARule: six members, LimitBig 0 through GameCode 5, in declaration
 * order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StockGameInfo
        {
            LimitBig,
            LimitSmall,
            TradeAddress,
            TradeTimeLimit,
            WebSiteMark,
            GameCode,
        }
    }
}
