using System;

namespace Model
{
    public class PeerSiteSaleInfo
    {
        public Guid Guid { get; set; }
    }
}
