// A replacement for the outside message-queue server that the game-gold platform sends its mail
// missions to, written from its caller (SynchroMessageQueue.Factory.Send): an HttpListener on
// 127.0.0.1 that takes each message posted to http://127.0.0.1:port/<queue>. The messages of the
// "mail" queue (a mission as XML: subject, body, HTML or not, addresses) are delivered by
// SmtpClient to the pickup folder that the "MailPickupDirectory" setting names.
using System;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Xml;

namespace Stubs
{
	public class MessageQueue : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();

		/// <summary>The server's address, that the "SynchroMessageQueue" setting is pointed at.</summary>
		public string Url { get; private set; }

		/// <summary>Starts taking messages on a free port.</summary>
		public MessageQueue()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
		}

		private void OnRequest(IAsyncResult ar)
		{
			HttpListenerContext ctx;
			try { ctx = listener.EndGetContext(ar); }
			catch (Exception) { return; }
			listener.BeginGetContext(OnRequest, null);
			try
			{
				if (ctx.Request.Url.AbsolutePath.Trim('/') != "mail")
					ctx.Response.StatusCode = 404;
				else
				{
					XmlDocument mission = new XmlDocument();
					mission.Load(ctx.Request.InputStream);
					Deliver(mission.DocumentElement);
				}
			}
			catch (Exception)
			{
				ctx.Response.StatusCode = 500;
			}
			ctx.Response.Close();
		}

		private static void Deliver(XmlElement mission)
		{
			using (MailMessage mail = new MailMessage())
			{
				mail.From = new MailAddress("noreply@localhost", Text(mission, "WebSiteMark"));
				foreach (XmlNode to in mission.SelectNodes("SendToList/string")) mail.To.Add(to.InnerText);
				mail.Subject = Text(mission, "Subject");
				mail.Body = Text(mission, "Body");
				mail.IsBodyHtml = Text(mission, "IsBodyHtml") == "true";
				using (SmtpClient smtp = new SmtpClient())
				{
					smtp.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
					smtp.PickupDirectoryLocation = ConfigurationManager.AppSettings["MailPickupDirectory"];
					smtp.Send(mail);
				}
			}
		}

		private static string Text(XmlElement mission, string name)
		{
			XmlNode node = mission[name];
			return node == null ? string.Empty : node.InnerText;
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
