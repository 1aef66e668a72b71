/*
 * Plain data for one game server: its code, an integer ItemID, main and other names, an integer
 * status and a Guid.
 */
using System;

namespace Model
{
    public class GameServerInfo
    {
        public string Code { get; set; }
        public Guid Guid { get; set; }
        public int ItemID { get; set; }
        public string ServerNameMain { get; set; }
        public string ServerNameOther { get; set; }
        public int ServerStatus { get; set; }
    }
}
