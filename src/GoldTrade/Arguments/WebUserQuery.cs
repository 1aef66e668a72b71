/*
 * Web user search criteria covering identity, location, company, server codes, a time span and
 * paging. Some filters come in two forms: an int UserType beside text UserTypes, and one
 * WebSiteMark beside a WebSites array. Status and Level are text, not numbers, and Count is a
 * plain int.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class WebUserQuery
    {
        public string CompanyName { get; set; }
        public int Count { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public List<string> GameServerCode { get; set; }
        public string Level { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string Province { get; set; }
        public string QQ { get; set; }
        public string Status { get; set; }
        public DateTime TimeEnd { get; set; }
        public DateTime TimeStart { get; set; }
        public string UserName { get; set; }
        public int UserType { get; set; }
        public string UserTypes { get; set; }
        public string WebSiteMark { get; set; }
        public string[] WebSites { get; set; }
    }
}
