/*
 * Per-manager CRM sales totals: order count, total price and total value, keyed by manager Guid
 * and name.
 */
using System;

namespace Entity
{
    public class CRMSaleOrderAnalysisEntity
    {
        public Guid ManageGuid { get; set; }
        public string ManageName { get; set; }
        public int OrderCount { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal TotalValue { get; set; }
    }
}
