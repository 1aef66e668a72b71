/*
 * Adds a nested ARule enum of five members, from WebSiteMark at 0 to QQSort at 4.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteQQ
        {
            WebSiteMark,
            QQType,
            QQName,
            QQNumber,
            QQSort,
        }
    }
}
