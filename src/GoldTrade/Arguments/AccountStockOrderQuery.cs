/*
 * Settable values only; strings and Status start null, ints 0, times DateTime.MinValue and
 * AccountInfoGuid Guid.Empty.
 */
using System;

namespace Arguments
{
    public class AccountStockOrderQuery
    {
        public Guid AccountInfoGuid { get; set; }
        public string Code { get; set; }
        public DateTime CreatetimeEnd { get; set; }
        public DateTime CreatetimeStart { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string GameCode { get; set; }
        public string GameServerCode { get; set; }
        /// <summary>
        /// OrderType, PageIndex and PageSize start at 0, so an unset value cannot be told from an
        /// explicit 0.
        /// </summary>
        public int OrderType { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int[] Status { get; set; }
        public string WebSitemark { get; set; }
    }
}
