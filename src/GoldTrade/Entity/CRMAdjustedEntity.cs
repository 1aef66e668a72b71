using System;

namespace Entity
{
    /// <summary>A day's CRM sales of a site: the completed orders' total and the adjustment made to it.</summary>
    public class CRMAdjustedEntity
    {
        public DateTime AdjustedDate { get; set; }
        public decimal AdjustedValue { get; set; }
        public Guid Guid { get; set; }
        public decimal OrderValue { get; set; }
        public string Remark { get; set; }
        public string WebSiteMark { get; set; }
    }
}
