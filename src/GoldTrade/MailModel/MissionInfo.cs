/*
 * Describes one mail job: site mark, subject, body, HTML flag, recipients, task type, order type
 * and order Guid.
 */
using System;

namespace MailModel
{
    public class MissionInfo
    {
        public MissionInfo()
        {
        }
        /// <summary>
        /// TaskType and OrderType stay at value 0, Immediate and Sale, and OrderGuid at Guid.Empty;
        /// mailTo is stored by reference, not copied.
        /// </summary>
        public MissionInfo(string WebSiteMark, string subject, string body, bool IsBodyHtml, string[] mailTo)
        {
            this.WebSiteMark = WebSiteMark;
            Subject = subject;
            Body = body;
            this.IsBodyHtml = IsBodyHtml;
            SendToList = mailTo;
        }

        public string Body { get; set; }
        public bool IsBodyHtml { get; set; }
        public Guid OrderGuid { get; set; }
        public OrderType OrderType { get; set; }
        public string[] SendToList { get; set; }
        public string Subject { get; set; }
        public MailTaskType TaskType { get; set; }
        public string WebSiteMark { get; set; }
    }
}
