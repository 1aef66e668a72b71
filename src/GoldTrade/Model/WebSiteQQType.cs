/*
 * A QQ contact type: Guid key, code and name.
 */
using System;

namespace Model
{
    public class WebSiteQQType
    {
        public Guid Guid { get; set; }
        public string QQTypeCode { get; set; }
        public string QQTypeName { get; set; }
    }
}
