/*
 * A site's domain, mark, name, SiteMoney text, type and status, with its own key and GuidManage.
 */
using System;

namespace Model
{
    public class WebSiteInfo
    {
        public Guid Guid { get; set; }
        public Guid GuidManage { get; set; }
        public string SiteDomain { get; set; }
        public string SiteMark { get; set; }
        public string SiteMoney { get; set; }
        public string SiteName { get; set; }
        public int SiteStatus { get; set; }
        public int SiteType { get; set; }
    }
}
