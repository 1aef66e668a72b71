/*
 * Holds one product of a game and site: its name, index, ratio, value, int status and a Guid link
 * to a server bonus.
 */
using System;

namespace Model
{
    public class SaleProductInfo
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public int ProductIndex { get; set; }
        public string ProductName { get; set; }
        public decimal ProductRatio { get; set; }
        public int ProductStatus { get; set; }
        public decimal ProductValue { get; set; }
        public Guid ServerBonusGuid { get; set; }
        public string WebSiteMark { get; set; }
    }
}
