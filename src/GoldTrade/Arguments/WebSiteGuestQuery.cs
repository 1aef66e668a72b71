/*
 * A start and end time and one site mark, all plain properties.
 */
using System;

namespace Arguments
{
    public class WebSiteGuestQuery
    {
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
        public string WebSiteMark { get; set; }
    }
}
