/*
 * A site's news type: Guid key, code and name.
 */
using System;

namespace Model
{
    public class WebSiteNewsType
    {
        public Guid Guid { get; set; }
        public string TypeCode { get; set; }
        public string TypeName { get; set; }
        public string WebSiteMark { get; set; }
    }
}
