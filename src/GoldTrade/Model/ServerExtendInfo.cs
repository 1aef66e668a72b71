/*
 * Holds sale, stock and storage decimal totals for one game server code.
 */
namespace Model
{
    public class ServerExtendInfo
    {
        public string GameServerCode { get; set; }
        public decimal SaleValue { get; set; }
        public decimal StockValue { get; set; }
        public decimal StorageValue { get; set; }
    }
}
