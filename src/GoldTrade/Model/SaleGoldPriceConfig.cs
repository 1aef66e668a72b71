using System;

namespace Model
{
    public class SaleGoldPriceConfig
    {
        private static long lastId;

        /// <summary>Each configuration gets its own Id, the key of the price configuration cache.</summary>
        public SaleGoldPriceConfig()
        {
            Id = System.Threading.Interlocked.Increment(ref lastId);
        }
        public SaleGoldPriceConfig(long itemId)
        {
            ItemId = itemId;
            Id = itemId;
        }

        public string Expression { get; set; }
        public int Flags { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public long Id { get; set; }
        public string Name { get; set; }
        public string NoExpression { get; set; }
        public int Priority { get; set; }
        public int Prioritypricetype { get; set; }
        public string Remark { get; set; }
        public decimal Value { get; set; }
        public string WebSiteMark { get; set; }
        public long ItemId { get; set; }
    }
}
