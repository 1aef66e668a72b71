/*
 * Settable values with no logic; StartTime/EndTime and PayStartTime/PayEndTime are two windows,
 * each bound DateTime.MinValue when unset.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class GoldStockOrderQuery
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string CreateUserName { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// GameServers and WebSties are arrays and WebUsers a List; all start null.
        /// </summary>
        public string[] GameServers { get; set; }
        public string OrderCode { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public DateTime PayEndTime { get; set; }
        public DateTime PayStartTime { get; set; }
        public DateTime StartTime { get; set; }
        /// <summary>
        /// Nullable, like WebUserPayType, so null can be told apart from 0, unlike PageIndex and
        /// PageSize.
        /// </summary>
        public int? Status { get; set; }
        public string[] WebSties { get; set; }
        public Guid WebUserGuid { get; set; }
        public int? WebUserPayType { get; set; }
        public string WebUsername { get; set; }
        public List<string> WebUsers { get; set; }
    }
}
