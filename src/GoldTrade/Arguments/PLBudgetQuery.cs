/*
 * Budget query criteria: a time span, game and type lists, one int order status and a USD rate.
 * Nothing is defaulted, so the lists start null.
 */
using System;
using System.Collections.Generic;
using Entity;

namespace Arguments
{
    public class PLBudgetQuery
    {
        public DateTime EndTime { get; set; }
        public List<Entity.Game> GameList { get; set; }
        public int OrderStatus { get; set; }
        public DateTime StartTime { get; set; }
        public IList<BudgetEntity> TypeEntity { get; set; }
        public decimal USDRate { get; set; }
    }
}
