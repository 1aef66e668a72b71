/*
 * Lists one ordered product's name, price and amount; the nested Member enum holds
 * FK_Itm_OrderInfo_Guid as value 0.
 */
using System;

namespace IOSS3.Item.Model
{
    public class Itm_OrderProductInfo
    {
        public enum Member
        {
            FK_Itm_OrderInfo_Guid,
        }
        public decimal? Amount { get; set; }
        public Guid Guid { get; set; }
        public decimal? Price { get; set; }
        public string ProductName { get; set; }
    }
}
