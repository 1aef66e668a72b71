/*
 * One automatic price mission for a game server and site: code and name, two condition strings, a
 * PriceChange string, an integer type and period, an Enabled flag, a validity window from
 * ValidStartTime to ValidEndTime, and creation and last-run times.
 */
using System;

namespace Model
{
    public class MissionStockAutoPriceInfo
    {
        public string Code { get; set; }
        public string Condition1 { get; set; }
        public string Condition2 { get; set; }
        public DateTime CreateTime { get; set; }
        public bool Enabled { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public DateTime LastRunTime { get; set; }
        public string MissionName { get; set; }
        public int Period { get; set; }
        public string PriceChange { get; set; }
        public int Type { get; set; }
        public DateTime ValidEndTime { get; set; }
        public DateTime ValidStartTime { get; set; }
        public string WebsiteMark { get; set; }
    }
}
