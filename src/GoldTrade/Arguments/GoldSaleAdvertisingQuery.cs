/*
 * Settable values; ADTypes and ADSecondTypes are single strings while WebSiteMark is a list, which
 * starts null.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class GoldSaleAdvertisingQuery
    {
        public string ADSecondTypes { get; set; }
        public string ADTypes { get; set; }
        public string COS { get; set; }
        public DateTime EndTime { get; set; }
        public string GameCode { get; set; }
        public DateTime StartTime { get; set; }
        public List<string> WebSiteMark { get; set; }
    }
}
