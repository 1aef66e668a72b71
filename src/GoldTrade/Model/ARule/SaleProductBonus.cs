/*
 * Adds enum SaleProductBonus to ARule: WebSiteMark 0, GameServerCode 1, NextOrLast 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SaleProductBonus
        {
            WebSiteMark,
            GameServerCode,
            NextOrLast,
        }
    }
}
