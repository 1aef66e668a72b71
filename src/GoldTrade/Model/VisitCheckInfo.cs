/*
 * Describes one visit check: who made, manages, passed or resent it, the player it concerns, a
 * picture held as a System.Drawing.Image, its type, status, summary and times.
 */
using System;
using System.Drawing;

namespace Model
{
    public class VisitCheckInfo
    {
        public DateTime CreateTime { get; set; }
        public Guid CurrentUserGuid { get; set; }
        public string ManagerName { get; set; }
        public string OperatorName { get; set; }
        public DateTime PassedTime { get; set; }
        public Image Picture { get; set; }
        public int Pid { get; set; }
        public Guid PlayerGuid { get; set; }
        public Guid ResendUserGuid { get; set; }
        public string ResendUserName { get; set; }
        public int Status { get; set; }
        public string Summary { get; set; }
        public int Type { get; set; }
    }
}
