/*
 * A log entry for a player (GuidPlayer): its content, an integer type and status, the manager's
 * name and the time.
 */
using System;

namespace Model
{
    public class PlayerLog
    {
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidPlayer { get; set; }
        public string LogContent { get; set; }
        public int LogType { get; set; }
        public string ManageName { get; set; }
        public int Status { get; set; }
    }
}
