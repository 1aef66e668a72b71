/*
 * Account search criteria. AccountStatus is a plain int, so an unset value reads as 0.
 */
using System;

namespace Arguments
{
    public class SearchAccountQuery
    {
        public string AccountName { get; set; }
        public int AccountStatus { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
    }
}
