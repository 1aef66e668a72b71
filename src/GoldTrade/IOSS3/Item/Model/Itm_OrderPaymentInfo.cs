/*
 * Holds one payment record: payer name, email, address and phone, amounts and currency, check
 * flags, transaction ids and timestamps. Its OrderGuid links it to an Itm_OrderInfo row.
 */
using System;

namespace IOSS3.Item.Model
{
    public class Itm_OrderPaymentInfo
    {
        public string AccountValue { get; set; }
        public string Address { get; set; }
        public int? AddressCheck { get; set; }
        public string Country { get; set; }
        public string CreditCardType { get; set; }
        public string CurrencyType { get; set; }
        public int? EmailCheck { get; set; }
        public string FaxNum { get; set; }
        public Guid Guid { get; set; }
        public decimal? Handing { get; set; }
        public string ItemName { get; set; }
        public string OperatorName { get; set; }
        public DateTime? OperatorTime { get; set; }
        /// <summary>
        /// Matched against Itm_OrderInfo.Guid when OrderInfo.GetOrderInfoByPaymentId looks up
        /// orders for a payment id.
        /// </summary>
        public Guid OrderGuid { get; set; }
        public string ParentTxnId { get; set; }
        public DateTime? PayTime { get; set; }
        public string PaymentEmail { get; set; }
        /// <summary>
        /// Several rows may share one PaymentID; every such row appears in the Payments table built
        /// by GetOrderInfoByPaymentId.
        /// </summary>
        public string PaymentID { get; set; }
        public string PaymentIP { get; set; }
        public string PhoneNum { get; set; }
        public decimal? Price { get; set; }
        public string Status { get; set; }
        public string UserName { get; set; }
        public string ZipCode { get; set; }
    }
}
