using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using MailModel;

namespace SynchroMessageQueue
{
    /// <summary>
    /// Puts messages on the queues of the message-queue server that the "SynchroMessageQueue"
    /// setting names (http://host:port/): a message is the mission as XML, posted to the queue's
    /// address (server + queue name) and labelled with the task name.
    /// </summary>
    public static class Factory
    {
        public static void Send(string text, string MailTaskName, MissionInfo info)
        {
            string server = ConfigurationManager.AppSettings["SynchroMessageQueue"];
            if (string.IsNullOrEmpty(server))
                throw new ConfigurationErrorsException("setting 'SynchroMessageQueue' is not set");
            using (MemoryStream xml = new MemoryStream())
            using (WebClient client = new WebClient())
            {
                new XmlSerializer(typeof(MissionInfo)).Serialize(xml, info);
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                client.Headers["Label"] = Uri.EscapeDataString(MailTaskName ?? string.Empty);
                client.UploadData(server.TrimEnd('/') + "/" + text, xml.ToArray());
            }
        }
    }
}
