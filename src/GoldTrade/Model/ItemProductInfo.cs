/*
 * One item product on sale for a game server and site: name, photo URL, remark, decimal price and
 * value, a display index, an item type Guid, and a State held as text rather than a number.
 */
using System;

namespace Model
{
    public class ItemProductInfo
    {
        public string GameServerCode { get; set; }
        public string GameServerName { get; set; }
        public Guid Guid { get; set; }
        public string ItemName { get; set; }
        public string ItemPhotoUrl { get; set; }
        public decimal ItemPrice { get; set; }
        public string ItemRemark { get; set; }
        public int ItemShowIndex { get; set; }
        public Guid ItemTypeGuid { get; set; }
        public decimal ItemValue { get; set; }
        public string State { get; set; }
        public string WebSiteMark { get; set; }
    }
}
