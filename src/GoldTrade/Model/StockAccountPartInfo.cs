/*
 * Holds an account part's name with its server code, site mark and Guid.
 */
using System;

namespace Model
{
    public class StockAccountPartInfo
    {
        public string GameAccountPartName { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string WebSiteMark { get; set; }
    }
}
