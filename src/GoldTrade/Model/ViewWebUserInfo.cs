/*
 * Combines a site user's login record (name, password, status, login count, last login time and
 * IP, user type) with the profile: contacts, address, birthday, bank account, integral points and
 * level. It has no behaviour.
 */
using System;

namespace Model
{
    public class ViewWebUserInfo
    {
        public string AccountBand { get; set; }
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Birthday, creation and last-login times are plain DateTime. A user with none of them set
        /// holds DateTime.MinValue in each, not null.
        /// </summary>
        public DateTime BirthdayTime { get; set; }
        public string City { get; set; }
        public string Comments { get; set; }
        public string CompanyName { get; set; }
        public string Country { get; set; }
        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        public string Fullname { get; set; }
        public int Integral { get; set; }
        public string Level { get; set; }
        public string LinkMan { get; set; }
        public int LoginCount { get; set; }
        public string MSNQQ { get; set; }
        public string Password { get; set; }
        public string PhoneOne { get; set; }
        public string PhoneTwo { get; set; }
        public string Province { get; set; }
        public int Status { get; set; }
        public Guid UserInfoGuid { get; set; }
        public Guid UserLoginGuid { get; set; }
        public int UserType { get; set; }
        public string Username { get; set; }
        public string WebSiteMark { get; set; }
        public string ZipCode { get; set; }
        public string lastLogiinIp { get; set; }
        public DateTime lastLoginTime { get; set; }
    }
}
