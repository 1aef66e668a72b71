/*
 * Contact details of an order's player: character, full name, email and a price email, two phone
 * numbers, server, site and creation time.
 */
using System;

namespace Entity
{
    public class OrderPlayerInfo
    {
        public string CharacterName { get; set; }
        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        public string Fullname { get; set; }
        public string GameServerCode { get; set; }
        public string PhoneOne { get; set; }
        public string PhoneTwo { get; set; }
        public string PriceEmail { get; set; }
        public string WebSiteMark { get; set; }
    }
}
