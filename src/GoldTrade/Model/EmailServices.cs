/*
 * Declares a settable record of SMTP settings tied to a WebSiteMark; SmtpPort is an int that
 * starts at 0 until set.
 */
using System;

namespace Model
{
    /// <summary>
    /// A site's mail server settings.
    /// </summary>
    public class EmailServices
    {
        public string FromEmail { get; set; }
        public Guid Guid { get; set; }
        public string Password { get; set; }
        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public string UserName { get; set; }
        public string WebSiteMark { get; set; }
    }
}
