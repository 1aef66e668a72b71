/*
 * Daily visitor and distinct-IP counts of a site. The nested Value enum names WebSiteMark and a
 * start and end time.
 */
using System;

namespace Model
{
    public class WebSiteGuestInfo
    {
        public enum Value
        {
            WebSiteMark,
            StartTime,
            EndTime,
        }
        public DateTime CreateTime { get; set; }
        public DateTime Date { get; set; }
        public Guid Guid { get; set; }
        public int VisitorsCount { get; set; }
        public int VisitorsIPCount { get; set; }
        public string WebSiteMark { get; set; }
    }
}
