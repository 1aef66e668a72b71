/*
 * Groups a site's BudgetEntity list under its WebSiteMark. The list starts empty, not null.
 */
using System.Collections.Generic;
using Entity;

namespace Model
{
    public class WebSiteBudget
    {
        public IList<BudgetEntity> WebSiteBudgetList { get; set; } = new List<BudgetEntity>();
        public string WebSiteMark { get; set; }
    }
}
