/*
 * Holds a user's storage details for one game server: value, price, implementation price, slots
 * and remarks, with the user's name and type.
 */
using System;

namespace Model
{
    public class UserWebGameServer
    {
        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public decimal GameServerStorageImplementationPrice { get; set; }
        public decimal GameServerStoragePrice { get; set; }
        public string GameServerStorageRemarks { get; set; }
        public string GameServerStorageSlots { get; set; }
        /// <summary>
        /// Spelt GameServerStroageValue, and anything that refers to this property by name must use
        /// that spelling.
        /// </summary>
        public decimal GameServerStroageValue { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidUser { get; set; }
        public string UserName { get; set; }
        public int UserType { get; set; }
    }
}
