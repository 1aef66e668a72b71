/*
 * Adds enum SaleConfig to ARule: GameServerCode 0, WebSiteMark 1, SaleStatus 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SaleConfig
        {
            GameServerCode,
            WebSiteMark,
            SaleStatus,
        }
    }
}
