/*
 * Plain holder of two Guid links, a decimal gift value and its own Guid.
 */
using System;

namespace Model
{
    public class SaleGoldConfigGiftInfo
    {
        public Guid ConfigGuid { get; set; }
        public decimal GiftValue { get; set; }
        public Guid Guid { get; set; }
        public Guid ProductGuid { get; set; }
    }
}
