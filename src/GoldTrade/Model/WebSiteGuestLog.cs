/*
 * One log line about a guest, tied to it by GuestGuid, with the operator's code and name and the
 * time.
 */
using System;

namespace Model
{
    public class WebSiteGuestLog
    {
        public DateTime CreateTime { get; set; }
        public Guid GuestGuid { get; set; }
        public Guid Guid { get; set; }
        public string LogContent { get; set; }
        public string OperatorUserCode { get; set; }
        public string OperatorUserName { get; set; }
    }
}
