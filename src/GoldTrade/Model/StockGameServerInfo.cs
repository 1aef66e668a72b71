/*
 * Holds per-server, per-site storage settings: two decimal values and an int status.
 */
using System;

namespace Model
{
    public class StockGameServerInfo
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal StorageSafeValue { get; set; }
        public int StorageSaveStatus { get; set; }
        public decimal StorageSaveValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
