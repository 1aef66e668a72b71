/*
 * Holds a site pairing with a decimal ratio; one constructor fills it from another instance.
 */
using System;
using DAL.Database.SqlServe;

namespace Model
{
    public class SalePriceRelation
    {
        public SalePriceRelation()
        {
        }
        /// <summary>
        /// All the work is handed to Table.Copy, called with the source first and this new instance
        /// second; properties keep their defaults until that call.
        /// </summary>
        public SalePriceRelation(SalePriceRelation relation)
        {
            Table.Copy(relation, this);
        }

        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string SiteChild { get; set; }
        public string SiteFather { get; set; }
        public decimal SiteRatio { get; set; }
        public string WebSiteMark { get; set; }
    }
}
