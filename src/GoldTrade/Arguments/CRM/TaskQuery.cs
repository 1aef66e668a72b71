/*
 * Settable values; PlayerLevel is a string rather than the enum, and Status starts at 0.
 */
using System;

namespace Arguments.CRM
{
    public class TaskQuery
    {
        public DateTime EndTime { get; set; }
        public string ManageName { get; set; }
        public string PlayerLevel { get; set; }
        public DateTime StartTime { get; set; }
        public int Status { get; set; }
    }
}
