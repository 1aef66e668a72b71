/*
 * Adds a nested ARule enum of five members valued 0 to 4, infoType being 3.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteBaseInfo
        {
            InfoContent,
            InfoIndex,
            InfoName,
            infoType,
            WebSiteMark,
        }
    }
}
