using System;

namespace Model
{
    /// <summary>
    /// A row of the leaders' accounting report: a department's cost on a server and site.
    /// </summary>
    public class DeptReportCost
    {
        public decimal F_Cost { get; set; }
        public DateTime F_CreateTime { get; set; }
        public string F_DeptName { get; set; }
        public string F_GameServerCode { get; set; }
        public Guid F_Guid { get; set; }
        public string F_Remark { get; set; }
        public string F_WebSiteMark { get; set; }
    }
}
