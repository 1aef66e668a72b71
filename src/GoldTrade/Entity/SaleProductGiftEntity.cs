/*
 * A product's gift amount within a price config: product name and value, gift value, game and
 * site.
 */
using System;

namespace Entity
{
    public class SaleProductGiftEntity
    {
        public Guid ConfigGuid { get; set; }
        public string GameCode { get; set; }
        public decimal GiftValue { get; set; }
        public Guid ProductGuid { get; set; }
        public string ProductName { get; set; }
        public decimal ProductValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
