/*
 * Settable values; TypeEntity is an IList of BudgetEntity from the Entity namespace, and
 * GameCodeList starts null.
 */
using System;
using System.Collections.Generic;
using Entity;

namespace Arguments
{
    public class GoldBudgetQuery
    {
        public DateTime EndTime { get; set; }
        public List<string> GameCodeList { get; set; }
        public DateTime StartTime { get; set; }
        public IList<BudgetEntity> TypeEntity { get; set; }
        public int USDRate { get; set; }
    }
}
