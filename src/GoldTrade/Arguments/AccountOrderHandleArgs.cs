/*
 * Settable values only; OtherData starts null, so readers must allow for a missing list.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class AccountOrderHandleArgs
    {
        public string Log { get; set; }
        public Guid OrderGuid { get; set; }
        public List<decimal> OtherData { get; set; }
        public Guid WebSiteGuid { get; set; }
    }
}
