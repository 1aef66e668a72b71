/*
 * Payment details for one order (GuidOrder): transaction id, the amounts Price, Handing and
 * RealAmount, currency, card type and number, item name, and the operator's name and time. The
 * payer's details sit under the Price-prefixed fields, which match those in OldSaleOrderInfo.
 */
using System;

namespace Model
{
    public class PaymentPaypal
    {
        public string AccountValue { get; set; }
        public string CreditCardNumber { get; set; }
        public string CreditcardType { get; set; }
        public string CurrencyType { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidOrder { get; set; }
        /// <summary>
        /// A decimal amount beside Price and RealAmount, used under its name as it stands.
        /// </summary>
        public decimal Handing { get; set; }
        public string ItemName { get; set; }
        public DateTime OperateTime { get; set; }
        public string OperateUserName { get; set; }
        public string PTxnID { get; set; }
        public decimal Price { get; set; }
        public string PriceAddress { get; set; }
        /// <summary>
        /// The address check, like the email check, is an integer rather than a Boolean.
        /// </summary>
        public int PriceAddressChecked { get; set; }
        public string PriceCountry { get; set; }
        public string PriceEmail { get; set; }
        public int PriceEmailChecked { get; set; }
        public string PriceFax { get; set; }
        public string PriceFullname { get; set; }
        public string PriceIP { get; set; }
        public string PriceId { get; set; }
        public string PricePhone { get; set; }
        public string PriceStatus { get; set; }
        /// <summary>
        /// The payer's time; OperateTime is a separate field that goes with OperateUserName.
        /// </summary>
        public DateTime PriceTime { get; set; }
        public string PriceZipCode { get; set; }
        public decimal RealAmount { get; set; }
    }
}
