/*
 * A peer site's name and URL under PGuid, the same field name PeerSiteSaleInfo uses.
 */
using System;

namespace Model
{
    public class PeerWebSite
    {
        public Guid PGuid { get; set; }
        public string SiteName { get; set; }
        public string SiteUrl { get; set; }
    }
}
