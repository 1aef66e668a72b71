/*
 * One named, typed and ordered block of content of a site, keyed by Guid and grouped by
 * WebSiteMark.
 */
using System;

namespace Model
{
    public class WebSiteBaseInfo
    {
        public Guid Guid { get; set; }
        public string InfoContent { get; set; }
        public int InfoIndex { get; set; }
        public string InfoName { get; set; }
        public string WebSiteMark { get; set; }
        public int infoType { get; set; }
    }
}
