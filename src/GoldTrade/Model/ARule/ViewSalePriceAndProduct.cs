/*
 * Adds a nested ARule enum of nine members numbered 0 to 8 in declaration order, SITE_MARK being 0
 * and CONFIGGUID 8.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ViewSalePriceAndProduct
        {
            SITE_MARK,
            GAME_CODE,
            PRICE_RATIO,
            GAMESERVER_CODE,
            PRODUCT_GUID,
            GAMECODE,
            GAMESERVERCODE,
            WEBSITEMARK,
            CONFIGGUID,
        }
    }
}
