/*
 * One item order: the customer's full name, email, two phones and character name; the game and
 * server it targets (server code plus name); an order code, comments, creation time, an integer
 * state and site mark; and decimal sale total price and value. It carries data only.
 */
using System;

namespace Model
{
    public class ItemOrderInfo
    {
        public string CharacterName { get; set; }
        public string Comments { get; set; }
        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string GameCode { get; set; }
        public string GameServerCode { get; set; }
        public string GameServerName { get; set; }
        public Guid Guid { get; set; }
        public string OrderCode { get; set; }
        public string PhoneOne { get; set; }
        public string PhoneTwo { get; set; }
        public decimal SaleTotalPrice { get; set; }
        public decimal SaleTotalValue { get; set; }
        public int State { get; set; }
        public string WebSiteMark { get; set; }
    }
}
