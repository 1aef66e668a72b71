/*
 * Holds one task: its type, status, colour, contact cycle, player level, manager name, comment and
 * creation time.
 */
using System;

namespace Model
{
    public class TaskInfo
    {
        public string Comment { get; set; }
        public int ContactCyc { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public string ManageName { get; set; }
        public string PlayerLevel { get; set; }
        public int Status { get; set; }
        public string TaskColor { get; set; }
        public int TaskType { get; set; }
    }
}
