/*
 * Groups three lists of types from the Entity namespace, two of BudgetEntity and one of
 * WebSiteBudget, each null until set.
 */
using System.Collections.Generic;
using Entity;

namespace Model
{
    public class BudgetResult
    {
        public IList<BudgetEntity> DayBudget { get; set; }
        public IList<BudgetEntity> DayRealization { get; set; }
        public IList<WebSiteBudget> WebSiteDayrealization { get; set; }
    }
}
