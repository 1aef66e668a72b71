/*
 * Describes a site script entry: the site's code, mark, name, type code, type name and remark.
 */
using System;

namespace Model
{
    public class WebSiteScript
    {
        public Guid Guid { get; set; }
        public string WebSiteCode { get; set; }
        public string WebSiteMark { get; set; }
        public string WebSiteName { get; set; }
        public string WebSiteType { get; set; }
        public string WebSiteTypeName { get; set; }
        public string webSiteRemark { get; set; }
    }
}
