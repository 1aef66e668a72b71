// A stand-in for the outside phone-number lookup service that BLL.TelLocatorQuery posts to (appSettings
// "TelLocatorUrl"), written from its caller: an HttpListener on 127.0.0.1 that takes the form fields
// npa (area code), nxx (prefix) and thoublock, looks the area code + prefix up in its own table and
// answers the city and state in the HTML table form that TelLocatorQuery.GetKey parses, or a page
// without result rows for a number it does not know.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Stubs
{
	public class TelLocator : IDisposable
	{
		// area code + prefix -> city, state
		private static readonly Dictionary<string, string[]> numbers = new Dictionary<string, string[]>
		{
			{ "212555", new[] { "New York", "NY" } },
			{ "312555", new[] { "Chicago", "IL" } },
			{ "415555", new[] { "San Francisco", "CA" } },
		};
		private readonly HttpListener listener = new HttpListener();

		/// <summary>The service's address, that the "TelLocatorUrl" setting is pointed at.</summary>
		public string Url { get; private set; }

		/// <summary>Starts answering on a free port.</summary>
		public TelLocator()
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
			Dictionary<string, string> form = new Dictionary<string, string>();
			using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.ASCII))
			{
				foreach (string pair in reader.ReadToEnd().Split('&'))
				{
					string[] kv = pair.Split('=');
					if (kv.Length == 2) form[kv[0]] = Uri.UnescapeDataString(kv[1].Replace('+', ' '));
				}
			}
			string npa, nxx;
			string[] place;
			StringBuilder html = new StringBuilder("<html><body>");
			if (form.TryGetValue("npa", out npa) && form.TryGetValue("nxx", out nxx) && numbers.TryGetValue(npa + nxx, out place))
				html.Append("<table border=1><tr><th>Area Code<th>Prefix<th>City/Switch Name<th>State/Prov. Area Map</tr>")
					.Append("<TR><TD><A HREF='?npa=" + npa + "'>" + npa + "</a><TD>" + nxx + "<TD>" + place[0] + "<TD><A HREF='?state=" + place[1] + "'>" + place[1] + "</A></TR></table>");
			else
				html.Append("No results found for that number.");
			byte[] body = Encoding.ASCII.GetBytes(html.Append("</body></html>").ToString());
			ctx.Response.ContentType = "text/html";
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
