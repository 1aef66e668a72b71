/*
 * Adds enum SalePrice to ARule: WEB_SITE is 0 and GAME_CODE 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SalePrice
        {
            WEB_SITE,
            GAME_CODE,
        }
    }
}
