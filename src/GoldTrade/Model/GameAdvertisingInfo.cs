/*
 * Declares an advertising record of spend, clicks and visits per game and site, with a nested
 * Values enum of seven members valued 0 to 6.
 */
using System;

namespace Model
{
    public class GameAdvertisingInfo
    {
        /// <summary>
        /// Values includes StartTime and EndTime, which have no property here, alongside names that
        /// do match properties.
        /// </summary>
        public enum Values
        {
            EndTime,
            StartTime,
            GameCode,
            WebSiteMark,
            COS,
            ADType,
            ADSecondType,
        }
        public int ADClicks { get; set; }
        public int ADSecondType { get; set; }
        public int ADType { get; set; }
        public decimal Advertising { get; set; }
        public int COS { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime Date { get; set; }
        public string GameCode { get; set; }
        public int GameVisits { get; set; }
        public Guid Guid { get; set; }
        public string WebSiteMark { get; set; }
    }
}
