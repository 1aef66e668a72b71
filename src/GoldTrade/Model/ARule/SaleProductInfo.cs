/*
 * Adds enum SaleProductInfo to ARule: eight members, GameCode 0 through ServerBonusGuid 7, in
 * declaration order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SaleProductInfo
        {
            GameCode,
            ProductIndex,
            ProductName,
            ProductRatio,
            ProductStatus,
            ProductValue,
            WebSiteMark,
            ServerBonusGuid,
        }
    }
}
