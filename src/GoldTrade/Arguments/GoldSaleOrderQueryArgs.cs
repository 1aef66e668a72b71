/*
 * Settable values with paging; WebSites starts null and OrderTime DateTime.MinValue until set.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class GoldSaleOrderQueryArgs
    {
        public string GameServerCode { get; set; }
        public DateTime OrderTime { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public List<string> WebSites { get; set; }
    }
}
