/*
 * Budget figures for a game and site: income, accrual, advertising rate and proffer with its
 * percent, plus a site type and a list of sites.
 */
using System.Collections.Generic;

namespace Entity
{
    public class BudgetEntity
    {
        public decimal Accrual { get; set; }
        public decimal AdRate { get; set; }
        public string GameCode { get; set; }
        public decimal InCome { get; set; }
        public decimal Proffer { get; set; }
        public decimal ProfferPercent { get; set; }
        public List<string> WebSiteList { get; set; }
        public string WebSiteMark { get; set; }
        public string WebSiteType { get; set; }
    }
}
