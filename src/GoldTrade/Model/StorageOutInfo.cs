using System;

namespace Model
{
    public class StorageOutInfo
    {
        public string Comments { get; set; }
        public int FormType { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidGameAccountPart { get; set; }
        public decimal TradeValue { get; set; }
    }
}
