/*
 * A status report for a character on a game server, tied to a manager Guid, with a receive time,
 * status text, a remark and ServerExp.
 */
using System;

namespace Model
{
    public class PlayerStatusInfo
    {
        public string CharName { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid ManageGuid { get; set; }
        public DateTime ReceiveTime { get; set; }
        public int ServerExp { get; set; }
        public string Status { get; set; }
        public string StatusRemark { get; set; }
    }
}
