/*
 * Price setting filters held as lists of server codes, int types and site marks, plus one Guid.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class SaleGoldPriceSetQuery
    {
        public List<string> GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public List<int> Type { get; set; }
        public List<string> WebSiteMark { get; set; }
    }
}
