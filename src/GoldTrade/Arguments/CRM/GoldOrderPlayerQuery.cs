/*
 * Start and End are strings, not DateTimes, so their format is left to readers; OrderStatus holds
 * strings too.
 */
namespace Arguments.CRM
{
    public class GoldOrderPlayerQuery
    {
        public string End { get; set; }
        public string GameCode { get; set; }
        public bool IsCrm { get; set; }
        public string[] OrderStatus { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string Start { get; set; }
        public string WebSiteMark { get; set; }
    }
}
