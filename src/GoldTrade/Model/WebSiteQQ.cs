/*
 * One QQ contact shown on a site, with its sort order and a Guid-typed QQType.
 */
using System;

namespace Model
{
    public class WebSiteQQ
    {
        public Guid Guid { get; set; }
        public string QQName { get; set; }
        public string QQNumber { get; set; }
        public int QQSort { get; set; }
        public Guid QQType { get; set; }
        public string WebSiteMark { get; set; }
    }
}
