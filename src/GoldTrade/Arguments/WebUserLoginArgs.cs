/*
 * Login input. Type is a WebUserType, whose only member is 1, so the default 0 names no member.
 */
using System;

namespace Arguments
{
    public class WebUserLoginArgs
    {
        public string Password { get; set; }
        public Named.WebUserType Type { get; set; }
        public string UserName { get; set; }
        public string WebSiteMark { get; set; }
    }
}
