using System.Collections.Generic;
using Model;

namespace Entity
{
    /// <summary>A gold price set with the product prices it sets.</summary>
    public class ConfigPriceSetEntity
    {
        public Model.SaleGoldPriceSet Config { get; set; }
        public List<SalePriceConfig> Prices { get; set; }
    }
}
