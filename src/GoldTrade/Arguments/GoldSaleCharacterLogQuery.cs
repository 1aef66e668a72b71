/*
 * Settable values with paging; PageIndex and PageSize start 0 and the time bounds
 * DateTime.MinValue, none checked here.
 */
using System;

namespace Arguments
{
    public class GoldSaleCharacterLogQuery
    {
        public string CharacterName { get; set; }
        public DateTime EndTime { get; set; }
        public string GameServerCode { get; set; }
        public string OperateUserCode { get; set; }
        public string OrderCode { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public DateTime StartTime { get; set; }
    }
}
