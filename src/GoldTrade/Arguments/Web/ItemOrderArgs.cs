/*
 * Item order query criteria for a time span, game, order and site. PageNow is a string while
 * PageSize is an int, and State is an int.
 */
using System;

namespace Arguments.Web
{
    public class ItemOrderArgs
    {
        public DateTime EndTime { get; set; }
        public string GameCode { get; set; }
        public string OrderCode { get; set; }
        public Guid OrderGuid { get; set; }
        public string PageNow { get; set; }
        public int PageSize { get; set; }
        public DateTime StartTime { get; set; }
        public int State { get; set; }
        public string WebSiteMark { get; set; }
    }
}
