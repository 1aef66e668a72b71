/*
 * Declares a flat CRM order record of settable properties: the order code and type, customer
 * contact and payment details, decimal amounts, lock and owner fields, and Guids that link a
 * player and a manager.
 */
using System;

namespace Model
{
    public class CRMOrderInfo
    {
        public string CharacterName { get; set; }
        public string Code { get; set; }
        public string CouponCode { get; set; }
        public string CreateIP { get; set; }
        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// ExtendFlags is a plain int with no enum type attached to it.
        /// </summary>
        public int ExtendFlags { get; set; }
        public string Fullname { get; set; }
        public string GameServerCode { get; set; }
        public decimal GivenValue { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidManage { get; set; }
        public Guid GuidPlayer { get; set; }
        public decimal Handing { get; set; }
        public string LockUserCode { get; set; }
        public string LockUserName { get; set; }
        public int OrderType { get; set; }
        public string Owner { get; set; }
        public string PayMethod { get; set; }
        public string PhoneOne { get; set; }
        public string PhoneTwo { get; set; }
        public decimal Price { get; set; }
        public string PriceEmail { get; set; }
        /// <summary>
        /// PriceTime and CreateTime hold DateTime.MinValue until they are set.
        /// </summary>
        public DateTime PriceTime { get; set; }
        public string Remark { get; set; }
        public decimal SaleTotalPrice { get; set; }
        public decimal SaleTotalValue { get; set; }
        public int Status { get; set; }
        public string WebSiteMark { get; set; }
    }
}
