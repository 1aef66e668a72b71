/*
 * Holds a named price set, plus a nested enum whose members echo four of its property names.
 */
using System;

namespace Model
{
    public class SaleGoldPriceSet
    {
        /// <summary>
        /// Values run 0 to 3 in declaration order.
        /// </summary>
        public enum Value
        {
            GameServerCode,
            Guid,
            Type,
            WebsiteMark,
        }
        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public string WebsiteMark { get; set; }
    }
}
