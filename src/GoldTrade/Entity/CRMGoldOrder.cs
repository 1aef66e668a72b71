/*
 * A gold order as seen in CRM: its code, server, site, value and storage value, status code,
 * creation time, and the manager and operator names.
 */
using System;

namespace Entity
{
    public class CRMGoldOrder
    {
        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public string ManageName { get; set; }
        public string OperateUser { get; set; }
        public string OrderCode { get; set; }
        public decimal OrderValue { get; set; }
        public int Status { get; set; }
        public int StorageValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
