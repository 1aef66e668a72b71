using System;

namespace Model
{
    /// <summary>
    /// A gold price seen on a peer site (PGuid) for a game server.
    /// </summary>
    public class PeerSiteSaleInfo
    {
        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid PGuid { get; set; }
        public decimal Price { get; set; }
    }
}
