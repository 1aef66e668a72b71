/*
 * A price band for an item name from ItemBegin to ItemEnd, with a decimal price, an integer time
 * and an index.
 */
using System;

namespace Model
{
    public class PLItemPriceInfo
    {
        public Guid Guid { get; set; }
        public Guid GuidItemName { get; set; }
        public int ItemBegin { get; set; }
        public int ItemEnd { get; set; }
        public int ItemIndex { get; set; }
        public decimal ItemPrice { get; set; }
        public int ItemTime { get; set; }
    }
}
