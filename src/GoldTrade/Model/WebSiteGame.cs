/*
 * Lists a game on a site with its summary, display order and site-type status.
 */
using System;

namespace Model
{
    public class WebSiteGame
    {
        public string GameCode { get; set; }
        public string GameSummary { get; set; }
        public Guid Guid { get; set; }
        public int ShowIndex { get; set; }
        public int SiteTypeStatus { get; set; }
        public string WebSiteMark { get; set; }
    }
}
