/*
 * Groups a budget, its realized figures and a list of per-site realized values.
 */
using System.Collections.Generic;
using Entity;

namespace Model
{
    public class PLBudgetResult
    {
        public BudgetEntity Budget { get; set; }
        public BudgetEntity Realize { get; set; }
        public IList<PLWebSiteRealize> WebRealize { get; set; }
    }
}
