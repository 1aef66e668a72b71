/*
 * Stock-out search criteria over account part, company, operator, sale order and site fields. It
 * has two time spans, one for order time and one plain.
 */
using System;

namespace Arguments
{
    public class StorageOutQuery
    {
        public Guid AccountPartGuid { get; set; }
        public string Company { get; set; }
        public string GameServerCode { get; set; }
        public string OperateUser { get; set; }
        public int OrderStatus { get; set; }
        public DateTime OrderTimeEnd { get; set; }
        public DateTime OrderTimeStart { get; set; }
        public string SaleOrderCode { get; set; }
        public Guid SaleOrderGuid { get; set; }
        /// <summary>
        /// This is nullable, unlike OrderStatus: unset is null here but 0 there.
        /// </summary>
        public int? Status { get; set; }
        public DateTime TimeEnd { get; set; }
        public DateTime TimeStart { get; set; }
        public int? Type { get; set; }
        public string UserName { get; set; }
        public string WebSiteMark { get; set; }
    }
}
