/*
 * Adds a nested ARule enum of seven members valued 0 to 6; member names are case-sensitive, so
 * webSiteRemark keeps its lowercase w.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteScript
        {
            Guid,
            WebSiteCode,
            WebSiteMark,
            WebSiteName,
            webSiteRemark,
            WebSiteType,
            WebSiteTypeName,
        }
    }
}
