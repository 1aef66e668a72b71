/*
 * Adds a nested ARule enum of six members, running from NewsContent at 0 to WebSiteMark at 5.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteNewsInfo
        {
            NewsContent,
            NewsStatus,
            NewsTime,
            NewsTitle,
            NewsType,
            WebSiteMark,
        }
    }
}
