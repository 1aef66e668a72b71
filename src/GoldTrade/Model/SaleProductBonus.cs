/*
 * Holds a bonus rule: base and bonus decimal amounts, bonus product name, and an int type and
 * state, for a server and site.
 */
using System;

namespace Model
{
    public class SaleProductBonus
    {
        public decimal BaseValues { get; set; }
        public string BonusProduct { get; set; }
        public int BonusType { get; set; }
        public decimal BonusValues { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public int State { get; set; }
        public string WebSiteMark { get; set; }
    }
}
