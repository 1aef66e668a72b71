/*
 * Realized income, accrual, proffer and ad rate for one site type; PLBudgetResult holds a list of
 * these.
 */
namespace Model
{
    public class PLWebSiteRealize
    {
        public decimal Accrual { get; set; }
        public decimal AdRate { get; set; }
        public decimal InCome { get; set; }
        public decimal Proffer { get; set; }
        public string WebSiteType { get; set; }
    }
}
