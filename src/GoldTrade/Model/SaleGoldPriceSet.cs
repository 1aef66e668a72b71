using System;

namespace Model
{
    public class SaleGoldPriceSet
    {
        public enum Value
        {
            GameServerCode,
            Guid,
            Type,
            WebsiteMark,
        }
        public Model.SaleGoldPriceSet.Value GameServerCode { get; set; }
        public Model.SaleGoldPriceSet.Value Guid { get; set; }
        public Model.SaleGoldPriceSet.Value Type { get; set; }
        public Model.SaleGoldPriceSet.Value WebsiteMark { get; set; }
    }
}
