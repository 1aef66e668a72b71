/*
 * Adds enum MissionStockAutoPriceInfo to ARule: fourteen members, Code 0 through Enabled 13.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum MissionStockAutoPriceInfo
        {
            Code,
            Condition1,
            Condition2,
            CreateTime,
            GameServerCode,
            LastRunTime,
            MissionName,
            PriceChange,
            ValidEndTime,
            ValidStartTime,
            /// <summary>
            /// Spelled WebsiteMark, value 10, so its name differs in case from the WebSiteMark
            /// members of other ARule enums.
            /// </summary>
            WebsiteMark,
            Type,
            Period,
            Enabled,
        }
    }
}
