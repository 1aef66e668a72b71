/*
 * Holds a currency name, unit and decimal rate under its own Guid.
 */
using System;

namespace Model
{
    public class SystemMoneyRate
    {
        public Guid Guid { get; set; }
        public string MoneyName { get; set; }
        public decimal MoneyRate { get; set; }
        public string MoneyUnit { get; set; }
    }
}
