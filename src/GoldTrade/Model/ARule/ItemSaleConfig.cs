/*
 * Adds enum ItemSaleConfig to ARule: five members, GameCode 0 through WebSiteMark 4.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ItemSaleConfig
        {
            GameCode,
            GameName,
            GameSummary,
            State,
            WebSiteMark,
        }
    }
}
