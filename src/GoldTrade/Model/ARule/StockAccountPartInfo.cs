/*
 * Adds enum StockAccountPartInfo to ARule: GameAccountPartName 0, GameServerCode 1, WebSiteMark 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StockAccountPartInfo
        {
            GameAccountPartName,
            GameServerCode,
            WebSiteMark,
        }
    }
}
