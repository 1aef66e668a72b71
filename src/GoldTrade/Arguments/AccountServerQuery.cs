/*
 * Two settable values; SearchAccountGuid reads Guid.Empty until assigned.
 */
using System;

namespace Arguments
{
    public class AccountServerQuery
    {
        public string GameServerCode { get; set; }
        public Guid SearchAccountGuid { get; set; }
    }
}
