/*
 * Holds a sale price together with its product for one server and site: product index, name,
 * ratio, status and value, plus the sale price and a bonus key.
 */
using System;
using System.Data;
using DAL.Database.SqlServe;

namespace Model
{
    public class ViewSalePriceAndProduct
    {
        public ViewSalePriceAndProduct()
        {
        }
        /// <summary>
        /// Builds the object from a query row by handing itself and the row to Table.Fill.
        /// </summary>
        public ViewSalePriceAndProduct(DataRow row)
        {
            Table.Fill(this, row);
        }

        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidProduct { get; set; }
        public int ProductIndex { get; set; }
        public string ProductName { get; set; }
        public decimal ProductRatio { get; set; }
        public int ProductStatus { get; set; }
        public decimal ProductValue { get; set; }
        public decimal SaleProductPrice { get; set; }
        public Guid ServerBonusGuid { get; set; }
        public string WebSiteMark { get; set; }
    }
}
