/*
 * Sets an integer sale status for one game server on one site.
 */
using System;

namespace Model
{
    public class SaleConfig
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public int SaleStatus { get; set; }
        public string WebSiteMark { get; set; }
    }
}
