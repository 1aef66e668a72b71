/*
 * Declares a record that pairs a user Guid and a game server code with a decimal PriceConfig.
 */
using System;

namespace Model
{
    public class B2BPriceSet
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal PriceConfig { get; set; }
        public Guid UserGuid { get; set; }
    }
}
