using System;

namespace Arguments
{
    public class StorageInQuery
    {
        public string AccountEmail { get; set; }
        public Guid AccountPartGuid { get; set; }
        public string CharName { get; set; }
        public int FormType { get; set; }
        public string GameServerCode { get; set; }
        public int Status { get; set; }
        public string StockOrderCode { get; set; }
        public Guid StockOrderGuid { get; set; }
        public DateTime TimeEnd { get; set; }
        public DateTime TimeStart { get; set; }
        public int? Type { get; set; }
        public string UserName { get; set; }
        public string WebSiteMark { get; set; }
    }
}
