/*
 * Holds a web user's profile, linked by GuidUser: contact details, address, bank account and
 * dates.
 */
using System;

namespace Model
{
    public class UserWebInfo
    {
        /// <summary>
        /// Named AccountBand, unlike AccountBank on StockOrderInfo, so code that matches properties
        /// by name treats them as different.
        /// </summary>
        public string AccountBand { get; set; }
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// BirthdayTime and FeastDay default to DateTime.MinValue when unset.
        /// </summary>
        public DateTime BirthdayTime { get; set; }
        public string City { get; set; }
        public string CommanyName { get; set; }
        public string Comments { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public DateTime FeastDay { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidUser { get; set; }
        public string LinkMan { get; set; }
        public string MSNQQ { get; set; }
        public string PhoneOne { get; set; }
        public string PhoneTwo { get; set; }
        public string Province { get; set; }
        /// <summary>
        /// UserLevel is a string here, as it is on UserWebLogin.
        /// </summary>
        public string UserLevel { get; set; }
        public string ZipCode { get; set; }
    }
}
