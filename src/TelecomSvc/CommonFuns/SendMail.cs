using System.Configuration;
using System.Net.Mail;

namespace CommonFuns
{
    /// <summary>
    /// Sends the site's notices. The mail goes through SmtpClient into the pickup folder that the
    /// appSettings key "MailPickupDirectory" names, from the address in "MailFrom", in place of the
    /// Lotus Notes server.
    /// </summary>
    public class SendMail
    {
        /// <summary>
        /// Sends one mail to the recipients (separated by ',' or ';'). The password opened the
        /// sender's Notes mailbox; the pickup folder needs none.
        /// </summary>
        public bool SendNotesMail(string subject, string body, string recipients, string password)
        {
            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress(ConfigurationManager.AppSettings["MailFrom"]);
                foreach (string recipient in recipients.Split(',', ';'))
                {
                    if (recipient.Trim().Length > 0)
                        message.To.Add(recipient.Trim());
                }
                message.Subject = subject;
                message.Body = body;
                SmtpClient client = new SmtpClient();
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                client.PickupDirectoryLocation = ConfigurationManager.AppSettings["MailPickupDirectory"];
                client.Send(message);
            }
            return true;
        }
    }
}
