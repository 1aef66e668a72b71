using System;

namespace Model
{
    public class PeerWebSite
    {
        public Guid PGuid { get; set; }
    }
}
