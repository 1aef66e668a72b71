/*
 * Adds enum StockGameServerInfo to ARule: WebSiteMark is 0 and GameCode 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StockGameServerInfo
        {
            WebSiteMark,
            GameCode,
        }
    }
}
