/*
 * Three settable values; PaymentEmails is one string, not a list.
 */
namespace Arguments.CRM
{
    public class GoldOrderStatArgs
    {
        public string PaymentEmails { get; set; }
        public int PromotionType { get; set; }
        public string Websitemark { get; set; }
    }
}
