/*
 * Holds an order Guid with bonus, given and resend values and a status; ResendNumber is an int
 * here but a decimal on SaleOrderInfo.
 */
using System;

namespace Model
{
    public class SynchroGoldOrderOutStorageUpdate
    {
        public decimal BonusValue { get; set; }
        public decimal GivenValue { get; set; }
        public Guid GuidOrder { get; set; }
        public decimal ResendGivenValue { get; set; }
        public int ResendNumber { get; set; }
        public int ResendStatus { get; set; }
        public int Status { get; set; }
    }
}
