/*
 * Flat record of one sale order: the customer and character details, the game server and site it
 * belongs to, decimal amounts (price, total price, sale value, bonus, given value, handling,
 * refund price, resend number), and the payer's details under the Price-prefixed fields. Each
 * admin step (charge-back, check, error, lock, price, refund, storage) has its own pair of an
 * admin user name and a time. It holds data only and keeps no rule tying these fields together.
 */
using System;

namespace Model
{
    public class OldSaleOrderInfo
    {
        public decimal BonusValue { get; set; }
        public string CharacterName { get; set; }
        public string ChargeBackAdminUsername { get; set; }
        public DateTime ChargeBackTime { get; set; }
        public string CheckAdminUsername { get; set; }
        public DateTime CheckTime { get; set; }
        public string Code { get; set; }
        public string Comments { get; set; }
        public string CreateIP { get; set; }
        public DateTime CreateTime { get; set; }
        public string ETCPhone { get; set; }
        public string Email { get; set; }
        public string ErrorAdminUsername { get; set; }
        public DateTime ErrorTime { get; set; }
        public string FromeUrl { get; set; }
        public string Fullname { get; set; }
        public string GameServerCode { get; set; }
        public decimal GivenValue { get; set; }
        public Guid Guid { get; set; }
        public decimal Handling { get; set; }
        public string IELanguage { get; set; }
        /// <summary>
        /// Resend is an integer here, while the resend amount, ResendNumber, is a decimal.
        /// </summary>
        public int IsResend { get; set; }
        public string LockAdminUsername { get; set; }
        public DateTime LockTime { get; set; }
        /// <summary>
        /// A second code string held beside Code; the two are separate fields.
        /// </summary>
        public string OnlyCode { get; set; }
        public string PayMethod { get; set; }
        public decimal Price { get; set; }
        public string PriceAddress { get; set; }
        /// <summary>
        /// The address check, like the email check below, is an integer rather than a Boolean.
        /// </summary>
        public int PriceAddressChecked { get; set; }
        public DateTime PriceAdminTime { get; set; }
        public string PriceAdminUsername { get; set; }
        public string PriceCountry { get; set; }
        public string PriceEmail { get; set; }
        public int PriceEmailChecked { get; set; }
        public string PriceFax { get; set; }
        public string PriceFullname { get; set; }
        public string PriceIP { get; set; }
        public string PriceId { get; set; }
        public string PricePhone { get; set; }
        /// <summary>
        /// The payment status is text, kept apart from the integer order Status further down.
        /// </summary>
        public string PriceStatus { get; set; }
        public DateTime PriceTime { get; set; }
        public string PriceZipCode { get; set; }
        public string RefundAdminUsername { get; set; }
        public decimal RefundPrice { get; set; }
        public DateTime RefundTime { get; set; }
        public decimal ResendNumber { get; set; }
        public decimal SaleValue { get; set; }
        public int Status { get; set; }
        public string StorageAdminUsername { get; set; }
        public DateTime StorageTime { get; set; }
        public decimal TotalPrice { get; set; }
        public string USAPhone { get; set; }
        public string WebSiteMark { get; set; }
    }
}
