/*
 * Holds one item order as plain settable properties: buyer contact and address, game character and
 * server, coupon, prices, status and payment method. Nothing is validated or computed here;
 * OrderInfo reads and saves whole instances by passing them to Table.Select and Table.Update.
 */
using System;

namespace IOSS3.Item.Model
{
    public class Itm_OrderInfo
    {
        public string AccountName { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// A non-nullable decimal, so an unset value reads as 0, not null; OriginTotalPrice behaves
        /// the same, while TotalPrice can hold null.
        /// </summary>
        public decimal Aftercouponprice { get; set; }
        public string CharClass { get; set; }
        public int? CharLevel { get; set; }
        public string CharName { get; set; }
        public string Code { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string Couponcode { get; set; }
        /// <summary>
        /// A non-nullable Guid, so an order with no coupon set carries Guid.Empty here.
        /// </summary>
        public Guid Couponguid { get; set; }
        public string CreateIP { get; set; }
        public DateTime? CreateTime { get; set; }
        public string Email { get; set; }
        public string FromUrl { get; set; }
        public string FullName { get; set; }
        public int GCOrderID { get; set; }
        public Guid Guid { get; set; }
        public string OperatorName { get; set; }
        public string OriginMType { get; set; }
        public decimal OriginTotalPrice { get; set; }
        public string Password { get; set; }
        public string PayMethod { get; set; }
        public string PhoneNum { get; set; }
        public string Remark { get; set; }
        public string ServerCode { get; set; }
        public DateTime? StartTime { get; set; }
        public int? Status { get; set; }
        public string SupporterName { get; set; }
        public decimal? TotalPrice { get; set; }
        public string WebSiteMark { get; set; }
    }
}
