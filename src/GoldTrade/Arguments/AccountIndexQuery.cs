/*
 * Settable values only; WebSiteGuid is a Guid while WebSiteGuidList holds strings, and that list
 * starts null, not empty.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class AccountIndexQuery
    {
        public string GameCode { get; set; }
        public string ID { get; set; }
        public Guid WebSiteGuid { get; set; }
        public List<string> WebSiteGuidList { get; set; }
    }
}
