/*
 * One news item of a site: title, content, type as text, status and time.
 */
using System;

namespace Model
{
    public class WebSiteNewsInfo
    {
        public Guid Guid { get; set; }
        public string NewsContent { get; set; }
        public int NewsStatus { get; set; }
        public DateTime NewsTime { get; set; }
        public string NewsTitle { get; set; }
        public string NewsType { get; set; }
        public string WebSiteMark { get; set; }
    }
}
