/*
 * Nine string values and no logic; each starts null, and none is trimmed, checked or combined
 * here.
 */
namespace Arguments
{
    public class GoldSaleHistoryOrderQuery
    {
        public string CharacterName { get; set; }
        public string CreateIP { get; set; }
        public string CreditCardNumber { get; set; }
        public string Email { get; set; }
        public string PaymentEmail { get; set; }
        public string PaymentPhone { get; set; }
        public string PaymentUserName { get; set; }
        public string SiteMark { get; set; }
        public string UserName { get; set; }
    }
}
