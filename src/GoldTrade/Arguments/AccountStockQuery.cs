/*
 * Six string values with no logic; each starts null until set, and none is checked.
 */
namespace Arguments
{
    public class AccountStockQuery
    {
        public string AccountId { get; set; }
        public string AccountName { get; set; }
        public string PaypalEmail { get; set; }
        public string PlayerName { get; set; }
        public string PlayerPhone { get; set; }
        public string RoleName { get; set; }
    }
}
