/*
 * Declares a contact log entry that holds both GuidPlayer and a full PlayerInfo; nothing here
 * keeps the two in step.
 */
using System;

namespace Model
{
    public class ContactLog
    {
        public string ContactType { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidPlayer { get; set; }
        public string LogContent { get; set; }
        public string ManageName { get; set; }
        public PlayerInfo PlayerInfo { get; set; }
        public int Status { get; set; }
    }
}
