/*
 * Settable values with no logic; each list starts null, each Guid Guid.Empty, and both creation
 * times DateTime.MinValue until a caller sets them.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class AccountPlayerQuery
    {
        public DateTime CreateET { get; set; }
        public DateTime CreateST { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public List<string> GameServerList { get; set; }
        public Guid Guid { get; set; }
        public Guid Manageguid { get; set; }
        public string OrderCode { get; set; }
        /// <summary>
        /// PageIndex and PageSize start at 0, and nothing here checks their range.
        /// </summary>
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public List<int> PlayerLevel { get; set; }
        public List<int> PlayerStatus { get; set; }
        public int PlayerType { get; set; }
        public string PriceEmail { get; set; }
        public List<string> WebSiteMark { get; set; }
    }
}
