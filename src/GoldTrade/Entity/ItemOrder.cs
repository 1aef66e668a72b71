/*
 * Wraps a single ItemOrderInfo and adds no other data.
 */
using Model;

namespace Entity
{
    public class ItemOrder
    {
        public ItemOrderInfo OrderInfo { get; set; }
    }
}
