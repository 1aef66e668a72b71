/*
 * Adds enum StockValuePrice to ARule: WebSiteMark 0, GameCode 1, StockType 2, SetStockValue 3.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StockValuePrice
        {
            WebSiteMark,
            GameCode,
            StockType,
            SetStockValue,
        }
    }
}
