/*
 * Links an order Guid to a product Guid with an integer Number.
 */
using System;

namespace Model
{
    public class ItemOrderProduct
    {
        public int Number { get; set; }
        public Guid OrderGuid { get; set; }
        public Guid ProductGuid { get; set; }
    }
}
