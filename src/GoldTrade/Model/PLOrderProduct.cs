/*
 * One product line of an order (GuidOrder): name, content, integer type, decimal price, an
 * Assigned flag and a creation time.
 */
using System;

namespace Model
{
    public class PLOrderProduct
    {
        public bool Assigned { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidOrder { get; set; }
        public string ItemContent { get; set; }
        public string ItemName { get; set; }
        public decimal ItemPrice { get; set; }
        public int ItemType { get; set; }
    }
}
