namespace Model
{
    /// <summary>
    /// A site's sale orders in a time range: their number, coin value and price.
    /// </summary>
    public class SaleWebOrderReport
    {
        public int OrderCount { get; set; }
        public decimal SaleTotalPrice { get; set; }
        public decimal SaleTotalValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
