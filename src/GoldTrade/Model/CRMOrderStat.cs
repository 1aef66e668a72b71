/*
 * Holds order totals per game, with Ordercount typed as decimal like the two amounts.
 */
namespace Model
{
    public class CRMOrderStat
    {
        public string Gamename { get; set; }
        public decimal Orderamount { get; set; }
        public decimal Ordercount { get; set; }
        public decimal Orderprice { get; set; }
    }
}
