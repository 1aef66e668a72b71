/*
 * Holds one reminder: its type, status, description and times, the user it is for, and target
 * Guids and code.
 */
using System;

namespace Model
{
    public class SysRemindInfo
    {
        public Guid Guid { get; set; }
        public DateTime RemindCreateTime { get; set; }
        public string RemindDescription { get; set; }
        public DateTime RemindTime { get; set; }
        /// <summary>
        /// A plain int; RemindType in Model.Sys has one member, valued 0, but nothing here enforces
        /// it.
        /// </summary>
        public int RemindType { get; set; }
        public Guid RemindUserGuid { get; set; }
        public int Status { get; set; }
        public string TargetCode { get; set; }
        public Guid TargetDeptGuid { get; set; }
        public Guid TargetGuid { get; set; }
        public string UserName { get; set; }
    }
}
