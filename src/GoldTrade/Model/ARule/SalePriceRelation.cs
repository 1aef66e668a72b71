/*
 * Adds enum SalePriceRelation to ARule: five members, SITE_FATHER 0 through WEBSITE_MARK 4.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SalePriceRelation
        {
            SITE_FATHER,
            GAME_CODE,
            SITE_CHILD,
            SITE_RATIO,
            WEBSITE_MARK,
        }
    }
}
