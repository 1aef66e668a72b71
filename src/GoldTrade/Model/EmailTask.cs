/*
 * Declares an email task record with a subject, a body, the IsBodyHtml and Enabled flags, the ints
 * Degree and Interval, and a StrDatetime time.
 */
using System;

namespace Model
{
    public class EmailTask
    {
        public DateTime Addtime { get; set; }
        public string Body { get; set; }
        public int Degree { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public Guid Guid { get; set; }
        /// <summary>
        /// This class does not fix a unit for Interval; it is a plain int that starts at 0.
        /// </summary>
        public int Interval { get; set; }
        public bool IsBodyHtml { get; set; }
        public string MailTaskName { get; set; }
        public string MailTaskType { get; set; }
        public DateTime StrDatetime { get; set; }
        public string Subject { get; set; }
        public string WebSiteMark { get; set; }
    }
}
